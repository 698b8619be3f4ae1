/*
 * Shows a currency icon and amount. The sprite name is the lowercased currency and size enum names
 * joined by an underscore.
 */
using UnityEngine;

public class UICurrency : MonoBehaviour {

	public UISprite sprCurrencyIcon = null;
	public UILabel labelAmount = null;

	public string labelFormat = "{0}";

	public void Set(CURRENCY _currency, long _amount, ICON_SIZE _size)
	{
		sprCurrencyIcon.spriteName = string.Format("{0}_{1}", _currency, _size).ToLower();
		sprCurrencyIcon.MakePixelPerfect();

		labelAmount.text = string.Format(labelFormat, _amount);
	}
}
