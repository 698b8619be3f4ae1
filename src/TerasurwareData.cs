using UnityEngine;

/// <summary>
/// Base of the table assets of the other Excel importer (items, stages, store, strings ...); each
/// subclass keeps its List of sheets.
/// </summary>
public abstract class TerasurwareData : ScriptableObject
{
	public abstract SheetBase GetSheet(int idx);
	public abstract SheetBase GetSheet(string sheetName);
}
