using UnityEngine;

/// <summary>
/// Base of the table assets of one Excel importer (cards, units, AI, text ...); each subclass
/// keeps its List of sheets.
/// </summary>
public abstract class ObdenexData : ScriptableObject
{
	public abstract SheetBase GetSheet(int idx);
	public abstract SheetBase GetSheet(string sheetName);
}
