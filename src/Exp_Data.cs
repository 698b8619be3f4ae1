/*
 * Holds level table rows in named, serializable sheets; each row gives needexp for a Level and
 * increases to the stamina, friend and card slot maxima.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class Exp_Data_Sheet : SheetBase
{
	public string name = string.Empty;
	public List<Exp_Data_Param> list = new List<Exp_Data_Param>();
	public override string Name
	{
		get { return name; }
	}

	public override ParamBase GetParam(int idx)
	{
		return list.Find(rhs => rhs.ID == idx);
	}

}

[Serializable]
public class Exp_Data_Param : ParamBase
{
	/// <summary>
	/// Level table categories; a name is used as the sheet name.
	/// </summary>
	public enum Categories
	{
		USER,
	}

	public int Level;
	public int needexp;
	public int inc_stamina_max;
	public int inc_friend_max;
	public int inc_cardslot_max;

	public override int ID
	{
		// Rows are keyed by Level.
		get { return Level; }
	}

}

public class Exp_Data : ObdenexData
{
	public List<Exp_Data_Sheet> sheets = new List<Exp_Data_Sheet>();

	public override SheetBase GetSheet( int idx )
	{
		return sheets[idx];
	}

	public override SheetBase GetSheet( string sheetName )
	{
		// A Categories name such as USER matches only a sheet named exactly "USER", since Equals
		// is case-sensitive; otherwise the result is null.
		return sheets.Find(rhs => rhs.Name.Equals(sheetName));
	}
}
