/*
 * Holds stage rows keyed by stage_id and a container that returns its sheets either by position or
 * by name.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class TAC_Stages_Data_Param : ParamBase
{
    public int stage_id;
	public string difficult;
	public int cost;
	public int AI;
	public int wixoss;
	public int reward_exp;
	public int reward_ena;
	public int reward_gold;
	public int bgimg_id;
	public string bgm_id;
	public int reward3;
	public int reward2;
	public int reward1;
	public string name;
	public string chara_res;
	public string chara_name;
	public int diff;
	public string comment1;
	public string comment2;
	public string comment3;
	
	/// <summary>
	/// The row's identity comes only from stage_id; no other field takes part in it.
	/// </summary>
	public override int ID { get { return this.stage_id; } }
}

public class TAC_Stages_Data : TerasurwareData
{
	public List<TAC_Stages_Data_Sheet> sheets = new List<TAC_Stages_Data_Sheet>();
	/// <summary>
	/// Indexes the list directly, so an index outside 0..Count-1 throws instead of returning null.
	/// </summary>
	public override SheetBase GetSheet(int idx)
		{ return sheets[idx]; }
	/// <summary>
	/// Find returns the first sheet whose name matches exactly and case-sensitively, or null when
	/// none does.
	/// </summary>
	public override SheetBase GetSheet(string sheetName)
		{ return sheets.Find((TAC_Stages_Data_Sheet rhs) => rhs.Name.Equals(sheetName)); }		
}
