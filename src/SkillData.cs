/*
 * Keeps skill definitions in named sheets inside Skill_Data; a sheet is picked by index or name,
 * then a skill by skill_id.
 */
using System.Collections.Generic;

[System.Serializable]
public class Skill_Data_Sheet : SheetBase
{
	public string name = string.Empty;

	public List<Skill_Data_Param> list = new List<Skill_Data_Param>();

	public override string Name{
		get{ return name; }
	}

	public override ParamBase GetParam(int idx)
	{
		return list.Find((rhs) => {return rhs.ID == idx;});
	}
}

[System.Serializable]
public class Skill_Data_Param : ParamBase
{
	public int skill_id;
	public int bufficon_id;
	/// <summary>
	/// The job, action, target and ally types are kept as strings rather than enums.
	/// </summary>
	public string job_type;
	public int rarity;
	public string action_type;
	public string target_type;
	public string ally_type;
	public string priority;
	public string ani_type;
	public float cast_fx;
	public float hit_fx;
	public int charge;
	public float range;
	public float range_max;
	public float duration;
	public float duration_max;
	/// <summary>
	/// Each of the three parameters has a _set and a _max float, like range/range_max and
	/// duration/duration_max.
	/// </summary>
	public float param_01_set;
	public float param_01_max;
	public float param_02_set;
	public float param_02_max;
	public float param_03_set;
	public float param_03_max;
	public int prelearn;
	public string name;
	public string description;
	public string description_jp;

	public override int ID{
		// bufficon_id and rarity are not keys; GetParam matches only on skill_id.
		get{ return skill_id; }
	}
}

public class Skill_Data : TerasurwareData
{
	public List<Skill_Data_Sheet> sheets = new List<Skill_Data_Sheet>();

	public override SheetBase GetSheet(int idx)
	{
		return sheets[idx];
	}

	public override SheetBase GetSheet(string sheetName)
	{
		return sheets.Find((rhs) => { return rhs.Name.Equals(sheetName);});
	}
}
