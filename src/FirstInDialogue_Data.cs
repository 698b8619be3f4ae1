/*
 * Holds first-entry dialogue rows in named, serializable sheets; like the dialogue table each row
 * has an order, a command and two parameters, plus a nextevent string, and is fetched by order.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class FirstInDialogue_Data_Sheet : SheetBase
{
	public string name = string.Empty;
	public List<FirstInDialogue_Data_Param> list = new List<FirstInDialogue_Data_Param>();
	public override string Name
	{
		get { return name; }
	}

	public override ParamBase GetParam(int idx)
	{
		// Returns the first row with this order, or null if none.
		return list.Find(rhs => rhs.ID == idx);
	}

}

[Serializable]
public class FirstInDialogue_Data_Param : ParamBase
{
	public int order;
	public string command;
	public string parameter;
	public string parameter2;
	public string nextevent;

	public override int ID
	{
		get { return order; }
	}

}

public class FirstInDialogue_Data : ObdenexData
{
	public List<FirstInDialogue_Data_Sheet> sheets = new List<FirstInDialogue_Data_Sheet>();

	public override SheetBase GetSheet( int idx )
	{
		return sheets[idx];
	}

	public override SheetBase GetSheet( string sheetName )
	{
		return sheets.Find(rhs => rhs.Name.Equals(sheetName));
	}
}
