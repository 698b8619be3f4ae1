/*
 * Keeps Medal_Data_Param rows, each with currency, price and amount fields, in named sheets within
 * Medal_Data; callers choose a sheet by index or name, then a row by id.
 */
using System.Collections.Generic;

[System.Serializable]
public class Medal_Data_Sheet : SheetBase
{
	public string name = string.Empty;

	public List<Medal_Data_Param> list = new List<Medal_Data_Param>();

	public override string Name{
		get{ return name; }
	}

	public override ParamBase GetParam(int idx)
	{
		return list.Find((rhs) => {return rhs.ID == idx;});
	}
}

[System.Serializable]
public class Medal_Data_Param : ParamBase
{
	public int id;
	public string currency;
	public int price;
	public int wm_amount;
	public int bonus;
	public string name;
	public int product_Id;
	public string description;

	public override int ID{
		// Keyed on id, not product_Id; GetParam never searches product_Id.
		get{ return id; }
	}
}

public class Medal_Data : TerasurwareData
{
	public List<Medal_Data_Sheet> sheets = new List<Medal_Data_Sheet>();

	public override SheetBase GetSheet(int idx)
	{
		// Throws for idx outside 0..Count-1.
		return sheets[idx];
	}

	public override SheetBase GetSheet(string sheetName)
	{
		return sheets.Find((rhs) => { return rhs.Name.Equals(sheetName);});
	}
}
