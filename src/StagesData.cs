/*
 * Describes stages in named sheets owned by Stages_Data; each row is keyed by stage_id and carries
 * costs, fixed rewards, and eight card and eight item drop slots with a rate for each. Lookups go
 * sheet first, by index or name, then row by a linear search on stage_id.
 */
using System.Collections.Generic;

[System.Serializable]
public class Stages_Data_Sheet : SheetBase
{
	public string name = string.Empty;

	public List<Stages_Data_Param> list = new List<Stages_Data_Param>();

	public override string Name{
		get{ return name; }
	}

	public override ParamBase GetParam(int idx)
	{
		// The first match wins, so a duplicate stage_id makes later rows unreachable here, and a
		// missing one gives null.
		return list.Find((rhs) => {return rhs.ID == idx;});
	}
}

[System.Serializable]
public class Stages_Data_Param : ParamBase
{
	public int stage_id;
	public int area;
	public int step;
	public string difficult;
	public int cost;
	public int AI;
	public int wixoss;
	public int reward_exp;
	public int reward_ena;
	public int reward_gold;
	public int bgimg_id;
	/// <summary>
	/// bgm_id is a string while bgimg_id is an int, so the two are stored differently.
	/// </summary>
	public string bgm_id;
	/// <summary>
	/// Card slots pair an id with a float rate; item slots add an amount, as in reward_item1,
	/// reward_item_rate1 and reward_item_amount1.
	/// </summary>
	public int reward_card1;
	public float reward_rate_card1;
	public int reward_card2;
	public float reward_rate_card2;
	public int reward_card3;
	public float reward_rate_card3;
	public int reward_card4;
	public float reward_rate_card4;
	public int reward_card5;
	public float reward_rate_card5;
	public int reward_card6;
	public float reward_rate_card6;
	public int reward_card7;
	public float reward_rate_card7;
	public int reward_card8;
	public float reward_rate_card8;
	public int reward_item1;
	public float reward_item_rate1;
	public int reward_item_amount1;
	public int reward_item2;
	public float reward_item_rate2;
	public int reward_item_amount2;
	public int reward_item3;
	public float reward_item_rate3;
	public int reward_item_amount3;
	public int reward_item4;
	public float reward_item_rate4;
	public int reward_item_amount4;
	public int reward_item5;
	public float reward_item_rate5;
	public int reward_item_amount5;
	public int reward_item6;
	public float reward_item_rate6;
	public int reward_item_amount6;
	public int reward_item7;
	public float reward_item_rate7;
	public int reward_item_amount7;
	public int reward_item8;
	public float reward_item_rate8;
	public int reward_item_amount8;
	public string name;
	public string chara_res;
	public string chara_name;
	/// <summary>
	/// diff is an int alongside the string difficult; the two are kept as separate fields.
	/// </summary>
	public int diff;
	public string comment1;
	public string comment2;
	public string comment3;

	public override int ID{
		get{ return stage_id; }
	}
}

public class Stages_Data : TerasurwareData
{
	public List<Stages_Data_Sheet> sheets = new List<Stages_Data_Sheet>();

	public override SheetBase GetSheet(int idx)
	{
		return sheets[idx];
	}

	public override SheetBase GetSheet(string sheetName)
	{
		return sheets.Find((rhs) => { return rhs.Name.Equals(sheetName);});
	}
}
