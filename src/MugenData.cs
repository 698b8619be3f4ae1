/*
 * Stores rows with from/to bounds and stage fields in named sheets inside Mugen_Data, fetched by
 * sheet, then by idx.
 */
using System.Collections.Generic;

[System.Serializable]
public class Mugen_Data_Sheet : SheetBase
{
	public string name = string.Empty;

	public List<Mugen_Data_Param> list = new List<Mugen_Data_Param>();

	public override string Name{
		get{ return name; }
	}

	public override ParamBase GetParam(int idx)
	{
		// Null if no row has this idx.
		return list.Find((rhs) => {return rhs.ID == idx;});
	}
}

[System.Serializable]
public class Mugen_Data_Param : ParamBase
{
	public int idx;
	public int type;
	public int from;
	public int to;
	/// <summary>
	/// stage_id and stage_rate are kept as raw strings; nothing here parses them.
	/// </summary>
	public string stage_id;
	public string stage_rate;

	public override int ID{
		get{ return idx; }
	}
}

public class Mugen_Data : TerasurwareData
{
	public List<Mugen_Data_Sheet> sheets = new List<Mugen_Data_Sheet>();

	public override SheetBase GetSheet(int idx)
	{
		return sheets[idx];
	}

	public override SheetBase GetSheet(string sheetName)
	{
		// Returns null when no sheet name matches exactly.
		return sheets.Find((rhs) => { return rhs.Name.Equals(sheetName);});
	}
}
