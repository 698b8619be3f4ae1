/// <summary>
/// Names are the banner sheet names; a banner id is (int)pos + subType * 1000 + idx.
/// </summary>
public enum BANNER_POS
{
	Home = 0,
	Battle = 1,
	Shop = 2,
	FullScreen = 3,
}
