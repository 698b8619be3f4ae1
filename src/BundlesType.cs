/// <summary>
/// Same kinds and order as LOADERSTATE, for CheckPatchBundles.
/// </summary>
public enum BundlesType
{
	UNIT = 0,
	CARD,
	CHARICON,
	LURIGICON,
	BACKGROUND,
	EFFECT,
}
