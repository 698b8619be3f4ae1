/*
 * Stores feed entries in named sheets held by SNS_Data; a sheet is chosen by index or name, then
 * an entry by id.
 */
using System.Collections.Generic;

[System.Serializable]
public class SNS_Data_Sheet : SheetBase
{
	public string name = string.Empty;

	public List<SNS_Data_Param> list = new List<SNS_Data_Param>();

	public override string Name{
		get{ return name; }
	}

	public override ParamBase GetParam(int idx)
	{
		return list.Find((rhs) => {return rhs.ID == idx;});
	}
}

[System.Serializable]
public class SNS_Data_Param : ParamBase
{
	public int id;
	public string snsKind;
	public string feedUrl;
	public string caption;
	/// <summary>
	/// The start and end indices are plain ints; nothing here checks that start does not exceed
	/// end.
	/// </summary>
	public int messageStartIdx;
	public int messageEndIdx;
	public string tag;

	public override int ID{
		get{ return id; }
	}
}

public class SNS_Data : TerasurwareData
{
	public List<SNS_Data_Sheet> sheets = new List<SNS_Data_Sheet>();

	public override SheetBase GetSheet(int idx)
	{
		return sheets[idx];
	}

	public override SheetBase GetSheet(string sheetName)
	{
		// Null when no name matches.
		return sheets.Find((rhs) => { return rhs.Name.Equals(sheetName);});
	}
}
