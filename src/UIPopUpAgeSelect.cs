/*
 * Age-selection popup. An adult choice is confirmed at once, and any other age first asks for OK
 * or Cancel. On OK the age is stored in PlayerPrefs, the popup closes and a scene change is
 * posted.
 */
using UnityEngine;

public class UIPopUpAgeSelect : UIPopUp {

	AGE m_selectAge = AGE.UNKNOWN;

	void _OnSelectAge(object obj)
	{
		// The parameter's text must match an AGE member name, or Enum.Parse throws.
		m_selectAge = (AGE)System.Enum.Parse(typeof(AGE), obj.ToString());
		if(m_selectAge == AGE.ADULT)
			_FnConfirm(MSG_BOX_RETURN.OK);
		else
			UIManager.Instance.Message(SYSTEM_STRING.UNDERAGE_CONFIRM_TITLE, SYSTEM_STRING.UNDERAGE_CONFIRM_DESC, MSG_BOX_TYPE.OKCANCEL, _FnConfirm);
	}

	void	_FnConfirm(MSG_BOX_RETURN ret)
	{
		// Cancel closes the popup without saving the age or changing the scene.
		if(ret == MSG_BOX_RETURN.OK)
		{
			PlayerPrefs.SetInt ("User_Age", (int)m_selectAge);
			CloseUI();
			UINotificationCenter.Instance.PostNotification(NOTIFICATION.GO_SCENE, new System.Object[]{ 4001 });
		}
		else
			CloseUI();
	}
}
