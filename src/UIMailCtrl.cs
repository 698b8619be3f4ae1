/*
 * Shows the mail icon with a count badge when there is new mail, and the empty icon without a
 * badge otherwise.
 */
using UnityEngine;

public class UIMailCtrl : MonoBehaviour {
	public string		emptyName;
	public string		newName;
	public UISprite		sprIcon;
	public UILabel		labelCount;
	public UISprite		sprCountBG;

	public void Set(int newMailCount)
	{
		if(newMailCount > 0) {
			labelCount.text = newMailCount.ToString();

			sprIcon.spriteName = newName;
			NGUITools.SetActive(sprCountBG.gameObject, true);
			// The badge widens by 16 for each digit after the first: 1 digit gives 28, and 2
			// digits give 44.
			sprCountBG.width = (labelCount.text.Length - 1) * 16 + 28;
		}
		else {
			labelCount.text = string.Empty;
			sprIcon.spriteName = emptyName;
			NGUITools.SetActive(sprCountBG.gameObject, false);
		}
	}
}
