/*
 * Nickname-change popup. It hooks a character validator on the input and shows the current name.
 * UIUtil.CheckNickName's result decides between sending the change request and showing one of
 * three error notices. On a zero server result the new name is stored and the popup closes with a
 * confirmation.
 */
using UnityEngine;

public class UIPopUpNickChange : UIPopUp {

	public UIInput			inputNickName;
	public UILabel			labelCurNickName;
	public UILabel			labelNewNickName;

	public override void UpdateUI()
	{
		base.UpdateUI();

		// The validator is assigned on every open, so each typed character passes through
		// UIUtil.ValidateString.
		inputNickName.onValidate = _OnValidate;
		labelCurNickName.text = SelectorData.MyData.NickName;
	}

	public void OnChangeNickName()
	{
		// Checks the text shown in labelNewNickName, and the same label text is later sent and
		// stored.
		int result = UIUtil.CheckNickName(labelNewNickName.text);
		// Code 0 sends the request; -1, -2 and -3 each show a different notice. Any other value
		// does nothing.
		switch(result)
		{

		case 0:
			NetManager.Instance.Send(eReq.Setnick, _FnChangeNickName, labelNewNickName.text);
			break;
		case -1:
			UIManager.Instance.Message(UIUtil.GetText(SYSTEM_STRING.NOTICE), UIUtil.GetText(SYSTEM_STRING.NICKNAME_ERR_BANNEDWORD), MSG_BOX_TYPE.OK);
			break;
		case -2:
			UIManager.Instance.Message(UIUtil.GetText(SYSTEM_STRING.NOTICE), UIUtil.GetText(SYSTEM_STRING.NICKNAME_ERR_LENGTH), MSG_BOX_TYPE.OK);
			break;
		case -3:
			UIManager.Instance.Message(UIUtil.GetText(SYSTEM_STRING.NOTICE), UIUtil.GetText(SYSTEM_STRING.NICKNAME_ERR_SAME), MSG_BOX_TYPE.OK);
			break;
		}
	}

	void _FnChangeNickName(int result)
	{
		// On a nonzero result the old name stays and the popup remains open.
		if (result != 0)		return;
		
		SelectorData.MyData.NickName = labelNewNickName.text;
		CloseUI();

		UIManager.Instance.Message(UIUtil.GetText(SYSTEM_STRING.NOTICE), string.Format(UIUtil.GetText(SYSTEM_STRING.CAHNGE_NICK_RESULT), labelNewNickName.text),MSG_BOX_TYPE.OK);
	}

	char _OnValidate(string text, int charIndex, char addedChar)
	{
		return UIUtil.ValidateString(text, charIndex, addedChar);
	}
}
