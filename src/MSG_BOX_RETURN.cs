/// <summary>
/// The message box answers only OK (0) or CANCEL (1). Callers that test YES or MBR_OK mean the
/// same OK press, so both are the value of OK.
/// </summary>
public enum MSG_BOX_RETURN
{
	OK = 0,
	CANCEL = 1,
	YES = OK,
	MBR_OK = OK,
}
