using UnityEngine;
using System;

public class UIItemLobbyEvent : UIBase {
	public UILabel		labelDate;
	public UITexture	texImage;

	private bool		m_selected;
	private int			m_idx;

	public bool IsSelected {
		get { return m_selected; }
		set { m_selected = value; }
	}

	public int Idx {
		get { return m_idx; }
	}

	public void SetInfo(int idx, DateTime date, Texture2D tex)
	{
		m_idx = idx;
		// The day slot is filled with date.Day; tex is not used.
		labelDate.text = string.Format(UIUtil.GetText(SYSTEM_STRING.LOBBY_EVENT_DATE), date.Month, date.Day);
	}

	public override void UpdateUI()
	{
		
	}
}
