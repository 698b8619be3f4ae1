/*
 * Holds iOS device rows in named, serializable sheets, each pairing an Identifier string with a
 * Generation string under an idx key.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class IOSDevice_Data_Sheet : SheetBase
{
	public string name = string.Empty;
	public List<IOSDevice_Data_Param> list = new List<IOSDevice_Data_Param>();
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
public class IOSDevice_Data_Param : ParamBase
{
	public int idx;
	public string Identifier;
	public string Generation;

	public override int ID
	{
		// GetParam matches against idx, so rows are found by this field's value, not by their
		// place in list.
		get { return idx; }
	}

}

public class IOSDevice_Data : ObdenexData
{
	public List<IOSDevice_Data_Sheet> sheets = new List<IOSDevice_Data_Sheet>();

	public override SheetBase GetSheet( int idx )
	{
		return sheets[idx];
	}

	public override SheetBase GetSheet( string sheetName )
	{
		return sheets.Find(rhs => rhs.Name.Equals(sheetName));
	}
}
