/*
 * Shows a booster item's count and its price, formatted with the currency. It gives the notice
 * string to every button under it, inactive ones included.
 */
using UnityEngine;

public class UIItemBooster : MonoBehaviour {

	public UILabel labelCount;
	public UILabel labelPrice;
	public GameObject[] goFrees;
	public UILabel[] labelPrices;
	public string countFormat = string.Empty;
	public string priceFormat = string.Empty;
	
	private UIButtonClick[] m_btnClicks;    
    
	void Awake()
	{
		m_btnClicks = gameObject.GetComponentsInChildren<UIButtonClick>(true);
	}
	
	public void SetItem(int _itemCount, CURRENCY currency, int _itemPrice, string _notice, bool isFree)
	{
		labelCount.text = string.Format(countFormat, _itemCount);
		labelPrice.text = string.Format(priceFormat, currency, _itemPrice);

		foreach(UIButtonClick button in m_btnClicks)
		{
			button.m_EventParam = _notice;
		}

		// For a free item, the currency's enum value picks the free marker and price label to use,
		// and the main price label is cleared.
		if (isFree)
		{
			NGUITools.SetActive(goFrees[(int)currency], true);
			labelPrice.text = string.Empty;
			if (labelPrices[(int)currency] != null)
			{
				labelPrices[(int)currency].text = "WMx" + _itemPrice;
			}
		}
	}
}
