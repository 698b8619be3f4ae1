using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One named sheet of battle unit rows keyed by id (the card index).
/// </summary>
[Serializable]
public class Units_Data_Sheet : SheetBase
{
	public string name = string.Empty;
	public List<Units_Data_Param> list = new List<Units_Data_Param>();
	public override string Name
	{
		get { return name; }
	}

	public override ParamBase GetParam(int idx)
	{
		// First row with that id, or null.
		return list.Find(rhs => rhs.ID == idx);
	}

}

[Serializable]
public class Units_Data_Param : ParamBase
{
	public int id;
	public string name;
	/// <summary>
	/// Unit prefab name in the prefab_unit bundles.
	/// </summary>
	public string unit_img_id;
	/// <summary>
	/// "sign" for signi units.
	/// </summary>
	public string unit_type;
	public string elemental;
	public string attack_type;
	public int rarity;
	/// <summary>
	/// The bundle check skips rows whose cost is 999.
	/// </summary>
	public int cost;
	/// <summary>
	/// Effect ids of the prefab_effect bundles; 0 means none.
	/// </summary>
	public int atk_fx;
	public int hit_fx;

	public float max_health;
	public float atk_power;
	public float defense;
	public float wp_regen;

	/// <summary>
	/// Growth kinds passed to UIUtil.CalUnitStatus.
	/// </summary>
	public int health_grow;
	public int atk_grow;
	public int def_grow;
	public int wp_grow;

	public float limit_max_health_0;
	public float limit_max_health_1;
	public float limit_max_health_2;
	public float limit_max_health_3;
	public float limit_max_health_4;
	public float limit_atk_power_0;
	public float limit_atk_power_1;
	public float limit_atk_power_2;
	public float limit_atk_power_3;
	public float limit_atk_power_4;
	public float limit_defense_0;
	public float limit_defense_1;
	public float limit_defense_2;
	public float limit_defense_3;
	public float limit_defense_4;
	public float limit_wp_regen_0;
	public float limit_wp_regen_1;
	public float limit_wp_regen_2;
	public float limit_wp_regen_3;
	public float limit_wp_regen_4;

	public float asp;
	public float atk_range;
	public float col_range;
	public float rec_range;
	public float move_spd;
	public float cri_chance;
	public float cri_damage;

	public override int ID
	{
		get { return id; }
	}

}

public class Units_Data : ObdenexData
{
	public List<Units_Data_Sheet> sheets = new List<Units_Data_Sheet>();

	public override SheetBase GetSheet( int idx )
	{
		// Throws when idx is outside the sheet list.
		return sheets[idx];
	}

	public override SheetBase GetSheet( string sheetName )
	{
		// Exact, case-sensitive name match; null when not found.
		return sheets.Find(rhs => rhs.Name.Equals(sheetName));
	}
}
