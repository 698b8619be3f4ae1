/*
 * Holds event code rows in named, serializable sheets, each with a kind, an event_code string, an
 * image id, a title and date text, fetched by id.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class EventCode_Data_Sheet : SheetBase
{
	public string name = string.Empty;
	public List<EventCode_Data_Param> list = new List<EventCode_Data_Param>();
	public override string Name
	{
		get { return name; }
	}

	public override ParamBase GetParam(int idx)
	{
		// Returns the first row with this id, or null when absent.
		return list.Find(rhs => rhs.ID == idx);
	}

}

[Serializable]
public class EventCode_Data_Param : ParamBase
{
	public int id;
	public string kind;
	public string event_code;
	public string image_Id;
	public string title;
	public string dates;

	public override int ID
	{
		get { return id; }
	}

}

public class EventCode_Data : ObdenexData
{
	public List<EventCode_Data_Sheet> sheets = new List<EventCode_Data_Sheet>();

	public override SheetBase GetSheet( int idx )
	{
		return sheets[idx];
	}

	public override SheetBase GetSheet( string sheetName )
	{
		// Null if no sheet name matches exactly.
		return sheets.Find(rhs => rhs.Name.Equals(sheetName));
	}
}
