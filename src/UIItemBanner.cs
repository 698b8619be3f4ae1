/*
 * Fills a banner with an image, a title and extra text, and stores the notice string as its
 * button's event parameter. One overload takes a texture directly. The other downloads the image
 * with WWW and keeps the current texture if the request fails. The title and extra labels are
 * optional and are skipped when unassigned.
 */
using UnityEngine;
using System.Collections;

public class UIItemBanner : MonoBehaviour
{
	public UITexture texMainImage;
	public UILabel labelTitle;
	public UILabel labelEtc;
	
	private UIButtonClick m_btnClick;
	private int m_idx = -1;
	
	public int ID
	{
		get { return m_idx;}
		set { m_idx = value;}
	}
	
	void Awake()
	{
		m_btnClick = gameObject.GetComponent<UIButtonClick>();
	}
		
	public void SetItem(Texture2D _texture, string _title, string _ext, string _notice)
	{
		texMainImage.mainTexture = _texture;
		texMainImage.MakePixelPerfect();

		if(labelTitle != null)
		{
			labelTitle.text = _title;
		}
		
		if(labelEtc != null)
		{
			labelEtc.text = _ext;
		}
		
		if(m_btnClick != null)
		{
			m_btnClick.m_EventParam = _notice;
		}	
	}
    
	public void SetItem(string _imageURL, string _title, string _ext, string _notice)
	{
		StartCoroutine(CR_ImageDownLoad(_imageURL));
		
		if(labelTitle != null)
		{
			labelTitle.text = _title;
		}
		
		if(labelEtc != null)
		{
			labelEtc.text = _ext;
		}
		
		if(m_btnClick != null)
		{
			m_btnClick.m_EventParam = _notice;
		}	
	}
	
	private IEnumerator CR_ImageDownLoad(string _imageURL)
	{
		WWW www = new WWW(_imageURL);
		// The texture is applied only after the request finishes, so the labels and event
		// parameter are set before the image appears.
		yield return www;
		if(! string.IsNullOrEmpty(www.error) )
		{ 
			yield break;
		} 
		
		texMainImage.mainTexture = www.texture;
		texMainImage.MakePixelPerfect();
	}
}
