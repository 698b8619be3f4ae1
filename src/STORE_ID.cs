/// <summary>
/// Holds a single store identifier, FINAL_TICKET, fixed at the value 13.
/// </summary>
public enum STORE_ID
{
	FINAL_TICKET = 13
}
