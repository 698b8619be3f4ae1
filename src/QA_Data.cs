/*
 * Holds question and answer pairs in named sheets held by QA_Data; lookups choose a sheet, then a
 * row by id.
 */
using System.Collections.Generic;

[System.Serializable]
public class QA_Data_Sheet : SheetBase
{
	public string name = string.Empty;

	public List<QA_Data_Param> list = new List<QA_Data_Param>();

	public override string Name{
		get{ return name; }
	}

	public override ParamBase GetParam(int idx)
	{
		// Scans the rows until the first id match; returns null if there is none.
		return list.Find((rhs) => {return rhs.ID == idx;});
	}
}

[System.Serializable]
public class QA_Data_Param : ParamBase
{
	public int id;
	public string question;
	public string answer;

	public override int ID{
		get{ return id; }
	}
}

public class QA_Data : TerasurwareData
{
	public List<QA_Data_Sheet> sheets = new List<QA_Data_Sheet>();

	public override SheetBase GetSheet(int idx)
	{
		// Indexes directly, so an empty sheets list throws for any idx.
		return sheets[idx];
	}

	public override SheetBase GetSheet(string sheetName)
	{
		return sheets.Find((rhs) => { return rhs.Name.Equals(sheetName);});
	}
}
