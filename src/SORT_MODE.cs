/// <summary>
/// Combines bit fields: SM_MASK extracts the mode and ID_MASK the index, so ARTS (0x101) yields
/// 0x100 and 1.
/// </summary>
public enum SORT_MODE
{
	ID_MASK = 0xF, 
	SM_MASK = 0xF00, 
	SINGLE = 0x0, 
	MULTI = 0x100, 
	LRIG = 0x100, 
	ARTS = 0x101, 
	SIGN_N_SPELL = 0x102, 
	SIGN = 0x103, 
	SPELL = 0x104, 
	MANAGE = 0x105
}
