/*
 * Holds buff rows in named, serializable sheets, each with a type, kind, description and buff
 * image id, fetched by buff_id.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class Buff_Data_Sheet : SheetBase
{
	public string name = string.Empty;
	public List<Buff_Data_Param> list = new List<Buff_Data_Param>();
	public override string Name
	{
		get { return name; }
	}

	public override ParamBase GetParam(int idx)
	{
		// Returns the first row with this buff_id or null; callers must handle null before reading
		// fields.
		return list.Find(rhs => rhs.ID == idx);
	}

}

[Serializable]
public class Buff_Data_Param : ParamBase
{
	public int buff_id;
	public string type;
	public string kind;
	public string desc;
	public string buffimg_id;

	public override int ID
	{
		get { return buff_id; }
	}

}

public class Buff_Data : ObdenexData
{
	public List<Buff_Data_Sheet> sheets = new List<Buff_Data_Sheet>();

	public override SheetBase GetSheet( int idx )
	{
		// Direct index; an out-of-range idx throws.
		return sheets[idx];
	}

	public override SheetBase GetSheet( string sheetName )
	{
		return sheets.Find(rhs => rhs.Name.Equals(sheetName));
	}
}
