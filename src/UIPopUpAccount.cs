/*
 * Password-change popup. It shows the account key and caps both password fields at the configured
 * maximum. On accept it checks the first field's validity and that both fields match, asks the
 * server to change the password, and only on a zero result stores the new password locally and
 * closes.
 */
using UnityEngine;

public class UIPopUpAccount : UIPopUp {

	public UILabel		labelAccountKey;
	public UIInput 		inputPassword1;
	public UIInput 		inputPassword2;

	public override void UpdateUI()
	{
		base.UpdateUI();

		labelAccountKey.text		= SelectorData.MyData.AccountID;
		inputPassword1.characterLimit = SelectorData.GC.ACCOUNT_PASS_MAX;
		inputPassword2.characterLimit = SelectorData.GC.ACCOUNT_PASS_MAX;
	}

	/// <summary>
	/// Runs when the first field is submitted. It only marks the field red and shows the length
	/// error; it sends nothing and blocks nothing.
	/// </summary>
	public void	OnSubmitPass()
	{
		if (!UIUtil.IsValidPass(inputPassword1.value))
		{
			inputPassword1.label.color = Color.red;
			UIManager.Instance.Message(SYSTEM_STRING.ERROR, SYSTEM_STRING.PASS_LENGTH_ERROR, MSG_BOX_TYPE.OK);
			return;
		}
	}
	/// <summary>
	/// Runs when the confirm field is submitted. It only flags a mismatch; the real gate is
	/// OnAccept.
	/// </summary>
	public void OnSubmitConfirmPass()
	{
		if (!inputPassword1.value.Equals(inputPassword2.value))
		{
			inputPassword2.label.color = Color.red;
			UIManager.Instance.Message(SYSTEM_STRING.ERROR, SYSTEM_STRING.PW_NOT_MATCH, MSG_BOX_TYPE.OK);
			return;
		}
	}

	/// <summary>
	/// Repeats both checks because accept can be pressed without either field ever being submitted.
	/// The first failure returns before anything is sent.
	/// </summary>
	public void OnAccept()
	{
		if (!UIUtil.IsValidPass(inputPassword1.value))
		{
			inputPassword1.label.color = Color.red;
			inputPassword2.label.color = Color.red;
			UIManager.Instance.Message(SYSTEM_STRING.ERROR, SYSTEM_STRING.PASS_LENGTH_ERROR, MSG_BOX_TYPE.OK);
			return;
		}

		if (!inputPassword1.value.Equals(inputPassword2.value))
		{
			inputPassword2.label.color = Color.red;
			UIManager.Instance.Message(SYSTEM_STRING.ERROR, SYSTEM_STRING.PW_NOT_MATCH, MSG_BOX_TYPE.OK);
			return;
		}

		// Sends the stored old password together with the new one. The outcome arrives later in
		// _ResChangePWD.
		NetManager.Instance.Send(eReq.ChangePwd, _ResChangePWD, SelectorData.MyData.AccountPass, inputPassword1.value);
	}

	void _ResChangePWD(int result)
	{
		// On a nonzero result the popup stays open and the stored password is unchanged.
		if (result != 0)		return;

		SelectorData.MyData.AccountPass = inputPassword1.value;

		CloseUI();

		UIManager.Instance.Message(SYSTEM_STRING.INPUT_PASS2, SYSTEM_STRING.PW_CHANGE_SUCCESS, MSG_BOX_TYPE.OK);
	}
}
