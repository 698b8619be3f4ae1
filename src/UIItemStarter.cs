using UnityEngine;

/// <summary>
/// One starter pack of the starter shop. Every button inside posts the Store_Data id (buy to
/// UIShop._OnBuyItem and line-up to UIShop._OnShowDetail in the view).
/// </summary>
public class UIItemStarter : MonoBehaviour
{
	public ImageLoader texPack;
	public UICurrency uiPrice;
	/// <summary>
	/// Bundle folder of the pack images named by Store_Data image_id.
	/// </summary>
	public string imagePath = "texture_banner";

	private UIButtonClick[] m_btnClicks;

	void Awake()
	{
		m_btnClicks = gameObject.GetComponentsInChildren<UIButtonClick>(true);
	}

	public void SetItem(CURRENCY currency, int price, string imageId, string notice)
	{
		texPack.LoadTexture(imagePath, imageId);
		uiPrice.Set(currency, price, ICON_SIZE.S);

		foreach (UIButtonClick button in m_btnClicks)
		{
			button.m_EventParam = notice;
		}
	}
}
