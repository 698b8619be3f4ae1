using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 스토리 / 튜토리얼 대화 UI.
/// Plays the Dialogue_Data sheets queued in s_targetStory, one row at a time. When a sheet ends:
/// - s_isRemembrance (re-watch, tutorial conversation): the next queued sheet plays at once;
/// - a story stage ("chapter_part_a" then "_b"): the stage battle starts, and the rest of the queue
///   plays when the battle comes back here (UIUtil.GoLobbyScene re-queues it on a loss);
/// - nothing left: back to the scene that opened the story.
/// Tutorial steps are rows of the sheet (TUTORIAL, SCENE_CHANGE).
/// </summary>
public class UIStory : UIScene
{
	/// <summary>
	/// Dialogue_Data command column (any case).
	/// </summary>
	public enum STORY_EVENT_TYPE
	{
		CHARA_IN,			// parameter: CHAR_POS, parameter2: sprite name (chara_0012); waits for the effect
		CHARA_FACE,			// parameter: CHAR_POS, parameter2: sprite name of the same character
		CHARA_OUT,			// parameter: CHAR_POS; waits for the effect
		CHARA_HIGHLIGHT,	// parameter: CHAR_POS; the others are dimmed; waits for the effect
		TEXT,				// parameter: speaker name, parameter2: line; waits for a tap
		NARRATION,			// parameter: NARRATION_TYPE name, parameter2: text; waits for a tap
		BACKGROUND,			// parameter: UICommonBG index (CHANGE_BACKGROUND)
		BGM,				// parameter: audio id
		WAIT,				// parameter: seconds
		TUTORIAL,			// parameter: TUTORIAL_TYPE, parameter2: tutorial name (TutorialMng.StartTutorial)
		SCENE_CHANGE,		// parameter: SCENE_TYPE; the story ends there
	}

	/// <summary>
	/// Index of chrCtrls.
	/// </summary>
	public enum CHAR_POS
	{
		LEFT,
		RIGHT,
		CENTER
	}

	/// <summary>
	/// true: the queued sheets play back to back with no battle.
	/// </summary>
	public static bool s_isRemembrance = false;

	/// <summary>
	/// Sheet names still to play, e.g. "3_2_a", "3_2_b". The playing one is already dequeued.
	/// </summary>
	public static Queue<string> s_targetStory = new Queue<string>();

	public ChrImageCtrl[] chrCtrls;

	public GameObject goScript;			///< 대사 창
	public UILabel labelName;
	public UILabel labelScript;
	public TypewriterEffect twScript;
	public GameObject helper;			///< next mark, shown once a line is out

	public UINarration narration;

	private string m_sheetName = string.Empty;
	private Dialogue_Data_Sheet m_curSheet = null;
	private int m_dialogIdx = 0;
	private bool m_next = false;
	private bool m_waitTap = false;
	private bool m_isTypeWriting = false;
	private bool m_isNarration = false;

	protected override void Awake()
	{
		base.Awake();
		twScript.onFinished.Add(new EventDelegate(this, "_OnTextOutEnd"));
	}

	public override void UpdateUI()
	{
		base.UpdateUI();

		// Going back mid-story would leave a stage's queue half played; unlocked when the story hands on.
		UINotificationCenter.Instance.PostNotification(NOTIFICATION.LOCK_ESCAPE, true);

		_StartSheet();
	}

	public override void DisableUI()
	{
		CancelInvoke();
		m_curSheet = null;
		m_next = false;
		m_waitTap = false;

		foreach (ChrImageCtrl ctrl in chrCtrls)
		{
			ctrl.SetTexture(null);
		}
	}

	/// <summary>
	/// One row a frame at most; rows that wait set m_next again from their callback or the tap.
	/// </summary>
	void Update()
	{
		if (m_next)
		{
			m_next = false;
			_Process();
		}
	}

	void _StartSheet()
	{
		_Clear();

		m_sheetName = s_targetStory.Count > 0 ? s_targetStory.Dequeue() : string.Empty;
		m_curSheet = SelectorDB.Instance.GetSheet<Dialogue_Data_Sheet>(m_sheetName);
		// A missing sheet plays as an empty one, so the flow still goes on.
		if (m_curSheet == null)
		{
			Debug.LogError("No story sheet : " + m_sheetName);
		}

		m_dialogIdx = 0;
		m_next = true;
	}

	void _Clear()
	{
		narration.Clear();

		NGUITools.SetActive(goScript, false);
		labelName.text = string.Empty;
		labelScript.text = string.Empty;

		m_waitTap = false;
		m_isTypeWriting = false;
		NGUITools.SetActive(helper, false);

		foreach (ChrImageCtrl ctrl in chrCtrls)
		{
			ctrl.SetTexture(null);
		}
	}

	void _OnNext()
	{
		m_dialogIdx++;
		m_next = true;
	}

	void _Process()
	{
		if (m_curSheet == null || m_dialogIdx >= m_curSheet.list.Count)
		{
			_OnSheetEnd();
			return;
		}

		Dialogue_Data_Param param = m_curSheet.list[m_dialogIdx];
		string command = param.command.ToUpper();
		if (!System.Enum.IsDefined(typeof(STORY_EVENT_TYPE), command))
		{
			Debug.LogError(string.Format("Unknown story command {0} ({1} row {2})", param.command, m_sheetName, m_dialogIdx));
			_OnNext();
			return;
		}

		switch ((STORY_EVENT_TYPE)System.Enum.Parse(typeof(STORY_EVENT_TYPE), command))
		{
		case STORY_EVENT_TYPE.CHARA_IN:
			ChrImageCtrl chr = _GetChr(param.parameter);
			chr.SetTexture(param.parameter2);
			chr.PlayEffect(CHAR_FX_TYPE.FADE_IN, true, _OnNext);
			break;

		case STORY_EVENT_TYPE.CHARA_FACE:
			// Same character: only the face changes (ChrImageCtrl reloads on another character).
			_GetChr(param.parameter).SetTexture(param.parameter2);
			_OnNext();
			break;

		case STORY_EVENT_TYPE.CHARA_OUT:
			_GetChr(param.parameter).PlayEffect(CHAR_FX_TYPE.FADE_OUT, true, _OnNext);
			break;

		case STORY_EVENT_TYPE.CHARA_HIGHLIGHT:
			ChrImageCtrl target = _GetChr(param.parameter);
			foreach (ChrImageCtrl ctrl in chrCtrls)
			{
				if (ctrl != target)
				{
					ctrl.PlayEffect(CHAR_FX_TYPE.HIGHLIGHT, false);
				}
			}
			target.PlayEffect(CHAR_FX_TYPE.HIGHLIGHT, true, _OnNext);
			break;

		case STORY_EVENT_TYPE.TEXT:
			_OutPutString(param.parameter, param.parameter2);
			break;

		case STORY_EVENT_TYPE.NARRATION:
			_OutPutNarration(param.parameter, param.parameter2);
			break;

		case STORY_EVENT_TYPE.BACKGROUND:
			UINotificationCenter.Instance.PostNotification(NOTIFICATION.CHANGE_BACKGROUND, int.Parse(param.parameter));
			_OnNext();
			break;

		case STORY_EVENT_TYPE.BGM:
			AudioController.PlayMusic(param.parameter);
			_OnNext();
			break;

		case STORY_EVENT_TYPE.WAIT:
			Invoke("_OnNext", float.Parse(param.parameter));
			break;

		case STORY_EVENT_TYPE.TUTORIAL:
			_StartTutorial(param.parameter, param.parameter2);
			break;

		case STORY_EVENT_TYPE.SCENE_CHANGE:
			// No _OnNext: the story ends here and the scene takes over.
			UINotificationCenter.Instance.PostNotification(NOTIFICATION.LOCK_ESCAPE, false);
			UIManager.Instance.ChangeScene((SCENE_TYPE)System.Enum.Parse(typeof(SCENE_TYPE), param.parameter), 0, false);
			break;
		}
	}

	ChrImageCtrl _GetChr(string pos)
	{
		return chrCtrls[(int)System.Enum.Parse(typeof(CHAR_POS), pos.ToUpper())];
	}

	/// <summary>
	/// The next tutorial step, saved as the first data's step as its other starters do.
	/// </summary>
	void _StartTutorial(string type, string name)
	{
		TUTORIAL_TYPE eType = (TUTORIAL_TYPE)System.Enum.Parse(typeof(TUTORIAL_TYPE), type.ToUpper());

		switch (eType)
		{
		case TUTORIAL_TYPE.CONVERSATION_SCENE:
			SelectorData.MyData.firstData.proTutorialType = eType;
			SelectorData.MyData.firstData.proTutorial = name;
			SelectorData.MyData.SaveFirstData();

			// StartTutorial queues the sheet; its ChangeScene to this same scene does nothing, so the
			// sheet is played here: this one ends and the queue goes on.
			TutorialMng.StartTutorial(eType, name);
			m_curSheet = null;
			m_next = true;
			break;

		case TUTORIAL_TYPE.GAME_PLAY:
			// Loads the tutorial battle (and saves the step); the story ends here.
			TutorialMng.StartTutorial(eType, name);
			break;

		case TUTORIAL_TYPE.FIRST_IN:
			// The first-in script plays over the story, which goes on under it.
			TutorialMng.StartTutorial(eType, name);
			UIManager.Instance.GetPopupUI<UIPopUpFirstInScript>().StartFirstIn(name);
			_OnNext();
			break;
		}
	}

	void _OnSheetEnd()
	{
		m_curSheet = null;

		if (s_targetStory.Count <= 0)
		{
			_Finish();
			return;
		}

		if (s_isRemembrance)
		{
			_StartSheet();
			return;
		}

		// A story stage: its battle comes between the two halves.
		NetManager.Instance.Send(eReq.StartDunjeon, _FnDungeonStart, SelectorData.InGameData._StageIdx);
	}

	void _FnDungeonStart(int result)
	{
		if (result != 0)
		{
			// The half just played goes back in front, so the next try starts with it again.
			string[] rest = s_targetStory.ToArray();
			s_targetStory.Clear();
			s_targetStory.Enqueue(m_sheetName);
			foreach (string sheet in rest)
			{
				s_targetStory.Enqueue(sheet);
			}

			_Finish();
			return;
		}

		// LobbyManager posts BACK after the battle, which comes back to this scene for the rest of the
		// queue; on a loss UIUtil.GoLobbyScene pops this entry again.
		SelectorData.MyData.ComeBackScene = SCENE_TYPE.UIStory;
		UIManager.Instance.SaveCurScene();

		UINotificationCenter.Instance.PostNotification(NOTIFICATION.UPDATE_PROPERTY);
		UINotificationCenter.Instance.PostNotification(NOTIFICATION.GO_BATTLE_SCENE);
	}

	void _Finish()
	{
		UINotificationCenter.Instance.PostNotification(NOTIFICATION.LOCK_ESCAPE, false);
		UINotificationCenter.Instance.PostNotification(NOTIFICATION.BACK);
	}

	void _OutPutString(string name, string script)
	{
		// Clearing the narration may run its finish callback, so the state is set after it.
		narration.Clear();

		NGUITools.SetActive(goScript, true);
		labelName.text = name;
		labelScript.text = script;

		m_isNarration = false;
		m_waitTap = true;
		twScript.ResetToBeginning();
		// An empty line is out at once.
		m_isTypeWriting = twScript.isActive;
		NGUITools.SetActive(helper, !m_isTypeWriting);
	}

	void _OutPutNarration(string type, string script)
	{
		NGUITools.SetActive(goScript, false);
		NGUITools.SetActive(helper, false);

		// Restarting a writer may run the finish callback, so the state is set after it.
		narration.StartWriter(type, script, new EventDelegate(this, "_OnTextOutEnd"));
		m_isNarration = true;
		m_waitTap = true;
		m_isTypeWriting = true;
	}

	/// <summary>
	/// Runs when a writer finishes, whether it ran out or was forced by a tap.
	/// </summary>
	void _OnTextOutEnd()
	{
		m_isTypeWriting = false;
		NGUITools.SetActive(helper, m_waitTap);
	}

	/// <summary>
	/// [UI Event] the tap area. A tap while a line is typing shows all of it; the next tap goes on.
	/// </summary>
	void _OnTab()
	{
		if (!m_waitTap)
			return;

		if (m_isTypeWriting)
		{
			if (m_isNarration)
			{
				narration.Finish();
			}
			else
			{
				twScript.Finish();
			}
			_OnTextOutEnd();
			return;
		}

		m_waitTap = false;
		NGUITools.SetActive(helper, false);
		_OnNext();
	}
}
