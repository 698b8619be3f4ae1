/*
 * Holds deck rows in named, serializable sheets; a sheet is found by list position or exact name,
 * and a row inside it by its order value.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class AIDecks_Data_Sheet : SheetBase
{
	public string name = string.Empty;
	public List<AIDecks_Data_Param> list = new List<AIDecks_Data_Param>();
	public override string Name
	{
		get { return name; }
	}

	public override ParamBase GetParam(int idx)
	{
		// Returns the first row whose ID equals idx, or null if none; a repeated order value hides
		// every later row with it.
		return list.Find(rhs => rhs.ID == idx);
	}

}

[Serializable]
public class AIDecks_Data_Param : ParamBase
{
	public int order;
	public string type;
	public int card_id;
	public int level;
	public int sublv;
	public int overlv;
	public int drop;

	public override int ID
	{
		get { return order; }
	}

}

public class AIDecks_Data : ObdenexData
{
	public List<AIDecks_Data_Sheet> sheets = new List<AIDecks_Data_Sheet>();

	public override SheetBase GetSheet( int idx )
	{
		return sheets[idx];
	}

	public override SheetBase GetSheet( string sheetName )
	{
		return sheets.Find(rhs => rhs.Name.Equals(sheetName));
	}
}
