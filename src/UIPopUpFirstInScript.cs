/*
 * Plays a scripted dialogue sequence read row by row from a named data sheet, driving character
 * images, a typewriter text box, a pointer arrow and a screen blinder. StartFirstIn loads the
 * sheet and sets m_next, and Update turns each set m_next into one Process call. Process runs the
 * row's command, then, by its wait event, advances at once, waits for a tap on scriptEvent, or
 * waits for an effect callback or a matching _OnEvent. Every advance goes through _OnNext, which
 * moves to the next row and sets m_next again. The static started flag and the drag lock stay set
 * until an END or CLOSE row clears them.
 */
using UnityEngine;

public class UIPopUpFirstInScript : UIPopUp {

    public enum SCRIPT_PIVOT {
        TOP,
        BOTTOM
    }

	public enum FI_EVENT_TYPE {
		CHARA_IN,
		CHARA_OUT,
        CHARA_HIGHLIGHT,
        TEXT_BOTTOM,
        TEXT_TOP,
        TEXT_HIDE,
        ARROW_SHOW,
        ARROW_HIDE,
        BLINDER,
        SCENE_CHANGE,
        WAIT,
        REMOVE_CARD,
		CLOSE,
		END
	}

    public enum WAIT_EVENT
    {
        NONE,           //대기없음. 즉시 다음 대사 처리
        IMMEDIATELY,    //대사 끝난 직후 즉시 처리
        TYPE_END,		//텍스트 직접출력 끝나면 처리(스킵 가능)
		CALL_BACK,	    //완료시 외부호출
        SELECT_CHAPTER,
        SELECT_EPISODE,
        SELECT_DIFF,
        SELECT_DECK,
        SELECT_CARD,
        SELECT_STRENGTHEN,
        SELECT_EVOLUTION,
        SELECT_REBIRTH,
        SELECT_SKILL,
        CLOSE_DETAIL,
        EVOLUTION,
        REBIRTH,
        STRENGTHEN,
        SCENE_CLOSE,
        SELECT_TAB,
        MSG_OK,
        FILL_ENA,
        DECK_CHANGE,
        GACHA,
        SCENE_CHANGE,
    }

    public enum CHAR_POS {
		LEFT,
		RIGHT
	}

    public enum BLINDER_TYPE {
        RECT,
        ALL,
        HIDE
    }

    /// <summary>
    /// Variables
    /// </summary>
    #region VARIABLES

    public ChrImageCtrl[] chrCtrls;

    public Transform scriptPivot;
    public Transform[] pivots;

    public UILabel labelName;
    public UILabel labelScript;
    public TypewriterEffect twScriipt;
    public UIRectBlinder blinder;

    public Collider scriptEvent;

    public GameObject helper;
    public Transform transArrow;

    private FirstInDialogue_Data_Sheet m_curSheet = null;
    private int m_dialogIdx = -1;
    private bool m_next = false;
    /// <summary>
    /// Static, so it is shared by every instance and IsProcessing reports the same value from all
    /// of them.
    /// </summary>
    private static bool m_isStarted = false;

    private bool m_IsTypeWriting = false;
    private WAIT_EVENT m_curWaitEvent;

    #endregion // VARIABLES

    /// <summary>
    /// Properties
    /// </summary>
    #region PROPERTIES

    public bool IsProcessing {
        get { return m_isStarted; }
    }

    #endregion // PROPERTIES

    /// <summary>
    /// Functions
    /// </summary>
    #region FUNCTIONS

    protected override void Awake()
    {
        base.Awake();
        // NGUI binds this delegate by method name, so renaming _OnTextOutEnd would break the
        // typing-finished hookup.
        twScriipt.onFinished.Add(new EventDelegate(this, "_OnTextOutEnd"));
    }

    public override void UpdateUI() {
        base.UpdateUI();
    }

    public void StartFirstIn(string sheetName, int startIdx = 0) {
        m_curSheet = SelectorDB.Instance.GetSheet<FirstInDialogue_Data_Sheet>(sheetName);
        m_dialogIdx = startIdx;
        m_isStarted = true;
        // Drag scrolling stays blocked for the whole sequence; only END and CLOSE rows release it.
        UIDragScrollView.s_dragLock = true;
        _Init();
        OpenUI();
    }

    private void _Init() {
        twScriipt.Finish();
        labelName.text = string.Empty;
        labelScript.text = string.Empty;
        // Setting m_next makes the next Update process the row at startIdx.
        m_next = true;
        m_IsTypeWriting = false;

        foreach(ChrImageCtrl ctrl in chrCtrls) {
            ctrl.SetTexture(null);
        }
    }

    private void Update() {
        // At most one row is processed per frame here; IMMEDIATELY rows chain further rows by
        // calling Update directly.
        if(m_next) {
            m_next = false;
            Process();
        }
    }

    /// <summary>
    /// Every advance path ends here: the index moves one row and Process runs on the next Update,
    /// or at once when Process calls Update itself.
    /// </summary>
    private void _OnNext() {
        m_next = true;
        m_dialogIdx++;
    }

    private void Process() {
        // The tap collider is off by default and only TYPE_END rows enable it again, so taps
        // during other rows do nothing.
        scriptEvent.enabled = false;

        if(m_curSheet == null) return;
        // Running past the last row just stops processing; the popup stays open unless a row
        // closes it.
        if(m_dialogIdx >= m_curSheet.list.Count) return;

        FirstInDialogue_Data_Param param = m_curSheet.list[m_dialogIdx];
        // Command and nextevent are upper-cased before parsing, so sheet values are
        // case-insensitive, but an unknown name makes Enum.Parse throw.
        FI_EVENT_TYPE cmd = (FI_EVENT_TYPE)System.Enum.Parse(typeof(FI_EVENT_TYPE), param.command.ToUpper());
        m_curWaitEvent = (WAIT_EVENT)System.Enum.Parse(typeof(WAIT_EVENT), param.nextevent.ToUpper());

        switch (cmd)
        {
            case FI_EVENT_TYPE.CHARA_IN:
                // The position is parsed without upper-casing, so it must match LEFT or RIGHT
                // exactly; for example "RIGHT" gives index 1 and targets chrCtrls[1]. Character
                // rows hand _OnNext to PlayEffect, so that call decides when the next row runs.
                CHAR_POS inPosIdx = (CHAR_POS)System.Enum.Parse(typeof(CHAR_POS), param.parameter);
                chrCtrls[(int)inPosIdx].SetTexture(param.parameter2);
                chrCtrls[(int)inPosIdx].PlayEffect(CHAR_FX_TYPE.FADE_IN, true, _OnNext);
                break;
            case FI_EVENT_TYPE.CHARA_HIGHLIGHT:
                CHAR_POS posIdx = (CHAR_POS)System.Enum.Parse(typeof(CHAR_POS), param.parameter);
                chrCtrls[(int)posIdx].PlayEffect(CHAR_FX_TYPE.HIGHLIGHT, true, _OnNext);
                chrCtrls[(int)posIdx].GetComponent<UIPanel>().depth = 39;
                break;
            case FI_EVENT_TYPE.CHARA_OUT:
                CHAR_POS outPosIdx = (CHAR_POS)System.Enum.Parse(typeof(CHAR_POS), param.parameter);
                chrCtrls[(int)outPosIdx].PlayEffect(CHAR_FX_TYPE.FADE_OUT, true, _OnNext);
                break;
            case FI_EVENT_TYPE.TEXT_BOTTOM:
                NGUITools.SetActive(scriptPivot.gameObject, true);
                scriptPivot.localPosition = pivots[(int)SCRIPT_PIVOT.BOTTOM].localPosition;
                _OutPutString(param.parameter, param.parameter2);
                break;
            case FI_EVENT_TYPE.TEXT_TOP:
                NGUITools.SetActive(scriptPivot.gameObject, true);
                scriptPivot.localPosition = pivots[(int)SCRIPT_PIVOT.TOP].localPosition;
                _OutPutString(param.parameter, param.parameter2);
                break;
            case FI_EVENT_TYPE.TEXT_HIDE:
                NGUITools.SetActive(scriptPivot.gameObject, false);
                break;
            case FI_EVENT_TYPE.ARROW_SHOW:
                // parameter is the arrow's z rotation in degrees; parameter2 is its local position
                // in the format UIUtil.StringToVector reads.
                transArrow.localRotation = Quaternion.Euler(0f, 0f, float.Parse(param.parameter));
                transArrow.localPosition = UIUtil.StringToVector(param.parameter2);
                NGUITools.SetActive(transArrow.gameObject, true);
                break;
            case FI_EVENT_TYPE.ARROW_HIDE:
                NGUITools.SetActive(transArrow.gameObject, false);
                break;
            case FI_EVENT_TYPE.BLINDER:
                SetBlinder(param.parameter, param.parameter2);
                break;
            case FI_EVENT_TYPE.END:
                // END differs from CLOSE only by also calling TutorialMng.End.
                TutorialMng.End();
                m_isStarted = false;
                UIDragScrollView.s_dragLock = false;
				CloseUI();
                break;
            case FI_EVENT_TYPE.SCENE_CHANGE:
                UINotificationCenter.Instance.PostNotification(NOTIFICATION.GO_SCENE, param.parameter2);
                break;
            case FI_EVENT_TYPE.REMOVE_CARD:
                UIUtil.RemoveFirstInCard(param.parameter2);
                break;
			case FI_EVENT_TYPE.CLOSE:
				m_isStarted = false;
				UIDragScrollView.s_dragLock = false;
				CloseUI();
				break;
			default:
                break;
        }

        // Wait events not handled here leave the sequence paused until an effect callback or an
        // _OnEvent call with the same value advances it.
        switch (m_curWaitEvent) {
            case WAIT_EVENT.TYPE_END:
                scriptEvent.enabled = true;
                break;
            case WAIT_EVENT.NONE:
                _OnNext();
                break;
            case WAIT_EVENT.IMMEDIATELY:
                _OnNext();
                // Calling Update directly processes the next row in this same frame instead of the
                // next one.
                Update();
                break;
        }
    }

    /// <summary>
    /// On a TYPE_END row, a tap while text is still typing completes it; a tap after typing ends
    /// hides the helper and advances.
    /// </summary>
    private void _OnTab() {
        if(m_curWaitEvent == WAIT_EVENT.TYPE_END) {
            if(m_IsTypeWriting) {
                twScriipt.Finish();
            } else {
                NGUITools.SetActive(helper, false);
                _OnNext();
                scriptEvent.enabled = false;
            }
        }
    }

    private void _OnEvent(WAIT_EVENT et) {
        if(m_curWaitEvent == et) {
            _OnNext();
        }
    }

    private void _OnTextOutEnd() {
        m_IsTypeWriting = false;
        // The helper stays visible from the end of typing until _OnTab advances and hides it.
        NGUITools.SetActive(helper, true);
    }

    private void _OutPutString(string _name, string _script) {
        labelName.text = _name;
        labelScript.text = _script;

        twScriipt.ResetToBeginning();
        // Stays true until the onFinished handler _OnTextOutEnd clears it, which switches _OnTab
        // from finishing text to advancing.
        m_IsTypeWriting = true;
    }

    /// <summary>
    /// Runs from the base close coroutine after the fade delay, clearing every character image.
    /// </summary>
    public override void DisableUI() {
        foreach(ChrImageCtrl ctrl in chrCtrls) {
            ctrl.SetTexture(null);
        }
    }

    private void SetBlinder(params string[] args) {
        BLINDER_TYPE type = (BLINDER_TYPE)System.Enum.Parse(typeof(BLINDER_TYPE), args[0]);
        switch (type) {
            case BLINDER_TYPE.RECT:
                // RECT expects four comma-separated integers, e.g. "10,20,300,400" gives Show(10,
                // 20, 300, 400); fewer values or non-numbers throw.
                string[] s = args[1].Split(',');
                blinder.Show(int.Parse(s[0]), int.Parse(s[1]), int.Parse(s[2]), int.Parse(s[3]));
                break;
            case BLINDER_TYPE.ALL:
                blinder.Show();
                break;
            case BLINDER_TYPE.HIDE:
                blinder.Hide();
                break;
        }
    }

    #endregion // FUNCTIONS
}
