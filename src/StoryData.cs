/*
 * Keeps story rows in named sheets inside Story_Data, looked up by sheet and then by id.
 */
using System.Collections.Generic;

[System.Serializable]
public class Story_Data_Sheet : SheetBase
{
	public string name = string.Empty;

	public List<Story_Data_Param> list = new List<Story_Data_Param>();

	public override string Name{
		get{ return name; }
	}

	public override ParamBase GetParam(int idx)
	{
		// Returns null when no row has this id.
		return list.Find((rhs) => {return rhs.ID == idx;});
	}
}

[System.Serializable]
public class Story_Data_Param : ParamBase
{
	public int id;
	public string name;
	public int type;
	public int number;
	/// <summary>
	/// Both fields are single strings; nothing here splits them into separate names or ids.
	/// </summary>
	public string scriptSheetNames;
	public string stageIds;

	public override int ID{
		get{ return id; }
	}
}

public class Story_Data : TerasurwareData
{
	public List<Story_Data_Sheet> sheets = new List<Story_Data_Sheet>();

	public override SheetBase GetSheet(int idx)
	{
		return sheets[idx];
	}

	public override SheetBase GetSheet(string sheetName)
	{
		return sheets.Find((rhs) => { return rhs.Name.Equals(sheetName);});
	}
}
