// Stand-in for NGUI: UIFont, a bitmap font reference (atlas and replacement); no glyphs.
using UnityEngine;

public class UIFont : MonoBehaviour
{
	[SerializeField] UIAtlas mAtlas;
	[SerializeField] UIFont mReplacement;

	public UIAtlas atlas
	{
		get { return (mReplacement != null) ? mReplacement.atlas : mAtlas; }
		set { mAtlas = value; }
	}

	public UIFont replacement
	{
		get { return mReplacement; }
		set { mReplacement = (value == this) ? null : value; }
	}
}
