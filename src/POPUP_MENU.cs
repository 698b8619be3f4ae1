/// <summary>
/// Enumerates ten popup menu entries, numbered implicitly from 0 upward in declared order.
/// </summary>
public enum POPUP_MENU
{
	PLAYER_SETTING,
	STORY_RECALLS,
	HELP,
	TERMS,
	OPTION,
	CARDALBUM,
	SERIAL,
	TUTORIAL,
	CONTACTUS,
	SNS
}
