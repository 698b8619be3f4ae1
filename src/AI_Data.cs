/*
 * Holds AI behaviour rows in named, serializable sheets, looked up by sheet position or name and
 * then by AI_ID.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class AI_Data_Sheet : SheetBase
{
	public string name = string.Empty;
	public List<AI_Data_Param> list = new List<AI_Data_Param>();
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
public class AI_Data_Param : ParamBase
{
	public int AI_ID;
	public int AI_Type;
	public int Summon_max;
	public int Tank_SIGN;
	public int Dealer_SIGN;
	public int Heal_SIGN;
	public int Cost_Priority;
	public int Arts_Rate;
	public int Spell_DD_Type;
	public int Spell_BUFF_Type;
	public int Spell_DEBUFF_Type;
	public int Spell_HEAL_Type;
	public int WP_Charge;
	public int WaitTime;

	public override int ID
	{
		// Rows are keyed by AI_ID, so GetParam(3) returns the first row with AI_ID 3.
		get { return AI_ID; }
	}

}

public class AI_Data : ObdenexData
{
	public List<AI_Data_Sheet> sheets = new List<AI_Data_Sheet>();

	public override SheetBase GetSheet( int idx )
	{
		// Indexes the list directly, so an index outside 0..Count-1 throws
		// ArgumentOutOfRangeException instead of returning null.
		return sheets[idx];
	}

	public override SheetBase GetSheet( string sheetName )
	{
		return sheets.Find(rhs => rhs.Name.Equals(sheetName));
	}
}
