using System;

/// <summary>
/// One row of a table sheet.
/// </summary>
[Serializable]
public abstract class ParamBase
{
	/// <summary>
	/// Sheet index of a table's data version, as passed to SelectorDB.GetParam.
	/// </summary>
	public enum DATA_VERSION
	{
		NORMAL = 0,
	}

	/// <summary>
	/// The key column of the row.
	/// </summary>
	public abstract int ID { get; }
}
