/*
 * Fills a character card with a name and a texture, putting the same texture on the image and its
 * shadow and sizing each to the texture's pixel dimensions.
 */
using UnityEngine;

public class UIChrObj : MonoBehaviour {
	public UITexture chrImage;
	public UITexture chrImageShadow;
	public UILabel chrName;

	public void SetInfo(string _name, Texture2D chrImg) {
		chrName.text = _name;
		chrImage.mainTexture = chrImg;
		chrImage.MakePixelPerfect();
		chrImageShadow.mainTexture = chrImg;
		chrImageShadow.MakePixelPerfect();
	}
}
