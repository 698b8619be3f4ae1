/*
 * Terms scene that resets the scroll, shows the title and shows the agree and disagree buttons
 * only until the player has agreed. Agreement is read from PlayerPrefs, and choosing disagree
 * shows a message box.
 */
using UnityEngine;

public class UITerms : UIScene {

	public string	titleLabel;

	public string	msgTitle;
	public string	msgMessage;

	public UIScrollView		scrollView;

	public UIButtonClick	btnBack;
	public UIButtonClick	btnAgree;
	public UIButtonClick	btnNoAgree;

	public override void UpdateUI()
	{
		base.UpdateUI();
		UINotificationCenter.Instance.PostNotification(NOTIFICATION.CHANGE_BACKGROUND, new object[] { 11 });

		scrollView.ResetPosition();

		// A stored value of 1 means agreed; a missing key defaults to 0.
		bool isAgree = PlayerPrefs.GetInt("TermsAgree", 0) == 1;
		UIManager.Instance.ShowTitle(true, titleLabel, isAgree);

		NGUITools.SetActive(btnBack.gameObject, false);
		NGUITools.SetActive(btnAgree.gameObject, !isAgree);
		NGUITools.SetActive(btnNoAgree.gameObject, !isAgree);
	}

	public override void DisableUI()
	{

	}

	void _OnTermsAgree(object obj)
	{
		// obj parses as "true" or "false"; only a refusal is handled here, by showing the message.
		bool isAgree = bool.Parse(obj.ToString());
		if(isAgree == false) {
			UIManager.Instance.Message(msgTitle, msgMessage, MSG_BOX_TYPE.OK);
		}
	}
}
