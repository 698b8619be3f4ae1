// Stand-in for NGUI: UITexture, a widget that shows a whole texture; only the texture reference is kept.
using UnityEngine;

public class UITexture : UIBasicSprite
{
	[SerializeField] Rect mRect = new Rect(0f, 0f, 1f, 1f);
	[SerializeField] Texture mTexture;

	public override Texture mainTexture
	{
		get { return mTexture != null ? mTexture : null; }
		set { mTexture = value; }
	}

	public Rect uvRect
	{
		get { return mRect; }
		set { mRect = value; }
	}
}
