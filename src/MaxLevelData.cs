/*
 * Maps rarity to a maxLv value through named sheets held by MaxLevel_Data, looked up sheet first,
 * then row.
 */
using System.Collections.Generic;

[System.Serializable]
public class MaxLevel_Data_Sheet : SheetBase
{
	public string name = string.Empty;

	public List<MaxLevel_Data_Param> list = new List<MaxLevel_Data_Param>();

	public override string Name{
		get{ return name; }
	}

	public override ParamBase GetParam(int idx)
	{
		return list.Find((rhs) => {return rhs.ID == idx;});
	}
}

[System.Serializable]
public class MaxLevel_Data_Param : ParamBase
{
	public int rarity;
	public int maxLv;

	public override int ID{
		// Rarity is the key, so GetParam(3) returns the first row whose rarity is 3, or null.
		get{ return rarity; }
	}
}

public class MaxLevel_Data : TerasurwareData
{
	public List<MaxLevel_Data_Sheet> sheets = new List<MaxLevel_Data_Sheet>();

	public override SheetBase GetSheet(int idx)
	{
		return sheets[idx];
	}

	public override SheetBase GetSheet(string sheetName)
	{
		// Ordinal match; null if no sheet has that name.
		return sheets.Find((rhs) => { return rhs.Name.Equals(sheetName);});
	}
}
