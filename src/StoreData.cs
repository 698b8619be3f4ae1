/*
 * Holds store entries in named sheets within Store_Data; a caller selects a sheet by index or
 * name, then an entry by store_id.
 */
using System.Collections.Generic;

[System.Serializable]
public class Store_Data_Sheet : SheetBase
{
	public string name = string.Empty;

	public List<Store_Data_Param> list = new List<Store_Data_Param>();

	public override string Name{
		get{ return name; }
	}

	public override ParamBase GetParam(int idx)
	{
		return list.Find((rhs) => {return rhs.ID == idx;});
	}
}

[System.Serializable]
public class Store_Data_Param : ParamBase
{
	public int store_id;
	public string name;
	public string image_id;
	/// <summary>
	/// itemID, goods_id and cp_goods_id are plain ints; none of them is used as the lookup key.
	/// </summary>
	public int itemID;
	public string bill_type;
	public int price;
	public int store_type;
	public int goods_id;
	public int count;
	/// <summary>
	/// The limit type and count are stored raw; nothing here enforces them.
	/// </summary>
	public int exchange_limit_type;
	public int exchange_limit_num;
	public int cp_goods_id;
	public string description;

	public override int ID{
		get{ return store_id; }
	}
}

public class Store_Data : TerasurwareData
{
	public List<Store_Data_Sheet> sheets = new List<Store_Data_Sheet>();

	public override SheetBase GetSheet(int idx)
	{
		return sheets[idx];
	}

	public override SheetBase GetSheet(string sheetName)
	{
		return sheets.Find((rhs) => { return rhs.Name.Equals(sheetName);});
	}
}
