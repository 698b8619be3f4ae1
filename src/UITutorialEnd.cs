/*
 * Shows the loading screen and asynchronously loads the game-start prefab while resources load,
 * then parents it here, makes its start button post GAME_START with a click sound, and hides the
 * loading screen. Disabling the scene releases the prefab by the instance ID the load returned.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UITutorialEnd : UIScene
{
    private GameStart m_gameStart = null;

    int m_instanceID = -1;

    public override IEnumerator CR_LoadRes()
    {
        // 로딩 씬 띄우기.
        UINotificationCenter.Instance.PostNotification(NOTIFICATION.SHOW_LOADING, true);
        // The ID is kept so DisableUI can release this same instance.
        m_instanceID = ResourceMng.Load<GameStart>("prefab_etc", "gamestart", _ResLoadEnd);
        // Yields once without waiting for _ResLoadEnd; the loading screen stays up until that
        // callback hides it.
        yield return null;
    }

    private void _ResLoadEnd(Object obj)
    {
        m_gameStart = obj as GameStart;

        m_gameStart.transform.parent = this.transform;
        m_gameStart.transform.localScale = Vector3.one;

        UIButtonClick btnClick = m_gameStart.goStartButton.AddComponent<UIButtonClick>();
        btnClick.m_EventName = NOTIFICATION.GAME_START;

        UIButtonSound btnSnd = m_gameStart.goStartButton.AddComponent<UIButtonSound>();
        btnSnd.sfxName = "SE_001";

        UINotificationCenter.Instance.PostNotification(NOTIFICATION.SHOW_LOADING, false);
    }

    public override void UpdateUI()
    {
        base.UpdateUI();
    }

    public override void DisableUI()
    {
        if(m_gameStart != null)
        {
            ResourceMng.SafeRelease("prefab_etc", "GameStart", m_instanceID, m_gameStart);
            m_gameStart = null;
        }
    }

    private void _OnGameStart()
    {
		TutorialMng.CreateAccountNGameStart();
	}
}
