/// <summary>
/// Buttons of UIPopupMessageBox: OK alone, OK and cancel, or only the close button.
/// </summary>
public enum MSG_BOX_TYPE
{
	OK,
	OKCANCEL,
	NOTICE,
}
