/// <summary>
/// Three-member enum; SCENE is 0, POPUP is 1 and COMMON is 2.
/// </summary>
public enum UI_TYPE
{
	SCENE,
	POPUP,
	COMMON,
}
