/*
 * Login popup. It caps both fields, sends the entered ID and password, and only on a zero result
 * stores them locally, closes and shows a success notice.
 */
using UnityEngine;

public class UIPopUpLogin : UIPopUp {

	public UIInput		inputAccountID;
	public UIInput		inputPassword;

	public override void UpdateUI()
	{
		base.UpdateUI();
		
		inputAccountID.characterLimit = SelectorData.GC.ACCOUNT_ID_MAX;
		inputPassword.characterLimit = SelectorData.GC.ACCOUNT_PASS_MAX;
	}

	public void OnAccept()
	{
		// The error shows only when both fields are empty. If one field is filled, the request is
		// still sent.
		if (string.IsNullOrEmpty(inputAccountID.value) && string.IsNullOrEmpty(inputPassword.value))
		{
			UIManager.Instance.Message(SYSTEM_STRING.ERROR, SYSTEM_STRING.LOGIN_INPUT_ERROR, MSG_BOX_TYPE.OK);
			return;
		}

		NetManager.Instance.Send(eReq.Login, _ResLogin, inputAccountID.value, inputPassword.value);
	}

	void _ResLogin(int result)
	{
		// On failure the popup stays open and nothing is stored.
		if (result != 0)		return;

		SelectorData.MyData.AccountID = inputAccountID.value;
		SelectorData.MyData.AccountPass = inputPassword.value;

		CloseUI();

		UIManager.Instance.Message(SYSTEM_STRING.NOTICE, SYSTEM_STRING.ID_PASS_SUCCESS, MSG_BOX_TYPE.OK);
	}
}
