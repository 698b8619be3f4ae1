/*
 * Fills one story list entry: Set writes the label, the cleared marker and the toggle state, and
 * routes the given notification and its parameter, as text, into the UIButtonClick that Awake
 * caches from the same GameObject.
 */
using UnityEngine;

public class UIItemStoryBtn : MonoBehaviour
{
    #region 변수
    public UILabel labelName;
    public UISprite sprBG;
    public UIToggle toggle;

    public GameObject goCleared;
    #endregion
    private UIButtonClick m_btnNotice;

    public bool isSelected
    {
        get { return toggle.value; }
        set { toggle.value = value; }
    }

    void Awake()
    {
        m_btnNotice = gameObject.GetComponent<UIButtonClick>();
    }

    public void Set(string label, NOTIFICATION noticeEvent, object noticeParam, bool useToggle = false,bool isCleared = false)
    {
        labelName.text = label;
        m_btnNotice.m_EventName = noticeEvent;
        // noticeParam must be non-null, because ToString is called on it directly.
        m_btnNotice.m_EventParam = noticeParam.ToString();
        toggle.enabled = useToggle;

        NGUITools.SetActive(goCleared, isCleared);
    }
}
