/*
 * Stores item rows in named sheets held by Item_Data; a caller picks a sheet by position or by
 * name, then looks up a row by its item_id.
 */
using System.Collections.Generic;

[System.Serializable]
public class Item_Data_Sheet : SheetBase
{
	public string name = string.Empty;

	public List<Item_Data_Param> list = new List<Item_Data_Param>();

	public override string Name{
		get{ return name; }
	}

	public override ParamBase GetParam(int idx)
	{
		// Linear scan in list order; the first row with a matching item_id wins, and null comes
		// back if none matches.
		return list.Find((rhs) => {return rhs.ID == idx;});
	}
}

[System.Serializable]
public class Item_Data_Param : ParamBase
{
	public int item_id;
	public string item_img;
	public int amount;
	public string name;
	public string description_jp;

	public override int ID{
		get{ return item_id; }
	}
}

public class Item_Data : TerasurwareData
{
	public List<Item_Data_Sheet> sheets = new List<Item_Data_Sheet>();

	public override SheetBase GetSheet(int idx)
	{
		// An out-of-range idx throws rather than returning null.
		return sheets[idx];
	}

	public override SheetBase GetSheet(string sheetName)
	{
		return sheets.Find((rhs) => { return rhs.Name.Equals(sheetName);});
	}
}
