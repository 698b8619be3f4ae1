/// <summary>
/// Reply codes compared with the int result of a request callback; 0 is success.
/// </summary>
public static class ErrCode
{
	public const int OK = 0;
}
