/*
 * Holds the shared UI layer that scenes sit on: two message boxes, the main menu, title bar,
 * property bar, loading indicator and mask, screen fade, and background. The public methods
 * forward to these widgets. The underscore-prefixed methods take event-style payloads, such as a
 * comma-separated string, a boxed object or plain values, and turn them into the same widget
 * calls.
 */
using UnityEngine;
using System;

public class UICommon : UIBase
{
	public UIPopupMessageBox 	commonMessageBox;
	public UIPopupMessageBox 	commonMessageBox2;

	public UIMainMenu			uiMainMenu;

	public UITitlebar			uiTitleBar;

	public UIProperty			uiPorperty;

	public Transform popupPivot;

	public GameObject goLoading;
    public GameObject loadingMask;

    public UIFadeSprite			fadeSprite;

	public UICommonBG			backGround;

	public UISprite[]			borders;

	protected override void Awake()
	{
		base.Awake();

		// Message boxes and main menu start hidden, so they show only when opened.
		commonMessageBox.gameObject.SetActive(false);
		commonMessageBox2.gameObject.SetActive(false);
		uiMainMenu.gameObject.SetActive(false);

		// On Android every border sprite is tinted black.
		if(Application.platform == RuntimePlatform.Android)
		{
			foreach(UISprite border in borders)
			{
				border.color = Color.black;
			}
		}
	}

	public void SetBGTexture(int idx) {
		backGround.SetBG(idx);
	}

	public override void UpdateUI () {}

	public void ShowMainMenu(bool show)
	{
		// Returns early when already in the requested state, so OpenUI is not run twice.
		if(uiMainMenu.gameObject.activeSelf == show) return;

		if(show)
		{
			uiMainMenu.OpenUI();
			return;
		}
		
		NGUITools.SetActive(uiMainMenu.gameObject, false);
	}

    void OnFinished()
    {
    }

    #region Popup
    public void Message(string title, string message, MSG_BOX_TYPE type = MSG_BOX_TYPE.OK, fnMessageBoxReturn fn = null)
	{
		commonMessageBox.Message(title, message, type, fn);
	}

	/// <summary>
	/// This overload goes to the second box, which also shows a sub message.
	/// </summary>
	public void Message(string title, string message, string subMessage, MSG_BOX_TYPE type = MSG_BOX_TYPE.OK, fnMessageBoxReturn fn = null)
	{
		commonMessageBox2.Message(title, message, subMessage, type, fn);
	}

	public void MessageQue(string title, string message, MSG_BOX_TYPE type = MSG_BOX_TYPE.OK, fnMessageBoxReturn fn = null)
	{
		commonMessageBox.MessageQue(title, message, type, fn);
	}

	/// <summary>
	/// param is "title,message"; fields after the second are dropped, so "Notice,Hello,world" shows
	/// title "Notice" and message "Hello". Fewer than two fields only logs a warning.
	/// </summary>
	void _OpenPopupMsg(string param)
	{
		string[] split = param.Split(',');
		if(split.Length < 2)
		{
			Debug.LogWarning("Invalid message count!");
			return;
		}

		Message(split[0], split[1]);
	}
	#endregion

	void _OnShowProperty(object obj)
	{
		uiPorperty.Show(obj);
	}

	/// <summary>
	/// Unlike ShowTitle, the title arrives as a SYSTEM_STRING key and is resolved to text first.
	/// </summary>
	void _OnShowTitle(bool show, SYSTEM_STRING title, bool showBackBtn)
	{
		NGUITools.SetActive(uiTitleBar.gameObject, show);
		uiTitleBar.SetTitle(UIUtil.GetText(title), showBackBtn);
	}

	public void ShowTitle(bool show, string title, bool showBackBtn)
	{
		NGUITools.SetActive(uiTitleBar.gameObject, show);
		uiTitleBar.SetTitle(title, showBackBtn);
	}

	#region PopUp
	void _OnMenuPopup()
	{
		UIManager.Instance.OpenPopupUI<UIPopUpMenu>();
	}

	void _OpenSortPopup(object obj)
	{
		// obj's text must name a SORT_MODE member, otherwise Enum.Parse throws.
		SORT_MODE mode = (SORT_MODE)Enum.Parse(typeof(SORT_MODE), obj.ToString());
		UIDeckSortPopup popup = UIManager.Instance.GetPopupUI<UIDeckSortPopup>();
		popup.SetMode(mode);
		popup.OpenUI();
	}
    #endregion

    void _OnShowLoading(bool show)
	{
		NGUITools.SetActive(goLoading, show);
	}

	public void ShowLoading(bool show)
	{
		// Only in the gacha scene is the extra mask used. Showing cancels any pending hide so the
		// mask stays up. Hiding is delayed 0.5 s.
		if (UIManager.Instance.CurrentScene == SCENE_TYPE.UIGatCha)
        {
            if (show)
            {
                // CancelInvoke and Invoke find the method by its name string, so renaming
                // ShowOffMask breaks them silently.
                CancelInvoke("ShowOffMask");                
                ShowOnMask();
            }
            else
                Invoke("ShowOffMask", 0.5f);
        }
		NGUITools.SetActive(goLoading, show);
	}

    public void ShowOnMask()
    {
        NGUITools.SetActive(loadingMask, true);
    }

    public void ShowOffMask()
    {
        NGUITools.SetActive(loadingMask, false);
    }

    void _OnLevelUp(int stamina, int slot)
	{
		string message = string.Empty;
		// The max-stamina line appears only for positive stamina, the stamina line always, and the
		// card-slot line, on its own line, only for a positive slot count.
		if(stamina > 0)
		{
			message += UIUtil.GetText(SYSTEM_STRING.LEVEL_UP_STAMINA_MAX, new object[] { stamina });
		}
		message += UIUtil.GetText(SYSTEM_STRING.LEVEL_UP_STAMINA);
		if(slot > 0)
		{
			message += "\n" + UIUtil.GetText(SYSTEM_STRING.LEVEL_UP_CARDSLOT, new object[] { slot });
		}

		Message(UIUtil.GetText(SYSTEM_STRING.LEVEL_UP), message);
	}

	void _GoMedalShop()
	{
		UIManager.Instance.OpenPopupUI<UIPopUpAgeSelect>();
	}

	public void StartFade(Color newScreenOverlayColor, bool isFadeIn, float fadeDuration, float fadeDelay = 0f, System.Action OnFadeFinish = null)
	{
		fadeSprite.StartAlphaFade(newScreenOverlayColor, isFadeIn, fadeDuration, fadeDelay, OnFadeFinish);
	}
}
