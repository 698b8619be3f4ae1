/*
 * Stores tooltip text rows keyed by id, grouped in named sheets inside a container that looks
 * sheets up by index or by name.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class Tooltip_Data_Sheet : SheetBase
{
	public string name				= string.Empty;
    public List<Tooltip_Data_Param> list = new List<Tooltip_Data_Param>();
	public override string Name
		{ get { return this.name; } }
	/// <summary>
	/// Linear search: GetParam(7) walks the list and returns the first row with id 7, or null if
	/// there is none.
	/// </summary>
	public override ParamBase GetParam(int idx) 
        { return list.Find((Tooltip_Data_Param rhs) => rhs.ID == idx); }
}

[Serializable]
public class Tooltip_Data_Param : ParamBase
{
    public int id;
	public string tooltip;
	
	public override int ID
		{ get { return this.id; } }
}

public class Tooltip_Data : TerasurwareData
{
	public List<Tooltip_Data_Sheet> sheets = new List<Tooltip_Data_Sheet>();
	public override SheetBase GetSheet(int idx)
		{ return sheets[idx]; }
	public override SheetBase GetSheet(string sheetName)
		{ return sheets.Find((Tooltip_Data_Sheet rhs) => rhs.Name.Equals(sheetName)); }		
}
