/*
 * First-time nickname popup. It validates the typed name and asks for confirmation. On OK it
 * stores the name, sets the starting tutorial, saves the first-run data, closes, and posts a login
 * notification.
 */
using UnityEngine;

public class UIPopUpSetNick : UIPopUp {

	public UIInput inputNickName;
	public UILabel labelNewNickName;

	public override void UpdateUI()
	{
		base.UpdateUI();

		inputNickName.onValidate = _OnValidate;
	}

	public void OnChangeNickName()
	{
		int result = UIUtil.CheckNickName(labelNewNickName.text);

		if (result == -1)
		{
			UIManager.Instance.Message(SYSTEM_STRING.ERROR, SYSTEM_STRING.NICKNAME_ERR_BANNEDWORD, MSG_BOX_TYPE.OK);
			return;
		}
		else if (result == -2 || result == -3)
		{
			UIManager.Instance.Message(SYSTEM_STRING.ERROR, SYSTEM_STRING.NICKNAME_ERR_LENGTH, MSG_BOX_TYPE.OK);
			return;
		}

		// SET_NICKNAME_CONFIRM takes the new name as a format argument.
		string title = UIUtil.GetText(SYSTEM_STRING.CONFIRM);
		string msg = UIUtil.GetText(SYSTEM_STRING.SET_NICKNAME_CONFIRM, labelNewNickName.text);

		UIManager.Instance.Message(title, msg, MSG_BOX_TYPE.OKCANCEL, _FnSetNickName);
	}

	void _FnSetNickName(MSG_BOX_RETURN ret)
	{
		if (ret!= MSG_BOX_RETURN.OK)
			return;

		// No request is sent; the handler runs as if result 0 had come back.
		_ResChangeNickName(0);
	}

	void _ResChangeNickName(int result)
	{
		if (result != 0)		return;
		
		// The name is written both to the live data and to firstData, and only firstData is saved
		// next.
		SelectorData.MyData.NickName = labelNewNickName.text;
		SelectorData.MyData.firstData.nickName = labelNewNickName.text;

		// The tutorial type and name are set before SaveFirstData, so they are saved along with
		// the nickname.
		SelectorData.MyData.firstData.proTutorialType = TUTORIAL_TYPE.CONVERSATION_SCENE;
		SelectorData.MyData.firstData.proTutorial = "Tutorial_A";
		SelectorData.MyData.SaveFirstData();
		CloseUI();

		// The login notification is posted after the popup closes.
		UINotificationCenter.Instance.PostNotification(NOTIFICATION.LOGIN);
	}

	char _OnValidate(string text, int charIndex, char addedChar)
	{
		return UIUtil.ValidateString(text, charIndex, addedChar);
	}
}
