// Stand-in for NGUI: UISprite, a widget that shows a named sprite of an atlas; only the names are kept.
using UnityEngine;

public class UISprite : UIBasicSprite
{
	[SerializeField] UIAtlas mAtlas;
	[SerializeField] string mSpriteName;
	[SerializeField] bool mFillCenter = true;

	public UIAtlas atlas
	{
		get { return mAtlas; }
		set { mAtlas = value; }
	}

	public string spriteName
	{
		get { return mSpriteName; }
		set { mSpriteName = value; }
	}

	public bool isValid { get { return !string.IsNullOrEmpty(mSpriteName); } }

	public bool fillCenter
	{
		get { return mFillCenter; }
		set { mFillCenter = value; }
	}

	public override Texture mainTexture { get { return mAtlas != null ? mAtlas.texture : null; } set { } }

	public override Material material { get { return mAtlas != null ? mAtlas.spriteMaterial : null; } set { } }

	public UISpriteData GetAtlasSprite ()
	{
		if (mAtlas == null || string.IsNullOrEmpty(mSpriteName)) return null;
		return mAtlas.GetSprite(mSpriteName);
	}

	public void SetAtlasSprite (UISpriteData sp)
	{
		if (sp != null) mSpriteName = sp.name;
	}
}
