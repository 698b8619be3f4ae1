/*
 * Lists starter pack contents in named sheets inside Starterpack_Data, with a card_id and amount
 * per row.
 */
using System.Collections.Generic;

[System.Serializable]
public class Starterpack_Data_Sheet : SheetBase
{
	public string name = string.Empty;

	public List<Starterpack_Data_Param> list = new List<Starterpack_Data_Param>();

	public override string Name{
		get{ return name; }
	}

	public override ParamBase GetParam(int idx)
	{
		return list.Find((rhs) => {return rhs.ID == idx;});
	}
}

[System.Serializable]
public class Starterpack_Data_Param : ParamBase
{
	public int starter_id;
	public int card_id;
	public string name;
	public int amount;

	public override int ID{
		// starter_id is the key, so if several rows share one starter_id, GetParam returns only
		// the first of them.
		get{ return starter_id; }
	}
}

public class Starterpack_Data : TerasurwareData
{
	public List<Starterpack_Data_Sheet> sheets = new List<Starterpack_Data_Sheet>();

	public override SheetBase GetSheet(int idx)
	{
		// Throws if idx is out of range.
		return sheets[idx];
	}

	public override SheetBase GetSheet(string sheetName)
	{
		return sheets.Find((rhs) => { return rhs.Name.Equals(sheetName);});
	}
}
