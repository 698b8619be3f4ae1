using UnityEngine;

/// <summary>
/// One extension of the slot shop (card binder or deck slots). storeID is the Store_Data row it
/// sells, set in the view; the buy button posts it (to UIShop._OnBuyItem).
/// </summary>
public class UIItemSlotExtend : MonoBehaviour
{
	public int storeID;

	public UILabel labelName;
	public UILabel labelPrice;
	public UILabel labelDesc;
	/// <summary>
	/// Capacity now and after buying, e.g. "100>120".
	/// </summary>
	public UILabel labelSlot;
	public UIButton btnBuy;
	public UIButtonClick btnBuyClick;
	public string priceFormat = "WMx{0}";

	public void SetItem(string name, int price, string description, string slotText, bool isEnable)
	{
		labelName.text = name;
		labelPrice.text = string.Format(priceFormat, price);
		labelDesc.text = description;
		labelSlot.text = slotText;

		btnBuyClick.m_EventParam = storeID.ToString();
		// Disabled once the purchase limit is reached.
		btnBuy.isEnabled = isEnable;
	}
}
