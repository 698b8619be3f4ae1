/*
 * Holds per-level cost rows in named, serializable sheets, each giving cost_N, cost_M, cost_R,
 * cost_U and cost_L for one Level, fetched by that Level.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class CostSign_Data_Sheet : SheetBase
{
	public string name = string.Empty;
	public List<CostSign_Data_Param> list = new List<CostSign_Data_Param>();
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
public class CostSign_Data_Param : ParamBase
{
	public int Level;
	public int cost_N;
	public int cost_M;
	public int cost_R;
	public int cost_U;
	public int cost_L;

	public override int ID
	{
		// GetParam looks rows up by Level, so GetParam(5) returns the first row with Level 5, or
		// null if that level is absent.
		get { return Level; }
	}

}

public class CostSign_Data : ObdenexData
{
	public List<CostSign_Data_Sheet> sheets = new List<CostSign_Data_Sheet>();

	public override SheetBase GetSheet( int idx )
	{
		return sheets[idx];
	}

	public override SheetBase GetSheet( string sheetName )
	{
		return sheets.Find(rhs => rhs.Name.Equals(sheetName));
	}
}
