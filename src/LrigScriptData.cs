/*
 * Holds script rows in named sheets inside LrigScript_Data; lookup goes sheet first, by index or
 * name, then row by the id field, not by lrig_id or comment_no.
 */
using System.Collections.Generic;

[System.Serializable]
public class LrigScript_Data_Sheet : SheetBase
{
	public string name = string.Empty;

	public List<LrigScript_Data_Param> list = new List<LrigScript_Data_Param>();

	public override string Name{
		get{ return name; }
	}

	public override ParamBase GetParam(int idx)
	{
		return list.Find((rhs) => {return rhs.ID == idx;});
	}
}

[System.Serializable]
public class LrigScript_Data_Param : ParamBase
{
	public int id;
	public int lrig_id;
	public int comment_no;
	public string script;

	public override int ID{
		// GetParam matches on this value, so rows that share an lrig_id are not told apart by it.
		get{ return id; }
	}
}

public class LrigScript_Data : TerasurwareData
{
	public List<LrigScript_Data_Sheet> sheets = new List<LrigScript_Data_Sheet>();

	public override SheetBase GetSheet(int idx)
	{
		return sheets[idx];
	}

	public override SheetBase GetSheet(string sheetName)
	{
		return sheets.Find((rhs) => { return rhs.Name.Equals(sheetName);});
	}
}
