/*
 * Holds battle rows in named, serializable sheets, each with a name, an spw_id and three
 * background image ids, fetched by battle_id.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class Battles_Data_Sheet : SheetBase
{
	public string name = string.Empty;
	public List<Battles_Data_Param> list = new List<Battles_Data_Param>();
	public override string Name
	{
		get { return name; }
	}

	public override ParamBase GetParam(int idx)
	{
		// The first matching battle_id wins; an absent id gives null.
		return list.Find(rhs => rhs.ID == idx);
	}

}

[Serializable]
public class Battles_Data_Param : ParamBase
{
	public int battle_id;
	public string spw_id;
	public string bg_img_f_id;
	public string bg_img_m_id;
	public string bg_img_r_id;
	public string name;

	public override int ID
	{
		get { return battle_id; }
	}

}

public class Battles_Data : ObdenexData
{
	public List<Battles_Data_Sheet> sheets = new List<Battles_Data_Sheet>();

	public override SheetBase GetSheet( int idx )
	{
		// Indexing throws ArgumentOutOfRangeException for idx below 0 or at least sheets.Count.
		return sheets[idx];
	}

	public override SheetBase GetSheet( string sheetName )
	{
		return sheets.Find(rhs => rhs.Name.Equals(sheetName));
	}
}
