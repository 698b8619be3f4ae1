/// <summary>
/// Names screen effect commands, several paired as start/stop or in/out values, numbered from 0
/// upward.
/// </summary>
public enum SCREEN_FX_TYPE
{
	SHAKE,
	WHITE_IN,
	WHITE_OUT,
	WHITE_FLASH,
	RED_FLASH,
	BLACK_IN,
	BLACK_OUT,
	ITEM_GET,
	BATTLE_IN,
	SATURATION,
	UI_SHOW,
	UI_HIDE,
	SET_TITLE,
	FADE_IN_LRIG,
	FADE_OUT_LRIG,
	RIPPLE_START,
	RIPPLE_STOP,
	NOISE_START,
	NOISE_STOP,
	FLYER_IN,
	FLYER_OUT,
	EFFECT
}
