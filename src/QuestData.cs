/*
 * Stores quest strings in named sheets owned by Quest_Data; a caller fetches a sheet by index or
 * name, then a row by index.
 */
using System.Collections.Generic;

[System.Serializable]
public class Quest_Data_Sheet : SheetBase
{
	public string name = string.Empty;

	public List<Quest_Data_Param> list = new List<Quest_Data_Param>();

	public override string Name{
		get{ return name; }
	}

	public override ParamBase GetParam(int idx)
	{
		return list.Find((rhs) => {return rhs.ID == idx;});
	}
}

[System.Serializable]
public class Quest_Data_Param : ParamBase
{
	public int index;
	public string quest_type;
	public string quest_char;
	public string quest_back;
	public string quest_face;
	public string quest_title;
	public string quest_text;
	public string comment;

	public override int ID{
		// The index field, not the list position, is the key: GetParam(5) finds the row whose
		// index is 5 wherever that row sits.
		get{ return index; }
	}
}

public class Quest_Data : TerasurwareData
{
	public List<Quest_Data_Sheet> sheets = new List<Quest_Data_Sheet>();

	public override SheetBase GetSheet(int idx)
	{
		return sheets[idx];
	}

	public override SheetBase GetSheet(string sheetName)
	{
		return sheets.Find((rhs) => { return rhs.Name.Equals(sheetName);});
	}
}
