// Stand-in for NGUI: UISprite, a widget that shows a named sprite of an atlas; only the names are kept.
using UnityEngine;

public class UISprite : UIBasicSprite
{
	[SerializeField] UIAtlas mAtlas;
	[SerializeField] string mSpriteName;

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

	public override Texture mainTexture { get { return mAtlas != null ? mAtlas.texture : null; } set { } }
}
