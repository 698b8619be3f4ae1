using UnityEngine;

/// <summary>
/// 룰리구 선택 UI입니다.
/// </summary>
public class UILrigSelect : UIScene {
    public UIDetailRuligu rligInfo; ///< 룰리구 정보
    public SDPreview sdPreview; ///< sd 모습
    public Ruligu3DViewer slectList; ///< 룰리구 리스트 출력 object

    int m_currentSelected = -1; ///< 선택된 룰리구 리스트 인덱스
    int m_selectedTblIdx = -1; ///< 선탠된 룰리구 테이블 인덱스

    /// <summary>
    /// UI 업데이트를 진행합니다.
    /// </summary>
    override public void UpdateUI() {
        slectList.Init();
        var firtPopup = UIManager.Instance.GetPopupUI<UIPopUpFirstInScript>();
        firtPopup.StartFirstIn("Lrig_Select");
    }

    /// <summary>
    /// UI를 비활성화 합니다.
    /// </summary>
    override public void DisableUI() {
    }

    /// <summary>
    /// 선택하기 버튼을 클릭할 때 호추됩니다.
    /// </summary>
    void _OnSelectRulig() {
        // Nothing happens until the viewer has reported a selection.
        if (m_currentSelected == -1) {
            return;
        }

        UIManager.Instance.Message(UIUtil.GetText(SYSTEM_STRING.CONFIRM), UIUtil.GetText(SYSTEM_STRING.LRIG_SELECT_CONFIRM, UIUtil.GetColorStringJp(m_selectedTblIdx)), MSG_BOX_TYPE.OKCANCEL, _FnSelectRulig);
    }

    /// <summary>
    /// 선택하기 메세지 박스 파업 핸들러. 
    /// </summary>
    /// <param name="ret"></param>
    void _FnSelectRulig(MSG_BOX_RETURN ret) {
        if (ret != MSG_BOX_RETURN.OK) {
            return;
        }

        // Both the list index and the table index are saved, and the tutorial step is saved before
        // it starts.
        SelectorData.MyData.firstData.lrigAtt = m_currentSelected;
        SelectorData.MyData.firstData.lrigIdx = m_selectedTblIdx;

        SelectorData.MyData.firstData.proTutorialType = TUTORIAL_TYPE.CONVERSATION_SCENE;
        SelectorData.MyData.firstData.proTutorial = "Tutorial_D";
        SelectorData.MyData.SaveFirstData();

        TutorialMng.StartTutorial(TUTORIAL_TYPE.CONVERSATION_SCENE, "Tutorial_D");
    }

    /// <summary>
    /// 룰리구 선택 이벤트를 처리합니다.
    /// </summary>
    /// <param name="tblIdx">룰리구 테이블 인덱스</param>
    /// <param name="idx">룰리그 리스트 인덱스</param>
    void _OnUpdateSelectedLrig(int tblIdx, int idx) {
        // The viewer posts this on init and after each rotation settles, so the values follow the
        // front item.
        m_currentSelected = idx;
        m_selectedTblIdx = tblIdx;
        rligInfo.Open(tblIdx);
        sdPreview.Set(tblIdx);
    }
}
