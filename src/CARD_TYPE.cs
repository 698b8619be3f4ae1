/// <summary>
/// RULIGU 0 to ALL 4 index UICMSelect's five titles and menu masks, and RULIGU 0 / SHIGUNI 1 are the
/// lrig/signi mission sub ids. LRIG and NORMAL are older names of the lrig (white-backed with ARTS,
/// unit data with SHIGUNI), so they share RULIGU's value; no switch names them with RULIGU.
/// </summary>
public enum CARD_TYPE
{
	/// <summary>
	/// -1, outside every index above.
	/// </summary>
	UNKNOWN = -1,
	RULIGU = 0,
	SHIGUNI = 1,
	ARTS = 2,
	SPELL = 3,
	ALL = 4,
	LRIG = RULIGU,
	NORMAL = RULIGU,
}
