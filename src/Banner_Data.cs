/*
 * Holds banner rows in named, serializable sheets; each row carries image, title and date text, a
 * use value and link fields, and is found by banner_id.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class Banner_Data_Sheet : SheetBase
{
	public string name = string.Empty;
	public List<Banner_Data_Param> list = new List<Banner_Data_Param>();
	public override string Name
	{
		get { return name; }
	}

	public override ParamBase GetParam(int idx)
	{
		// The first row with a matching banner_id wins; a missing id gives null, so callers need a
		// null check before reading fields.
		return list.Find(rhs => rhs.ID == idx);
	}

}

[Serializable]
public class Banner_Data_Param : ParamBase
{
	public int banner_id;
	public string image_id;
	public string title;
	public string dates;
	public int use;
	public string linkType;
	public string param;
	public string description;

	public override int ID
	{
		get { return banner_id; }
	}

}

public class Banner_Data : ObdenexData
{
	public List<Banner_Data_Sheet> sheets = new List<Banner_Data_Sheet>();

	public override SheetBase GetSheet( int idx )
	{
		return sheets[idx];
	}

	public override SheetBase GetSheet( string sheetName )
	{
		return sheets.Find(rhs => rhs.Name.Equals(sheetName));
	}
}
