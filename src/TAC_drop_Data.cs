/*
 * Defines drop rows, the named sheets that hold them and a container; a caller picks a sheet by
 * position or name, then asks it for a row by key.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class TAC_drop_Data_Sheet : SheetBase
{
	public string name				= string.Empty;
    public List<TAC_drop_Data_Param> list = new List<TAC_drop_Data_Param>();
	public override string Name	{ get { return this.name; } }
	/// <summary>
	/// Searches the list in order and returns the first row whose ID equals idx, or null; later
	/// rows with the same key are never returned.
	/// </summary>
	public override ParamBase GetParam(int idx) 
		{ return list.Find((TAC_drop_Data_Param rhs) => rhs.ID == idx); }
}

[Serializable]
public class TAC_drop_Data_Param : ParamBase
{
    public int rate;
	public int item_0_id;
	public int item_0_main_param;
	public int item_0_sub_param;
	public int item_0_amount;
	public int item_0_max;
	public string desc;
	public string desc_jp;
	
	/// <summary>
	/// The key is rate, so GetParam(30) returns the first row whose rate is 30.
	/// </summary>
	public override int ID { get { return this.rate; } }
}

public class TAC_drop_Data : TerasurwareData
{
	public List<TAC_drop_Data_Sheet> sheets = new List<TAC_drop_Data_Sheet>();
	public override SheetBase GetSheet(int idx)
		{ return sheets[idx]; }
	public override SheetBase GetSheet(string sheetName)
		{ return sheets.Find((TAC_drop_Data_Sheet rhs) => rhs.Name.Equals(sheetName)); }		
}
