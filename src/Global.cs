/// <summary>
/// Holder of shared enums.
/// </summary>
public static class Global
{
	/// <summary>
	/// UICommonBG.SetBG indexes posted with CHANGE_BACKGROUND. TITLE_MUGEN is 8, the one index no
	/// other screen posts (0-7 and 9-11 are taken).
	/// </summary>
	public enum BACKGROUND_TYPE
	{
		TITLE_MUGEN = 8,
	}
}
