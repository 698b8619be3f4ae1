/// <summary>
/// Character image effects of ChrImageCtrl.PlayEffect.
/// </summary>
public enum CHAR_FX_TYPE
{
	SLIDE_IN = 0,
	SLIDE_OUT,
	FADE_IN,
	FADE_OUT,
	HIGHLIGHT,
}
