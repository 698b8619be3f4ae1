/*
 * Holds named lists of TAC_Stages_Data_Param rows; GetParam returns the first row whose ID equals
 * idx, or null.
 */
using System.Collections.Generic;

[System.Serializable]
public class TAC_Stages_Data_Sheet : SheetBase
{
	public string name = string.Empty;

	public List<TAC_Stages_Data_Param> list = new List<TAC_Stages_Data_Param>();

	public override string Name{
		get{ return name; }
	}

	public override ParamBase GetParam(int idx)
	{
		return list.Find((rhs) => {return rhs.ID == idx;});
	}
}
