/*
 * Base popup that tracks an open flag. UpdateUI sets it, and the close coroutine clears it, plays
 * the close tween, waits for the tween's duration, runs DisableUI, and then destroys the popup or
 * only deactivates it, depending on isAutoDestory.
 */
using UnityEngine;
using System.Collections;

public class UIPopUp : UIBase {

	bool m_opened = false;

	public bool		IsOpend		{ 
		get { return m_opened; }
	}

	public bool isAutoDestory = true;

	public override void	UpdateUI()
	{
		m_opened = true;
	}

	public override IEnumerator CR_CloseUI()
	{
		m_opened = false;
		
		PlayTween(CLOSE_ANIGRP_IDX, true);
		yield return new WaitForSeconds(AniTime (CLOSE_ANIGRP_IDX));
		DisableUI();
		if (isAutoDestory)
			UIManager.Instance.DestroyUI(this);
		else
			this.gameObject.SetActive(false);
	}
}
