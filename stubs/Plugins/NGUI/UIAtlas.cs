// Stand-in for NGUI: UIAtlas, a named set of sprites; no texture is read.
using System.Collections.Generic;
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
	[SerializeField] Material material;
	[SerializeField] List<UISpriteData> mSprites = new List<UISpriteData>();
	[SerializeField] float mPixelSize = 1f;
	[SerializeField] UIAtlas mReplacement;

	public Material spriteMaterial
	{
		get { return (mReplacement != null) ? mReplacement.spriteMaterial : material; }
		set { material = value; }
	}

	public Texture texture
	{
		get
		{
			if (mReplacement != null) return mReplacement.texture;
			return material != null ? material.mainTexture : null;
		}
	}

	public List<UISpriteData> spriteList
	{
		get { return (mReplacement != null) ? mReplacement.spriteList : mSprites; }
		set { if (mReplacement != null) mReplacement.spriteList = value; else mSprites = value; }
	}

	public float pixelSize
	{
		get { return (mReplacement != null) ? mReplacement.pixelSize : mPixelSize; }
		set { mPixelSize = value; }
	}

	public UIAtlas replacement
	{
		get { return mReplacement; }
		set { mReplacement = (value == this) ? null : value; }
	}

	/// <summary>The sprite of that name; an atlas that lists no sprites answers every name.</summary>
	public UISpriteData GetSprite (string name)
	{
		if (mReplacement != null) return mReplacement.GetSprite(name);
		if (string.IsNullOrEmpty(name)) return null;
		foreach (UISpriteData s in mSprites) if (s != null && s.name == name) return s;
		if (mSprites.Count == 0)
		{
			UISpriteData sd = new UISpriteData();
			sd.name = name;
			return sd;
		}
		return null;
	}

	public BetterList<string> GetListOfSprites ()
	{
		BetterList<string> list = new BetterList<string>();
		foreach (UISpriteData s in spriteList) if (s != null && !string.IsNullOrEmpty(s.name)) list.Add(s.name);
		return list;
	}

	public void MarkAsChanged () { }
}
