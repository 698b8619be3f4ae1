/// <summary>
/// Server reply codes (0 is success, errors are negative like login's -21, -22, -25).
/// </summary>
public enum ResultCode
{
	NO_STAMINA = -34,
}
