/// <summary>
/// Posted with CHANGE_BACKGROUND and passed to UICommonBG.SetBG(int): Skin is background 5, the
/// one UIEFEvolution uses after the lrig screens.
/// </summary>
public enum SkyType
{
	Skin = 5,
}
