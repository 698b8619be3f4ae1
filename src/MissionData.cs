/*
 * Groups mission rows in named sheets owned by Mission_Data; a sheet is selected by index or name,
 * then a row by mission_idx through a linear search.
 */
using System.Collections.Generic;

[System.Serializable]
public class Mission_Data_Sheet : SheetBase
{
	public string name = string.Empty;

	public List<Mission_Data_Param> list = new List<Mission_Data_Param>();

	public override string Name{
		get{ return name; }
	}

	public override ParamBase GetParam(int idx)
	{
		// Returns the first match in list order, so a repeated mission_idx hides later rows; null
		// if absent.
		return list.Find((rhs) => {return rhs.ID == idx;});
	}
}

[System.Serializable]
public class Mission_Data_Param : ParamBase
{
	public int mission_idx;
	public string mission_title;
	public int mission_type;
	public int mission_param0;
	public int mission_param1;
	/// <summary>
	/// The three reward/count pairs are separate fields, not a collection.
	/// </summary>
	public int reward_1;
	public int count_1;
	public int reward_2;
	public int count_2;
	public int reward_3;
	public int count_3;
	public string clear_condition_jp;
	public string clear_refer_jp;

	public override int ID{
		get{ return mission_idx; }
	}
}

public class Mission_Data : TerasurwareData
{
	public List<Mission_Data_Sheet> sheets = new List<Mission_Data_Sheet>();

	public override SheetBase GetSheet(int idx)
	{
		return sheets[idx];
	}

	public override SheetBase GetSheet(string sheetName)
	{
		return sheets.Find((rhs) => { return rhs.Name.Equals(sheetName);});
	}
}
