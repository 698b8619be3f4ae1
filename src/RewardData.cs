/*
 * Holds reward rows in named sheets within Reward_Data; each row is keyed by PT and lists five
 * item slots, numbered 0 to 4, each with an id, main and sub params, an amount and a max.
 */
using System.Collections.Generic;

[System.Serializable]
public class Reward_Data_Sheet : SheetBase
{
	public string name = string.Empty;

	public List<Reward_Data_Param> list = new List<Reward_Data_Param>();

	public override string Name{
		get{ return name; }
	}

	public override ParamBase GetParam(int idx)
	{
		// Linear search on PT that returns the first row whose PT equals idx, or null, so it finds
		// exact PT values only, not the nearest lower one.
		return list.Find((rhs) => {return rhs.ID == idx;});
	}
}

[System.Serializable]
public class Reward_Data_Param : ParamBase
{
	public int PT;
	/// <summary>
	/// The slots are flat fields, so reading them means naming each slot; there is no index over
	/// them.
	/// </summary>
	public int item_0_id;
	public int item_0_main_param;
	public int item_0_sub_param;
	public int item_0_amount;
	public int item_0_max;
	public int item_1_id;
	public int item_1_main_param;
	public int item_1_sub_param;
	public int item_1_amount;
	public int item_1_max;
	public int item_2_id;
	public int item_2_main_param;
	public int item_2_sub_param;
	public int item_2_amount;
	public int item_2_max;
	public int item_3_id;
	public int item_3_main_param;
	public int item_3_sub_param;
	public int item_3_amount;
	public int item_3_max;
	public int item_4_id;
	public int item_4_main_param;
	public int item_4_sub_param;
	public int item_4_amount;
	public int item_4_max;
	public string desc;
	public string desc_jp;
	public string desc_ready_jp;

	public override int ID{
		get{ return PT; }
	}
}

public class Reward_Data : TerasurwareData
{
	public List<Reward_Data_Sheet> sheets = new List<Reward_Data_Sheet>();

	public override SheetBase GetSheet(int idx)
	{
		return sheets[idx];
	}

	public override SheetBase GetSheet(string sheetName)
	{
		return sheets.Find((rhs) => { return rhs.Name.Equals(sheetName);});
	}
}
