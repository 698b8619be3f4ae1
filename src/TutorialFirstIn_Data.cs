/*
 * Holds tutorial event rows keyed by id, with event type, parameter and dialog sheet fields kept
 * as strings, inside named sheets that the container returns by index or by name.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class TutorialFirstIn_Data_Sheet : SheetBase
{
	public string name				= string.Empty;
	public List<TutorialFirstIn_Data_Param> list = new List<TutorialFirstIn_Data_Param>();
	public override string Name
		{ get { return this.name; } }
	public override ParamBase GetParam(int idx) 
		{ return list.Find((TutorialFirstIn_Data_Param rhs) => rhs.ID == idx); }
}

[Serializable]
public class TutorialFirstIn_Data_Param : ParamBase
{
	public int id;
	public string name;
	public string eventType;
	public string param;
	public string startquestion;
	public string dialog_sheet;
	
	public override int ID
		{ get { return this.id; } }
}

public class TutorialFirstIn_Data : TerasurwareData
{
	public List<TutorialFirstIn_Data_Sheet> sheets = new List<TutorialFirstIn_Data_Sheet>();
	public override SheetBase GetSheet(int idx)
		{ return sheets[idx]; }
	/// <summary>
	/// A sheet's name starts as string.Empty, so a default-built sheet compares without throwing;
	/// with no match the result is null.
	/// </summary>
	public override SheetBase GetSheet(string sheetName)
		{ return sheets.Find((TutorialFirstIn_Data_Sheet rhs) => rhs.Name.Equals(sheetName)); }		
}
