/*
 * Holds help entries in named, serializable sheets, each with an id, a type and group number, a
 * title and a description, fetched by id.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class Help_Data_Sheet : SheetBase
{
	public string name = string.Empty;
	public List<Help_Data_Param> list = new List<Help_Data_Param>();
	public override string Name
	{
		get { return name; }
	}

	public override ParamBase GetParam(int idx)
	{
		// The first matching id wins; an absent id returns null.
		return list.Find(rhs => rhs.ID == idx);
	}

}

[Serializable]
public class Help_Data_Param : ParamBase
{
	public int id;
	public int type;
	public int group;
	public string title;
	public string description;

	public override int ID
	{
		get { return id; }
	}

}

public class Help_Data : ObdenexData
{
	public List<Help_Data_Sheet> sheets = new List<Help_Data_Sheet>();

	public override SheetBase GetSheet( int idx )
	{
		// An out-of-range index throws rather than returning null.
		return sheets[idx];
	}

	public override SheetBase GetSheet( string sheetName )
	{
		return sheets.Find(rhs => rhs.Name.Equals(sheetName));
	}
}
