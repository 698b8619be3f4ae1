/// <summary>
/// Server reply code; 0 is success.
/// </summary>
public enum eResult
{
	OK = 0,
}
