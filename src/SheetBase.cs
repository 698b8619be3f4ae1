using System;

/// <summary>
/// One named sheet of a table asset; the rows are found by ParamBase.ID.
/// </summary>
[Serializable]
public abstract class SheetBase
{
	public abstract string Name { get; }

	/// <summary>
	/// The row whose ID is idx, or null.
	/// </summary>
	public abstract ParamBase GetParam(int idx);
}
