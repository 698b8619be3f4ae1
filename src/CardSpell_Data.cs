/*
 * Holds spell card rows in named, serializable sheets; a row combines cost, rarity, effect ids,
 * timing, range and duration pairs, three parameter set/max pairs and display text, and is fetched
 * by card_id.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class CardSpell_Data_Sheet : SheetBase
{
	public string name = string.Empty;
	public List<CardSpell_Data_Param> list = new List<CardSpell_Data_Param>();
	public override string Name
	{
		get { return name; }
	}

	public override ParamBase GetParam(int idx)
	{
		// Linear search; the first row with this card_id is returned, or null when none has it.
		return list.Find(rhs => rhs.ID == idx);
	}

}

[Serializable]
public class CardSpell_Data_Param : ParamBase
{
	public int card_id;
	public string cardimg_id;
	public int bufficon_id;
	public string card_type;
	public string action_type;
	public string target_type;
	public string ally_type;
	public string elemetal;
	public string colorlimit;
	public int cost;
	public int sell;
	/// <summary>
	/// cast_fx and hit_fx hold effect bundle names as numbers; CheckPatchBundles treats 0 as no
	/// effect and loads any other value as an effect bundle.
	/// </summary>
	public int cast_fx;
	public int hit_fx;
	public float delay;
	public int deck_card_limit;
	public int rarity;
	public int wp_charge;
	public int max_hit;
	public float range;
	public float range_max;
	public float duration;
	public float duration_max;
	public float param_01_set;
	public float param_01_max;
	public float param_02_set;
	public float param_02_max;
	public float param_03_set;
	public float param_03_max;
	public string name;
	public string name_jp;
	public string description;
	public string description_jp;
	public string flavortext;
	public string comments;

	public override int ID
	{
		get { return card_id; }
	}

}

public class CardSpell_Data : ObdenexData
{
	public List<CardSpell_Data_Sheet> sheets = new List<CardSpell_Data_Sheet>();

	public override SheetBase GetSheet( int idx )
	{
		return sheets[idx];
	}

	public override SheetBase GetSheet( string sheetName )
	{
		// Exact, case-sensitive name match; null if none.
		return sheets.Find(rhs => rhs.Name.Equals(sheetName));
	}
}
