/// <summary>
/// Server reply code; 0 is success.
/// </summary>
public enum NETWORK_ERROR_CODE
{
	SUCESS = 0,
}
