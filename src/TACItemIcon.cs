/*
 * Shows one time-attack reward as either a card thumbnail or an item sprite with a count, choosing
 * by ID range.
 */
using UnityEngine;

public class TACItemIcon : MonoBehaviour 
{
	public UISprite _Item;
	public UITexture _Card;
	public UILabel _Count;
	public ImageLoader _ImageLoader;

	void Start()
	{
	}
	
	void Update()
	{
	}
	
	/// <summary>
	/// A zero count hides the whole slot. IDs below 1500000 show a card texture, looked up in the
	/// unit table below 1300000 and the spell table otherwise. If the lookup returns null, no
	/// texture is requested. Larger IDs use the ID itself as the sprite name, e.g. 1600000 shows
	/// sprite "1600000".
	/// </summary>
	public void setItem(int nItem, int nCount)
	{
		if(nCount == 0)
		{
			_Card.gameObject.SetActive(false);
			_Item.gameObject.SetActive(false);
			_Count.gameObject.SetActive(false);
			return;
		}

		if(nItem < 1500000)
		{
			_Card.gameObject.SetActive(true);
			_Item.gameObject.SetActive(false);
			if(nItem < 1300000)
			{
				CardUnit_Data_Param tmpCardParam = SelectorDB.Instance.GetParam<CardUnit_Data_Param>(nItem);
				if (tmpCardParam != null)
					_ImageLoader.LoadTexture("texture_cardthumnail", "thum_" + tmpCardParam.cardimg_id);
			}
			else
			{
				CardSpell_Data_Param tmpCardParam = SelectorDB.Instance.GetParam<CardSpell_Data_Param>(nItem);
				if (tmpCardParam != null)
					_ImageLoader.LoadTexture("texture_cardthumnail", "thum_" + tmpCardParam.cardimg_id);
			}
		}
		else
		{
			_Card.gameObject.SetActive(false);
			_Item.gameObject.SetActive(true);
			_Item.spriteName = nItem.ToString();
		}
		
		_Count.gameObject.SetActive(true);
		_Count.text = nCount.ToString();
	}
}
