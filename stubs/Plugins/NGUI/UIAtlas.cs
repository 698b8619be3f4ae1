// Stand-in for NGUI: UIAtlas, a sprite atlas (its material and replacement); no texture is read.
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
	[SerializeField] Material material;
	[SerializeField] UIAtlas mReplacement;

	public Texture texture
	{
		get
		{
			if (mReplacement != null) return mReplacement.texture;
			return material != null ? material.mainTexture : null;
		}
	}

	public UIAtlas replacement
	{
		get { return mReplacement; }
		set { mReplacement = (value == this) ? null : value; }
	}
}
