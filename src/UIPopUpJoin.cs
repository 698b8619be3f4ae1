/*
 * Account-registration popup. It caps the ID and password fields, checks the ID's validity and the
 * password's validity and match, and sends a join request. On a zero result it stores the
 * credentials, closes, and after the message box re-logs in.
 */
using UnityEngine;

public class UIPopUpJoin : UIPopUp {

	public UIInput		inputAccountID;
	public UIInput		inputEmail;
	public UIInput		inputPassword1;
	public UIInput		inputPassword2;

	public override void UpdateUI()
	{
		base.UpdateUI();

		inputAccountID.characterLimit = SelectorData.GC.ACCOUNT_ID_MAX;
		inputPassword1.characterLimit = SelectorData.GC.ACCOUNT_PASS_MAX;
	}

	public void OnAccountID()
	{
		CheckAccountID();
	}

	public void	OnSubmitPass()
	{
		CheckPass();
	}

	public void OnAccept()
	{
		// The ID is checked first, so a bad ID reports only its own error even if the password is
		// also wrong.
		if (!CheckAccountID())			return;
		if (!CheckPass())				return;
		
		// The third request argument is an empty string; no email value is sent.
		NetManager.Instance.Send(eReq.Join, _ResJoin, inputAccountID.value, inputPassword1.value, string.Empty);
	}

	void _ResJoin(int result)
	{
		// A nonzero result leaves the popup open and the stored credentials untouched.
		if (result != 0)		return;
		
		SelectorData.MyData.AccountID = inputAccountID.value;
		SelectorData.MyData.AccountPass = inputPassword1.value;
		
		CloseUI();

		UIManager.Instance.Message("機種変更", "機種変更用パスワードの設定が完了しました。", MSG_BOX_TYPE.OK, _FnRestart);
	}

	/// <summary>
	/// Re-login runs for any button result, since ret is ignored.
	/// </summary>
	void _FnRestart(MSG_BOX_RETURN ret)
	{
		UIUtil.ReLogin();
	}

	/// <summary>
	/// Returns false after marking the field red and showing the length error, so callers can stop
	/// at the first failure.
	/// </summary>
	public bool CheckAccountID()
	{
		if (!UIUtil.IsValidID(inputAccountID.value))
		{
			inputAccountID.label.color = Color.red;
			UIManager.Instance.Message(SYSTEM_STRING.ERROR, SYSTEM_STRING.ID_LENGTH_ERROR, MSG_BOX_TYPE.OK);
			return false;
		}
		return true;
	}

	/// <summary>
	/// The validity check runs before the match check. A short but matching pair reports the length
	/// error, not the mismatch.
	/// </summary>
	public bool CheckPass()
	{
		if (!UIUtil.IsValidPass(inputPassword1.value))
		{
			inputPassword1.label.color = Color.red;
			UIManager.Instance.Message(SYSTEM_STRING.ERROR, SYSTEM_STRING.PASS_LENGTH_ERROR, MSG_BOX_TYPE.OK);
			return false;
		}
		if (inputPassword1.value != inputPassword2.value)
		{
			inputPassword2.label.color = Color.red;
			UIManager.Instance.Message(SYSTEM_STRING.ERROR, SYSTEM_STRING.PW_NOT_MATCH, MSG_BOX_TYPE.OK);
			return false;
		}
		return true;
	}
}
