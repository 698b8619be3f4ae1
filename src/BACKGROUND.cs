/// <summary>
/// Posted with CHANGE_BACKGROUND and passed to UICommonBG.SetBG(int): DECK is background 3, the
/// one UIDeckShiguni posts.
/// </summary>
public enum BACKGROUND
{
	DECK = 3,
}
