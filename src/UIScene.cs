/*
 * Abstract base for a screen made of sub-screens. Awake can clear the UIManager history. UpdateUI
 * posts the title and property-bar notifications from serialized settings. ChangeSubScene checks
 * the index, then starts a coroutine that locks buttons, fades out and closes the current
 * sub-screen, then fades in and opens the new one.
 */
using UnityEngine;
using System.Collections;

public abstract class UIScene : UIBase
{
	[SerializeField]
	protected UIBase[] m_subScenes;

	[SerializeField]
	protected bool m_historyClear;

    [SerializeField]
    protected bool m_NeedLoadBanner;

    [SerializeField]
	protected SYSTEM_STRING m_titleString = SYSTEM_STRING.UNKNOWN;

	[SerializeField]
	protected UIProperty.MODE m_showProperty = UIProperty.MODE.OFF;

	[SerializeField]
	protected eReq m_eventPacket = eReq.None;

	protected int m_curScene = -1;

	public bool HasSubScene { get { return m_subScenes.Length > 0; } }
    public bool IsNeedLoadBanner { get { return m_NeedLoadBanner; } }
    public eReq EventPacket { get { return m_eventPacket; } }

	protected override void Awake ()
	{
		base.Awake();

		if(m_historyClear)
		{
			UIManager.Instance.ClearHistory();
		}
	}

	public override void UpdateUI()
	{
		// The title shows only when a string other than UNKNOWN is set, and the back button flag
		// is always true.
		bool bTitle = m_titleString != SYSTEM_STRING.UNKNOWN;
		UINotificationCenter.Instance.PostNotification(NOTIFICATION.SHOW_TITLE, new object[] { bTitle, m_titleString, true });

		UINotificationCenter.Instance.PostNotification(NOTIFICATION.SHOW_PROPERTY, new object[] { m_showProperty });
    }

	public bool ChangeSubScene(int subSceneID)
	{
		// An out-of-range id returns false and changes nothing.
		if(subSceneID < 0 || subSceneID >= m_subScenes.Length)
			return false;

		StartCoroutine(ChangeScene(subSceneID));

		return true;
	}

	IEnumerator ChangeScene(int subSceneID)
	{
		// s_locked is static, so buttons are blocked until the whole transition ends.
		UIButtonClick.s_locked = true;

		// On the first change there is no current sub-screen, so the close step and fade-out are
		// skipped; asking for the current index closes and reopens it.
		if (m_curScene != -1)
		{
			UINotificationCenter.Instance.PostNotification(NOTIFICATION.FIRSTIN_EVENT, new object[] { UIPopUpFirstInScript.WAIT_EVENT.SCENE_CLOSE });
			UIManager.Instance.StartFade(Color.black, false, 0.3f, 0.0f, null);
			// Waits for the close coroutine to finish before opening the next sub-screen.
			yield return StartCoroutine(m_subScenes[m_curScene].CR_CloseUI());
			UINotificationCenter.Instance.PostNotification(NOTIFICATION.SHOW_MAINMENU, new object[] { false });
		}

		UIManager.Instance.StartFade(Color.black, true, 0.5f, 0.0f, null);

		m_subScenes[subSceneID].OpenUI();

		m_curScene = subSceneID;

		UINotificationCenter.Instance.PostNotification(NOTIFICATION.FIRSTIN_EVENT, new object[] { UIPopUpFirstInScript.WAIT_EVENT.SCENE_CHANGE });

		UIButtonClick.s_locked = false;
	}
}
