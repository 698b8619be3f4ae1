/// <summary>
/// Three-member enum numbered 0 to 2 by its declaration order.
/// </summary>
public enum TUTORIAL_TYPE
{
	FIRST_IN,
	CONVERSATION_SCENE,
	GAME_PLAY
}
