/// <summary>
/// Card image kinds; ResPath gives thum_, illust_ and deck_ prefixes.
/// </summary>
public enum CARD_IMAGE_TYPE
{
	THUMNAIL = 0,
	ILLUST,
	FULL,
}
