using UnityEngine;

/// <summary>
/// One WM medal pack of the medal shop. Every button inside posts the medal id (to
/// UIShop._OnBuyWM in the view).
/// </summary>
public class UIItemMedal : MonoBehaviour
{
	public UILabel labelAmount;
	public UILabel labelPrice;
	public UILabel labelBonus;
	public GameObject goBonus;
	public string amountFormat = "WMx{0}";
	public string priceFormat = "¥{0}";
	public string bonusFormat = "+{0}";

	private UIButtonClick[] m_btnClicks;

	void Awake()
	{
		m_btnClicks = gameObject.GetComponentsInChildren<UIButtonClick>(true);
	}

	public void SetItem(int amount, int price, int bonus, string notice)
	{
		labelAmount.text = string.Format(amountFormat, amount);
		labelPrice.text = string.Format(priceFormat, price);

		// The bonus mark shows only for packs that give extra medals.
		NGUITools.SetActive(goBonus, bonus > 0);
		labelBonus.text = string.Format(bonusFormat, bonus);

		foreach (UIButtonClick button in m_btnClicks)
		{
			button.m_EventParam = notice;
		}
	}
}
