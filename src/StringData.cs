/*
 * Maps numeric ids to text_jp strings through named sheets held by String_Data; a sheet is chosen
 * by index or name, then a string by id.
 */
using System.Collections.Generic;

[System.Serializable]
public class String_Data_Sheet : SheetBase
{
	public string name = string.Empty;

	public List<String_Data_Param> list = new List<String_Data_Param>();

	public override string Name{
		get{ return name; }
	}

	public override ParamBase GetParam(int idx)
	{
		// Does a linear lookup on each call; a missing id returns null, not an empty string.
		return list.Find((rhs) => {return rhs.ID == idx;});
	}
}

[System.Serializable]
public class String_Data_Param : ParamBase
{
	public int id;
	public string text_jp;

	public override int ID{
		get{ return id; }
	}
}

public class String_Data : TerasurwareData
{
	public List<String_Data_Sheet> sheets = new List<String_Data_Sheet>();

	public override SheetBase GetSheet(int idx)
	{
		return sheets[idx];
	}

	public override SheetBase GetSheet(string sheetName)
	{
		return sheets.Find((rhs) => { return rhs.Name.Equals(sheetName);});
	}
}
