/*
 * Stores strengthening rows, each with a required item, amount, rate and cost_sp, in named sheets
 * inside Strengthen_Data; rows are fetched by sheet, then by id.
 */
using System.Collections.Generic;

[System.Serializable]
public class Strengthen_Data_Sheet : SheetBase
{
	public string name = string.Empty;

	public List<Strengthen_Data_Param> list = new List<Strengthen_Data_Param>();

	public override string Name{
		get{ return name; }
	}

	public override ParamBase GetParam(int idx)
	{
		return list.Find((rhs) => {return rhs.ID == idx;});
	}
}

[System.Serializable]
public class Strengthen_Data_Param : ParamBase
{
	public int id;
	public string DESC;
	public int req_item;
	public int amount;
	/// <summary>
	/// rate is an int, and its scale is not defined here.
	/// </summary>
	public int rate;
	public int cost_sp;

	public override int ID{
		get{ return id; }
	}
}

public class Strengthen_Data : TerasurwareData
{
	public List<Strengthen_Data_Sheet> sheets = new List<Strengthen_Data_Sheet>();

	public override SheetBase GetSheet(int idx)
	{
		return sheets[idx];
	}

	public override SheetBase GetSheet(string sheetName)
	{
		// Ordinal, case-sensitive name match; null if none matches.
		return sheets.Find((rhs) => { return rhs.Name.Equals(sheetName);});
	}
}
