/*
 * Holds unit card rows in named, serializable sheets; each row links a card_id to a unit_id and
 * carries cost, rarity, limits, an exp range, a skill id and text, fetched by card_id.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class CardUnit_Data_Sheet : SheetBase
{
	public string name = string.Empty;
	public List<CardUnit_Data_Param> list = new List<CardUnit_Data_Param>();
	public override string Name
	{
		get { return name; }
	}

	public override ParamBase GetParam(int idx)
	{
		// Returns the first row with this card_id, or null.
		return list.Find(rhs => rhs.ID == idx);
	}

}

[Serializable]
public class CardUnit_Data_Param : ParamBase
{
	public int card_id;
	/// <summary>
	/// cardimg_id decides which bundles CheckPatchBundles loads: ids containing lb, lw or lr go to
	/// the lrig icon set, all others to the card and character icon bundles.
	/// </summary>
	public string cardimg_id;
	public string card_type;
	public int unit_id;
	public string elemetal;
	public int cost;
	public int rarity;
	public int deck_card_limit;
	public float wp_charge;
	public int sell;
	public int exp_min;
	public int exp_max;
	public int arts_limit;
	public int skill_id;
	public string name;
	public string description;
	public string comments;

	public override int ID
	{
		get { return card_id; }
	}

}

public class CardUnit_Data : ObdenexData
{
	public List<CardUnit_Data_Sheet> sheets = new List<CardUnit_Data_Sheet>();

	public override SheetBase GetSheet( int idx )
	{
		return sheets[idx];
	}

	public override SheetBase GetSheet( string sheetName )
	{
		return sheets.Find(rhs => rhs.Name.Equals(sheetName));
	}
}
