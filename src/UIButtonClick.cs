/*
 * Turns an NGUI click or press on this GameObject into a notification posted on
 * UINotificationCenter, using the configured event and optional string parameter. While the
 * configured first-in entry is not cleared, a click first shows an OK/Cancel tutorial prompt, and
 * the notice is posted from that prompt's callback instead. The static lock stops click and press
 * handling on every instance at once.
 */
using UnityEngine;

#region 구현부

[AddComponentMenu("NGUI Support/UI Button Click")]
public class UIButtonClick : MonoBehaviour
{
    #region 변수
    public NOTIFICATION m_EventName;
    public string m_EventParam;

    public bool m_hasFirstIn;

    public bool m_sendPressEvent;
    public int m_firstInID = -1;
    #endregion
    public static bool s_locked = false;
    void OnClick()
    {
        if (s_locked)
            return;

        // Click mode and press mode exclude each other: with m_sendPressEvent set, only OnPress
        // posts, and it sends the pressed state instead of m_EventParam.
        if (m_sendPressEvent)
            return;

        if(m_hasFirstIn && !SelectorData.MyData.IsClearFirstIn(m_firstInID))
        {
            TutorialFirstIn_Data_Param fp = SelectorDB.Instance.GetParam<TutorialFirstIn_Data_Param>(m_firstInID);

            UIManager.Instance.Message(UIUtil.GetText(SYSTEM_STRING.TUTORIAL),
                fp.startquestion,
                MSG_BOX_TYPE.OKCANCEL,
                FnFirstIn);
        }
        else
        {
            SendNotice();
        }
    }

    private void FnFirstIn(MSG_BOX_RETURN ret)
    {
        if (ret == MSG_BOX_RETURN.YES)
        {
            TutorialFirstIn_Data_Param fp = SelectorDB.Instance.GetParam<TutorialFirstIn_Data_Param>(m_firstInID);
            TutorialMng.StartTutorial(TUTORIAL_TYPE.FIRST_IN, fp.dialog_sheet);
        }

        // The entry is marked cleared whatever the answer, so the prompt is not shown again for
        // this id, and the notice still follows.
        SelectorData.MyData.ClearFirstIn(m_firstInID);

        SendNotice();
    }

    private void SendNotice()
    {
        if (m_EventName != NOTIFICATION.UNKNOWN)
        {
            if (string.IsNullOrEmpty(m_EventParam))
            {
                UINotificationCenter.Instance.PostNotification(m_EventName);
            }
            else
            {
                UINotificationCenter.Instance.PostNotification(m_EventName, m_EventParam);
            }
        }
    }

    void OnPress(bool isPress)
    {
        if (s_locked)
            return;

        if (!m_sendPressEvent)
            return;

        if (m_EventName != NOTIFICATION.UNKNOWN)
        {
            UINotificationCenter.Instance.PostNotification(m_EventName, isPress);
        }
    }
}
#endregion
