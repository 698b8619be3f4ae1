using UnityEngine;

/// <summary>
/// Icons of a unit card on its illustration: colour, attack class and sub class. Each takes the
/// sprite named by its format with the value in lower case; an empty value hides the icon, which
/// is what spell cards pass.
/// </summary>
public class UIClassIcon : MonoBehaviour
{
	public UISprite sprElemental;
	public UISprite sprClass;
	public UISprite sprSubClass;
	public string elementalFormat = "icon_{0}";
	public string classFormat = "class_{0}";
	public string subClassFormat = "subclass_{0}";

	public void Set(string elemental, string attackType, string subClass)
	{
		_SetIcon(sprElemental, elementalFormat, elemental);
		_SetIcon(sprClass, classFormat, attackType);
		_SetIcon(sprSubClass, subClassFormat, subClass);
	}

	private void _SetIcon(UISprite sprite, string format, string value)
	{
		bool show = !string.IsNullOrEmpty(value);
		NGUITools.SetActive(sprite.gameObject, show);

		if (show)
		{
			sprite.spriteName = string.Format(format, value).ToLower();
		}
	}
}
