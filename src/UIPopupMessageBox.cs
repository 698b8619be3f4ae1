/*
 * A pop-up message box with OK, OK/Cancel or notice-style buttons that reports the pressed button
 * through a callback. Message opens the box at once; MessageQue queues requests while the box is
 * showing, and CR_CloseUI pops the next one after the close animation, so queued messages appear
 * one after another without the object deactivating. The OK and Cancel handlers invoke the stored
 * callback and then start closing.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIPopupMessageBox : UIPopUp
{
    /// <summary>
    /// Fallback button texts when the localized string is empty: index 0 for single OK, index 1 for
    /// OK/Cancel.
    /// </summary>
    public string[] defStrings;

    public UILabel labelTitle;
    public UILabel labelMessage;
    public UILabel labelSubMessage;
    public UILabel labelOk;
    public Transform transBtnOK;
    public Transform transBtnCancel;
    public Transform transBtnClose;

    public Vector3 posBtnCenter;
    Vector3 m_btnOKPos;
    Vector3 m_btnCancelPos;
    fnMessageBoxReturn m_fnMsgReturn = null;
    
    Queue<MSGBoxData> m_msgQueue = new Queue<MSGBoxData>();

    protected override void Awake()
    {
        base.Awake();
        // The prefab positions are captured before the single-OK layout moves the OK button to the
        // centre, so the two-button layout can put them back.
        m_btnOKPos = transBtnOK.localPosition;
        m_btnCancelPos = transBtnCancel.localPosition;
    }

    public override void UpdateUI()
    {
        base.UpdateUI();
    }

    public void Message(string title, string message, string subMessage, MSG_BOX_TYPE type, fnMessageBoxReturn fn)
    {
        // subMessage 
        if (labelSubMessage != null)
        {
            labelSubMessage.text = subMessage; 
        }
       
        Message(title, message, type, fn);
    }

    public void Message(string title, string message, MSG_BOX_TYPE type, fnMessageBoxReturn fn)
    {
        // 진행중이던 ani 작업 을 중지 시킴.
        StopAllCoroutines();
        // 창 키기 및 재설정.
        OpenUI();
        // Only one callback is held; a new message replaces the callback of one still open.
        m_fnMsgReturn = fn;
        labelTitle.text = title;
        labelMessage.text = message;
        string okbtnstring = string.Empty;
        switch (type)
        {
            case MSG_BOX_TYPE.OK:
                transBtnOK.gameObject.SetActive(true);
                transBtnCancel.gameObject.SetActive(false);
                transBtnClose.gameObject.SetActive(false);
                transBtnOK.localPosition = posBtnCenter;
                okbtnstring = UIUtil.GetText(SYSTEM_STRING.CONFIRM);
                if (string.IsNullOrEmpty(okbtnstring))
                {
                    okbtnstring = defStrings[0];
                }
                break;
            case MSG_BOX_TYPE.OKCANCEL:
                transBtnOK.gameObject.SetActive(true);
                transBtnCancel.gameObject.SetActive(true);
                transBtnClose.gameObject.SetActive(false);
                transBtnOK.localPosition = m_btnOKPos;
                transBtnCancel.localPosition = m_btnCancelPos;
                okbtnstring = UIUtil.GetText(SYSTEM_STRING.MSG_OK);
                if (string.IsNullOrEmpty(okbtnstring))
                {
                    okbtnstring = defStrings[1];
                }
                break;
            // Notice boxes show just the close button and leave the OK text empty.
            case MSG_BOX_TYPE.NOTICE:
                transBtnOK.gameObject.SetActive(false);
                transBtnCancel.gameObject.SetActive(false);
                transBtnClose.gameObject.SetActive(true);
                break;
        }
        labelOk.text = okbtnstring;
    }


    public void MessageQue(string title, string message, MSG_BOX_TYPE type, fnMessageBoxReturn fn)
    {
        // An inactive box shows the request immediately; an active one, open or still closing,
        // queues it.
        if (!gameObject.activeSelf)
        {
            Message(title, message, type, fn);
            return;
        }
        m_msgQueue.Enqueue(new MSGBoxData(title, message, type, fn));
    }

    void _OnOK()
    {
        // Ignored while inactive, so a click arriving after the box has closed cannot fire the
        // callback.
        if (gameObject.activeSelf == false)
            return;
        if (m_fnMsgReturn != null)
            m_fnMsgReturn(MSG_BOX_RETURN.OK);
        // OK presses are also broadcast as a MSG_OK wait event; Cancel presses are not.
        UINotificationCenter.Instance.PostNotification(NOTIFICATION.FIRSTIN_EVENT, new object[] { UIPopUpFirstInScript.WAIT_EVENT.MSG_OK });
        CloseUI();
    }

    void _OnCancel()
    {
        if (gameObject.activeSelf == false)
            return;
        if (m_fnMsgReturn != null)
            m_fnMsgReturn(MSG_BOX_RETURN.CANCEL);
        CloseUI();
    }

    public override IEnumerator CR_CloseUI()
    {
        PlayTween(CLOSE_ANIGRP_IDX, true);
        yield return new WaitForSeconds(AniTime(CLOSE_ANIGRP_IDX));

        DisableUI();

        // Dequeuing reopens the box with the next message, so the object stays active until the
        // queue is empty.
        if (m_msgQueue.Count > 0)
        {
            MSGBoxData msgData = m_msgQueue.Dequeue();
            Message(msgData.title, msgData.message, msgData.mbType, msgData.fn);
        }
        else
        {
            gameObject.SetActive(false);
        }
    }
}
