// Stand-in for NGUI: UIFont, a bitmap font reference (size and replacement); no glyphs.
using UnityEngine;

public class UIFont : MonoBehaviour
{
	[SerializeField] Material mMat;
	[SerializeField] UIAtlas mAtlas;
	[SerializeField] UIFont mReplacement;
	[SerializeField] int mDefaultSize = 16;

	public UIAtlas atlas
	{
		get { return (mReplacement != null) ? mReplacement.atlas : mAtlas; }
		set { mAtlas = value; }
	}

	public Material material
	{
		get { return (mReplacement != null) ? mReplacement.material : mMat; }
		set { mMat = value; }
	}

	public int defaultSize
	{
		get { return (mReplacement != null) ? mReplacement.defaultSize : mDefaultSize; }
		set { mDefaultSize = value; }
	}

	public UIFont replacement
	{
		get { return mReplacement; }
		set { mReplacement = (value == this) ? null : value; }
	}

	public bool isDynamic { get { return false; } }

	public void MarkAsChanged () { }
}
