/*
 * Keeps one persistent UI manager that owns the GUI root, caches UI prefabs by class type, and
 * switches full-screen UI scenes and popups. Other code drives it mostly through notifications
 * registered in _Init, which lead to ChangeScene, popup opening, back handling and Unity scene
 * loading. ChangeScene either tells the current scene to switch sub scene or starts the OpenUI
 * coroutine. That coroutine closes open popups, fades out and closes the old scene, opens the new
 * one, and only then records it as current. Scenes being left are pushed onto a stack as sceneType
 * * 1000 + subSceneID, so OnBack and the Escape key can return to them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

/// <summary>
/// UI manager.
/// UI 관리를 한다.
/// </summary>
public class UIManager : MonoBehaviour
{
	// singletone instance
	private static UIManager s_instance;
	
	// current UIScene
	private UIScene m_curSceneUI;
	/// <summary>
	/// Fade lengths in seconds; FADE_IN_TIME is also the delay CT_CheckMission waits before
	/// checking missions.
	/// </summary>
	public static readonly float FADE_OUT_TIME = 0.3f;
	public static readonly float FADE_IN_TIME = 0.5f;
	private UICommon m_commonUI;
	private GameObject m_popupPivot;
	
	// current scene type
	private SCENE_TYPE m_curSceneType = SCENE_TYPE.UNKNOWN;
	// current subscene id
	private int m_curSubSceneID = -1;
	// Destroy UI when change scene
	private bool m_isDestroyUI = true;
	// screen fade color
	private Color m_fadeColor = Color.black;
	
	// cache loaded ui
	private Dictionary<Type, UIBase> m_uiDic = new Dictionary<Type, UIBase>();
	
	public Color FadeColor
	{
		get { return m_fadeColor; }
		set { m_fadeColor = value; }
	}
	
	public SCENE_TYPE CurrentScene
	{
		get { return m_curSceneType; }
	}
	
	// id에 해당 값으로 할때 문제 회피 하기 위해서 사용 한다.
	private static readonly int SCENE_CATEGORY = 1000;
	/// <summary>
	/// Each entry packs a scene and sub scene as (int)sceneType * SCENE_CATEGORY + subSceneID. For
	/// example, scene value 3 with sub scene 5 is stored as 3005, and OnBack unpacks it as 3005 /
	/// 1000 = 3 and 3005 % 1000 = 5. Sub scene ids must stay below 1000 for this to round-trip.
	/// </summary>
	private Stack<int> m_history = new Stack<int>();
	
	private UITouchEffect m_touchEffect;
	
	/// <summary>
	/// get singletone class instance. and initialize resources.
	/// </summary>
	public static UIManager Instance
	{
		get
		{
			// Lazily resolves the instance: first an existing UIManager in the loaded scene,
			// otherwise a new GameObject on the GUI layer. _Init runs each time s_instance goes
			// from null to set.
			if (null == s_instance)
			{
				s_instance = UnityEngine.Object.FindObjectOfType(typeof(UIManager)) as UIManager;
				//create class instance
				if (null == s_instance)
				{
					// Create UI Manager
					GameObject obj = new GameObject("[UIManager_Singleton]");
					s_instance = obj.AddComponent(typeof(UIManager)) as UIManager;
					obj.layer = LayerMask.NameToLayer("GUI");
				}
				//initize resources
				s_instance._Init();
			}
			return s_instance;
		}
	}

	//release singletone instance
	void OnApplicationQuit()
	{
		// With the static reference cleared, a later access to Instance would search or create
		// again and run _Init again.
		s_instance = null;
	}
	
	// initialize resources
	private void _Init()
	{
		// load gui root object.
		GameObject go = (GameObject)Instantiate(Resources.Load("Common/[GUI Root]"));
		// Without the GUI root the method stops here, so no cameras, common UI or notification
		// handlers are set up.
		if (null == go)
		{
			Debug.LogError("Missing [GUI Root] prefab");
			return;
		}
		
		// The event camera is what UITouchEffect uses to map screen positions into world space.
		// The 2D UI camera is the parent for every non-popup UI loaded in LoadUI.
		m_uiCameraGO = go.transform.FindChild("Camera_Event").gameObject;
		m_camGUI2DEvnet = m_uiCameraGO.GetComponent<Camera>();
		m_uiCameraGO = go.transform.FindChild("Camera_2DUI").gameObject;
		m_camGUI2D = m_uiCameraGO.GetComponent<Camera>();
		
		// Parenting the GUI root under this object ties its lifetime to the manager's.
		go.transform.parent = this.transform;
		
		GameObject obj = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Common/[UITouch_Effect]"));
		m_touchEffect = obj.GetComponent<UITouchEffect>();
		
		// s_instance is already assigned when _Init runs from the getter, so going through
		// Instance here does not recurse. The common UI is cached like any other UI and opened at
		// once, and its popup pivot becomes the parent of every popup.
		m_commonUI = Instance.OpenCommonUI<UICommon>();
		m_commonUI.OpenUI();
		m_popupPivot = m_commonUI.popupPivot.gameObject;
		
		m_guiLayer = LayerMask.NameToLayer("GUI");
		
		// 화면 전환 관련 공통 Event Register
		UINotificationCenter.Instance.AddObserver(this, "OnChangeScene", NOTIFICATION.SCENE_CHANGE );
		UINotificationCenter.Instance.AddObserver(this, "OnChangeSubScene", NOTIFICATION.CHANGE_SUBSCENE );
		UINotificationCenter.Instance.AddObserver(this, "GoBattleScene", NOTIFICATION.GO_BATTLE_SCENE );
		UINotificationCenter.Instance.AddObserver(this, "OnOpenPopup", NOTIFICATION.OPEN_POPUP );
		UINotificationCenter.Instance.AddObserver(this, "OnPreparation", NOTIFICATION.ALAM_PREPARATION );
		UINotificationCenter.Instance.AddObserver(this, "OnBack", NOTIFICATION.BACK );
		UINotificationCenter.Instance.AddObserver(this, "OnLockEscape", NOTIFICATION.LOCK_ESCAPE );
		UINotificationCenter.Instance.AddObserver(this, "OnLoadUnityScene", NOTIFICATION.LOAD_UNITY_SCENE );
		UINotificationCenter.Instance.AddObserver(this, "OnCheckMission", NOTIFICATION.MISSON_CHECK);
		UINotificationCenter.Instance.AddObserver(this, "OnOpenURL", NOTIFICATION.OPEN_URL );
		UINotificationCenter.Instance.AddObserver(this, "OnGoScene", NOTIFICATION.GO_SCENE );
		UINotificationCenter.Instance.AddObserver(this, "OnCardManage", NOTIFICATION.OPEN_CARD_MANAGE );
		UINotificationCenter.Instance.AddObserver(this, "OnOpenFullBanner", NOTIFICATION.SHOW_FULL_BANNER );
		
		UnityEngine.Object.DontDestroyOnLoad(this);		
	}
	
	private void OnDestroy()
	{
		if( m_touchEffect != null ) {
			Destroy(m_touchEffect);
			m_touchEffect = null;
		}
		
		UINotificationCenter.Instance.RemoveObserver(this, NOTIFICATION.SCENE_CHANGE);
		UINotificationCenter.Instance.RemoveObserver(this, NOTIFICATION.CHANGE_SUBSCENE);
		UINotificationCenter.Instance.RemoveObserver(this, NOTIFICATION.GO_BATTLE_SCENE);
		UINotificationCenter.Instance.RemoveObserver(this, NOTIFICATION.OPEN_POPUP);
		UINotificationCenter.Instance.RemoveObserver(this, NOTIFICATION.ALAM_PREPARATION);
		UINotificationCenter.Instance.RemoveObserver(this, NOTIFICATION.BACK);
		UINotificationCenter.Instance.RemoveObserver(this, NOTIFICATION.LOCK_ESCAPE);
		UINotificationCenter.Instance.RemoveObserver(this, NOTIFICATION.LOAD_UNITY_SCENE);
		UINotificationCenter.Instance.RemoveObserver(this, NOTIFICATION.MISSON_CHECK);
		UINotificationCenter.Instance.RemoveObserver(this, NOTIFICATION.OPEN_URL);
		UINotificationCenter.Instance.RemoveObserver(this, NOTIFICATION.GO_SCENE);
		UINotificationCenter.Instance.RemoveObserver(this, NOTIFICATION.OPEN_CARD_MANAGE);
		UINotificationCenter.Instance.RemoveObserver(this, NOTIFICATION.SHOW_FULL_BANNER);
	}
	
	// get UI camera
	public Camera GetUICamera ()
	{
		return m_camGUI2D;
	}
	
	public Camera GetUIEventCamera()
	{
		return m_camGUI2DEvnet;
	}
	
	/// <summary>
	/// Instantiates the prefab at a Resources path as a child of parent using NGUITools.AddChild. A
	/// missing prefab logs an error and yields null.
	/// </summary>
	private GameObject _LoadUI(string path, GameObject parent)
	{
		GameObject uiRes = Resources.Load(path) as GameObject;
		if (null == uiRes)
		{		
			Debug.LogError ("UI Resouce not fount! : " + path);
			return null;
		}
		
		return NGUITools.AddChild(parent, uiRes);
	}
	
	public int m_guiLayer;
	
	/// <summary>
	/// Returns the cached instance for a class type; otherwise it loads the prefab from
	/// "{UI_TYPE}/{class full name}", e.g. SCENE/UIStory for the UIStory scene. Popups go under the
	/// popup pivot and everything else under the 2D UI camera. A newly loaded UI is cached and left
	/// inactive, so callers must open it themselves. Keyed by class, each UI class has at most one
	/// cached instance.
	/// </summary>
	private UIBase LoadUI(UI_TYPE eType, Type classType)
	{
		UIBase ui = null;
		if (m_uiDic.TryGetValue(classType, out ui))
		{
			return ui;
		}
		
		GameObject obj = _LoadUI(string.Format("{0}/{1}", eType.ToString(), classType.FullName), eType == UI_TYPE.POPUP ? m_popupPivot : m_camGUI2D.gameObject);
		ui = obj.GetComponent(typeof(UIBase)) as UIBase;
		m_uiDic.Add(classType, ui);
		obj.SetActive(false);
		
		return ui;
	}
	
	private void OnChangeScene(object obj)
	{
		// The payload is turned into an enum value by name. A name that is not a SCENE_TYPE member
		// shows the repairing notice instead of changing scene.
		if( !Enum.IsDefined(typeof(SCENE_TYPE), obj.ToString()) )
		{	// no scene. repairing.. 
			m_commonUI.Message(UIUtil.GetText(SYSTEM_STRING.NOTICE), UIUtil.GetText(SYSTEM_STRING.REPAIRRING), MSG_BOX_TYPE.OK);
			return;
		}
		SCENE_TYPE eSceneType = (SCENE_TYPE)Enum.Parse(typeof (SCENE_TYPE), obj.ToString());
		ChangeScene(eSceneType, 0, true);
	}
	
	private void OnChangeSubScene(object obj)
	{
		// The payload must parse as an integer, and the change stays within the current scene.
		int subSceneID = int.Parse(obj.ToString());
		ChangeScene(m_curSceneType, subSceneID, true);
	}
	
	private void GoBattleScene()
	{
		OnLoadUnityScene(UNITY_SCENE.InGameScene);
	}
	
	private void OnOpenPopup(object obj)
	{
		// The payload string is parsed as a UIPOUP_TYPE member and also resolved as a class of the
		// same name; that class is what LoadUI caches and loads.
		UIPOUP_TYPE popupType = (UIPOUP_TYPE)Enum.Parse(typeof (UIPOUP_TYPE), obj.ToString());
		Type cls = System.Type.GetType(obj.ToString());
		UIBase ui = LoadUI(UI_TYPE.POPUP, cls);
		ui.OpenUI();
	}
	
	// change ui scene
	public void ChangeScene (SCENE_TYPE eType, int subSceneID = 0, bool isRemember = true)
	{
		// UNKNOWN is never a target, and asking for the current scene and sub scene does nothing.
		if( eType == SCENE_TYPE.UNKNOWN ) {
			return;
		}
		
		if (m_curSceneType == eType && m_curSubSceneID == subSceneID)
		{	// same scene, same sub scene... never change..
			return;
		}
		
		// A new scene type loads the scene class whose name equals the enum member and hands the
		// switch to the OpenUI coroutine. m_curSceneType is only updated when that coroutine
		// finishes, so calls made during the transition still compare against the previous scene.
		if(m_curSceneType != eType)
		{	// new scene 
			Type cls = System.Type.GetType(eType.ToString());
			if( null == cls ) {
				m_commonUI.Message(UIUtil.GetText(SYSTEM_STRING.NOTICE), UIUtil.GetText(SYSTEM_STRING.REPAIRRING), MSG_BOX_TYPE.OK);
				return;
			}
			
			// History stores the scene being left, not the new one. OnBack passes isRemember
			// false, so going back does not push again.
			if (isRemember && m_curSceneType != SCENE_TYPE.UNKNOWN)
			{
				SaveCurScene();
			}
			
			// fade in/out
			UIScene newScene = LoadUI(UI_TYPE.SCENE, cls) as UIScene;
			StartCoroutine(OpenUI(newScene, subSceneID));
			newScene.transform.parent = m_camGUI2D.transform;			
		}
		else
		{	// same scene, difference sub scene
			// Within the same scene only the sub scene changes, with no fade or coroutine. History
			// is saved before the id is overwritten, so the entry records the previous sub scene.
			m_curSceneUI.ChangeSubScene(subSceneID);
			
			if (isRemember && m_curSceneType != SCENE_TYPE.UNKNOWN)
			{
				SaveCurScene();
			}
			
			m_curSubSceneID = subSceneID;
			m_curSceneType = eType;
		}
	}
	
	public bool CheckCanShowLoading()
	{
		// Loading is not shown on the story or loading UI scenes, or while the Unity in-game scene
		// is current.
		if (m_curSceneType == SCENE_TYPE.UIStory || m_curSceneType == SCENE_TYPE.UILoading || CurScene == UNITY_SCENE.InGameScene)
		{
			return false;
		}
		return true;
	}
	
	public T OpenCommonUI<T>() where T : UIBase
	{
		// Common UIs are loaded under the 2D UI camera and are not opened here.
		return LoadUI(UI_TYPE.COMMON, typeof(T)) as T;
	}
	
	// popup open ui
	public void OpenPopupUI<T>() where T : UIBase
	{
		UIBase popup = LoadUI(UI_TYPE.POPUP, typeof(T)) as T;
		popup.OpenUI();
	}
	
	public T GetPopupUI<T>() where T : UIBase
	{
		// Shares LoadUI's cache with OpenPopupUI but returns the popup without opening it.
		return LoadUI(UI_TYPE.POPUP, typeof(T)) as T;
	}
	
	private IEnumerator OpenUI (UIScene curUI, int subSceneID)
	{
		// Button clicks stay locked for the whole transition and are released at the end.
		UIButtonClick.s_locked = true;
		
		// Open popups are collected first and then closed one after another, each waiting for its
		// own close coroutine, so none stays above the new scene.
		List<UIPopUp> popupTemp = new List<UIPopUp>();
		foreach (KeyValuePair<Type, UIBase> pair in m_uiDic)
		{
			UIPopUp popup = pair.Value as UIPopUp;
			if( popup != null && popup.IsOpend ){
				popupTemp.Add(popup);
			}
		}
		
		for( int i = 0; i < popupTemp.Count; ++i )
		{
			yield return StartCoroutine(popupTemp[i].CR_CloseUI( ));
		}
		
		// Scenes that need a banner wait for BannerManager to load it before the old scene is
		// closed.
		if (curUI.IsNeedLoadBanner)
		{
			yield return StartCoroutine(BannerManager.Instance.LoadBanner(curUI.EventPacket));
		}
		
		// fade out
		if (m_curSceneUI != null)
		{	
			// The fade-out starts and runs while the old scene's close coroutine is awaited;
			// afterwards the main menu is hidden by notification.
			m_commonUI.StartFade(Instance.FadeColor, false, FADE_OUT_TIME);
			yield return StartCoroutine(m_curSceneUI.CR_CloseUI ());
			
			// close main menu
			UINotificationCenter.Instance.PostNotification(NOTIFICATION.SHOW_MAINMENU, false);
		}
		
		yield return new WaitForSeconds( 0.1f);

		// The old scene is destroyed only when destroying is enabled and it differs from the new
		// one.
		if( m_isDestroyUI &&  m_curSceneUI != curUI ) {
			DestroyUI(m_curSceneUI);
		}
		
		yield return StartCoroutine(curUI.CR_LoadRes());
		curUI.OpenUI ();
		UINotificationCenter.Instance.PostNotification(NOTIFICATION.FIRSTIN_EVENT, UIPopUpFirstInScript.WAIT_EVENT.SCENE_CHANGE );
		
		// fade in
		if (!curUI.ChangeSubScene(subSceneID))
		{
			// The fade-in runs only when ChangeSubScene returns false, and it resets FadeColor to
			// black when done.
			m_commonUI.StartFade(Instance.FadeColor, true, FADE_IN_TIME, 0f, this.ResetFadeColor);
		}
		
		m_curSceneUI = curUI;
		m_curSubSceneID = subSceneID;
		// The current type comes from the new scene's class name, so each UIScene class name must
		// be a SCENE_TYPE member.
		m_curSceneType = (SCENE_TYPE) Enum.Parse(typeof(SCENE_TYPE), curUI.GetType().ToString());
		
		UIButtonClick.s_locked = false;
	}
	
	private void ResetFadeColor()
	{
		// A caller can set a one-off fade color; it falls back to black after each scene fade-in.
		Instance.FadeColor = Color.black;
	}

	public void DestroyUI( UIBase ui )
	{
		if( ui == null ) {
			return;
		}
		
		// Only UIs held in the cache are destroyed. The entry is removed, so a later LoadUI of the
		// same class instantiates a fresh prefab.
		if( !m_uiDic.ContainsKey( ui.GetType() ) ) {
			// open ui, cannot destroy;
			return;
		}
		
		m_uiDic.Remove( ui.GetType() );
		Destroy(ui.gameObject);
	}
	
	/// <summary>
	/// The message overloads forward to the common UI. The SYSTEM_STRING versions first look up
	/// text with UIUtil.GetText, and MessageQue uses the common UI's queued variant.
	/// </summary>
	public void Message( string title, string message, MSG_BOX_TYPE type = MSG_BOX_TYPE.OK, fnMessageBoxReturn fn = null)
	{
		m_commonUI.Message( title, message, type, fn);
	}
	
	public void Message( SYSTEM_STRING title, SYSTEM_STRING message, MSG_BOX_TYPE type = MSG_BOX_TYPE.OK, fnMessageBoxReturn fn = null)
	{
		m_commonUI.Message( UIUtil.GetText(title), UIUtil.GetText(message), type, fn);
	}
	
	public void MessageQue( string title, string message, MSG_BOX_TYPE type = MSG_BOX_TYPE.OK, fnMessageBoxReturn fn = null)
	{
		m_commonUI.MessageQue( title, message, type, fn);
	}
	
	public void MessageQue( SYSTEM_STRING title, SYSTEM_STRING message, MSG_BOX_TYPE type = MSG_BOX_TYPE.OK, fnMessageBoxReturn fn = null)
	{
		m_commonUI.MessageQue( UIUtil.GetText(title), UIUtil.GetText(message), type, fn);
	}
	
	/// <summary>
	/// Message2 passes an extra sub message to the common UI.
	/// </summary>
	public void Message2( string title, string message, string subMessage, MSG_BOX_TYPE type = MSG_BOX_TYPE.OK, fnMessageBoxReturn fn = null)
	{
		m_commonUI.Message( title, message, subMessage, type, fn);
	}
	
	public void Message2( SYSTEM_STRING title, SYSTEM_STRING message, SYSTEM_STRING subMsg, MSG_BOX_TYPE type = MSG_BOX_TYPE.OK, fnMessageBoxReturn fn = null)
	{
		m_commonUI.Message( UIUtil.GetText(title), UIUtil.GetText(message), UIUtil.GetText(subMsg), type, fn);
	}
	
	public void OnPreparation()
	{
		m_commonUI.Message( UIUtil.GetText(SYSTEM_STRING.NOTICE), UIUtil.GetText(SYSTEM_STRING.REPAIRRING), MSG_BOX_TYPE.OK);
	}
	
	public bool OnBack()
	{
		// Back is refused while locked or when history is empty; a false result lets Update fall
		// through to its other Escape handling.
		if (m_isBackLock)
		{
			return false;
		}
		
		if (m_history.Count <= 0)
		{
			return false;
		}
		
		int oldScene = m_history.Pop();
		
		SCENE_TYPE sceneType = (SCENE_TYPE)(oldScene / SCENE_CATEGORY);
		int subSceneID = oldScene % SCENE_CATEGORY;
		// isRemember is false so that returning does not push the scene being left back onto
		// history.
		ChangeScene(sceneType, subSceneID, false);
		
		return true;
	}
	
	/// <summary>
	/// Set through the LOCK_ESCAPE notification, which OnLoadUnityScene posts with true.
	/// </summary>
	private bool m_isBackLock; // 배틀씬은 백키 잠금 on
	
	public void OnLockEscape(bool isLock)
	{
		m_isBackLock = isLock;
	}
	
	public void ClearScene()
	{
		if (m_curSceneUI != null)
		{
			DestroyUI(m_curSceneUI);
			m_curSceneUI = null;
		}
		
		m_curSceneType = SCENE_TYPE.UNKNOWN;
		m_curSubSceneID = -1;
	}
	
	// save current scene and subscene
	public void SaveCurScene()
	{
		// Encodes the current scene with SCENE_CATEGORY in the form described at m_history.
		m_history.Push((int)m_curSceneType * SCENE_CATEGORY + m_curSubSceneID);
	}
	
	public void PopHistory()
	{
		// Stack.Pop throws InvalidOperationException when the history is empty.
		m_history.Pop();
	}
	
	public void ClearHistory()
	{
		m_history.Clear();
	}
	
	private void Update ()
	{
		// Escape is handled in this order. It is ignored while buttons are locked or a tutorial is
		// running. It is then used for history back, ignored in the Unity in-game scene, and only
		// then asks for quit confirmation.
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			if (UIButtonClick.s_locked)
			{// no thing
				return;
			}
			
			if (TutorialMng.IsProgressing)
			{
				return;
			}
			
			if (OnBack())
			{
				// UIManager.cs OnBack() 함수에서 처리
				return;
			}
			
			if (CurScene == UNITY_SCENE.InGameScene)
			{
				return;
			}

			Message("終了","ゲームを終了しますか？", MSG_BOX_TYPE.OKCANCEL, _FnQuit);
		}
	}
	
	private void _FnQuit(MSG_BOX_RETURN ret)
	{
		// Only the OK answer quits the application.
		if( ret == MSG_BOX_RETURN.OK ) {
			Application.Quit();
		}
	}
	
	public void StartFade( Color newScreenOverlayColor, bool isFadeIn, float fadeDuration, float fadeDelay = 0.0f, Action OnFadeFinish = null)
	{
		m_commonUI.StartFade(newScreenOverlayColor, isFadeIn, fadeDuration, fadeDelay, OnFadeFinish);
	}

	#region UnityScene
	// unity 에서 사용되는 Scene 을 설정 할 경우 사용된다.
	
	public UNITY_SCENE CurScene
	{
		get { return m_curUnityScene; }
		set { m_curUnityScene = value; }
	}
	
	public UNITY_SCENE NextScene
	{
		get { return m_nextUnityScene; }
		set { m_nextUnityScene = value; }
	}
	
	private UNITY_SCENE m_curUnityScene;
	/// <summary>
	/// Unknown means no Unity scene load is pending; OnLoadUnityScene accepts a request only in
	/// that state.
	/// </summary>
	private UNITY_SCENE m_nextUnityScene = UNITY_SCENE.Unknown;
	
	private GameObject m_uiCameraGO;
	private Camera m_camGUI2D;
	private Camera m_camGUI2DEvnet;
	
	private void OnLoadUnityScene(object obj)
	{
		// Unknown names are ignored silently, unlike in OnChangeScene.
		if( !Enum.IsDefined(typeof(UNITY_SCENE), obj.ToString()) )
		{	// no scene. repairing.. //
			return;
		}
		
		if (m_nextUnityScene != UNITY_SCENE.Unknown)
		{
			return;
		}
		
		UNITY_SCENE next = (UNITY_SCENE)Enum.Parse(typeof (UNITY_SCENE), obj.ToString());
		
		// Escape is locked, the target is kept in NextScene, and the loading UI opens without a
		// history entry.
		UINotificationCenter.Instance.PostNotification(NOTIFICATION.LOCK_ESCAPE, true);
		
		m_nextUnityScene = next;
		ChangeScene(SCENE_TYPE.UILoading, 0, false);
	}
	
	#endregion
	
	private void OnCheckMission()
	{
		StartCoroutine(CT_CheckMission());
	}
	
	private IEnumerator CT_CheckMission()
	{
		yield return new WaitForSeconds(UIManager.FADE_IN_TIME);
		
		MissionManager.CheckMission();
	}
	
	private void OnOpenURL(object obj)
	{
		Application.OpenURL(obj.ToString());
	}
	
	private void OnGoScene(object obj)
	{
		// The payload uses the same packed form as history, e.g. 2001 gives scene 2 with sub scene
		// 1. Here the scene being left is remembered.
		int oldScene = int.Parse(obj.ToString());
		SCENE_TYPE sceneType = (SCENE_TYPE)(oldScene / SCENE_CATEGORY);
		int subSceneID = oldScene % SCENE_CATEGORY;
		ChangeScene(sceneType, subSceneID, true);
	}
	
	private void OnOpenFullBanner(object obj)
	{
		UIBannerScene.BANNER banner = (UIBannerScene.BANNER)Enum.Parse(typeof (UIBannerScene.BANNER), obj.ToString());
		// The banner choice is stored in a static field on UIBannerScene before the scene change.
		UIBannerScene.s_banner = banner;
		
		ChangeScene(SCENE_TYPE.UIBannerScene, 0, true);		
	}
	
	public void LoadBGTextures()
	{
	}
	
	public void ClearUIBG()
	{
		m_commonUI.backGround.ClearBG();
	}
	
	private void OnCardManage(object obj)
	{
		// Stores the card type statically, then changes scene through the SCENE_CHANGE
		// notification, which reaches OnChangeScene with the enum value as payload.
		UICMSelect.s_cardType = (CARD_TYPE)Enum.Parse(typeof(CARD_TYPE), obj.ToString());
		
		UINotificationCenter.Instance.PostNotification(NOTIFICATION.SCENE_CHANGE, SCENE_TYPE.UICardManage);
	}
	
	public void ShowTitle( bool show, string title, bool showBackBtn )
	{
		m_commonUI.ShowTitle(show, title, showBackBtn);
	}
}
