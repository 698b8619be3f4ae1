using UnityEngine;
using System;
using System.Text;

/// <summary>
/// 진화 스킬 선택 확인 팝업. Part of the lrig skill select screen (not loaded by UIManager), so
/// closing it only hides it.
/// </summary>
public class UIPopUpSkillConfirm : UIPopUp
{
	public UILabel labelSkillName;
	public UILabel labelSkillDesc;

	private Action<MSG_BOX_RETURN> m_fnReturn = null;
	private StringBuilder m_strDesc = new StringBuilder();

	/// <summary>
	/// fn gets OK or CANCEL.
	/// </summary>
	public void Open(int skillIdx, Action<MSG_BOX_RETURN> fn)
	{
		isAutoDestory = false;
		m_fnReturn = fn;

		// Level 1 values, as on the select screen.
		Skill_Data_Param param = SelectorDB.Instance.GetParam<Skill_Data_Param>(skillIdx, 0);
		m_strDesc.Remove(0, m_strDesc.Length);
		m_strDesc.Append(param.description_jp);
		m_strDesc.Replace("[charge]", param.charge.ToString());
		m_strDesc.Replace("[range]", param.range.ToString());
		m_strDesc.Replace("[duration]", param.duration.ToString());
		m_strDesc.Replace("[param_01]", param.param_01_set.ToString());
		m_strDesc.Replace("[param_02]", param.param_02_set.ToString());
		m_strDesc.Replace("[param_03]", param.param_03_set.ToString());

		labelSkillName.text = param.name;
		labelSkillDesc.text = m_strDesc.ToString();

		OpenUI();
	}

	void _OnOK()
	{
		// A late click after closing must not answer twice.
		if (!IsOpend)
			return;
		if (m_fnReturn != null)
			m_fnReturn(MSG_BOX_RETURN.OK);
		// As a message box's OK; in the tutorial the screen ignores the answer and the script waits on this.
		UINotificationCenter.Instance.PostNotification(NOTIFICATION.FIRSTIN_EVENT, UIPopUpFirstInScript.WAIT_EVENT.MSG_OK);
		CloseUI();
	}

	void _OnCancel()
	{
		if (!IsOpend)
			return;
		if (m_fnReturn != null)
			m_fnReturn(MSG_BOX_RETURN.CANCEL);
		CloseUI();
	}
}
