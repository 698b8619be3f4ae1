/*
 * Runs the title screen's startup chain: it fetches server info, checks the minimum client version
 * and shows the patch object, then loads tables and audio before the start buttons appear. A
 * failed fetch offers a retry, and a client below the minimum version is sent to the store or the
 * app quits. SetState shows an animated login-state message. The loading object appears after a
 * fixed delay unless it was hidden earlier.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LitJson;


/// <summary>
/// 타이틀 UI
/// </summary>
public class UITitle : UIScene {
    public GameObject goLoginState; ///< 로그인 실패 화면 object
    public GameObject goGrpBtns;
    public GameObject goPatch; ///<  startbtn을 누른 후 walking cat이 등장하면 카드 에셋 다운로드 시작(patching)

    public UILabel labelLoginState; ///< 로그인 실패 화면 UI
    public UITweenPlayer tweenPlayerBG;

    public string error;
    public string errorDesc;

    public GameObject _Loading;

    string m_message = string.Empty;
    string m_addedPoint = "...";

    /// <summary>
    /// UI 업데이트를 진행합니다.
    /// </summary>
    public override void UpdateUI() {
        base.UpdateUI();

        UINotificationCenter.Instance.PostNotification(NOTIFICATION.CHANGE_BACKGROUND, 1);
        NGUITools.SetActive(tweenPlayerBG.gameObject, true);
        // The background tween's duration becomes the shortest time the fetch step takes before
        // moving on.
        StartCoroutine(DownLoadInfo(tweenPlayerBG.GetDuration(tweenPlayerBG.m_targetGrp)));
    }

    IEnumerator DownLoadInfo(float waitTime) {
        float startTime = Time.realtimeSinceStartup;

        WWW www = new WWW(SelectorData.GD.Server.ServerInfoPath);
        yield return www;

        if (string.IsNullOrEmpty(www.error)) {
            SelectorData.ServerInfo = JsonMapper.ToObject<ServerInfo>(www.text);

            // Pads the step to waitTime: with 3 s allowed and a 1.2 s request, it waits 1.8 s
            // more.
            float elapsedTime = Time.realtimeSinceStartup - startTime;
            if (elapsedTime < waitTime) {
                yield return new WaitForSeconds(waitTime - elapsedTime);
            }

            _CheckInfo();
        } else {
            // The handler restarts this coroutine with a fresh wait time, whatever button was
            // pressed.
            UIManager.Instance.Message(error, errorDesc, MSG_BOX_TYPE.OK, _FnRetry);
        }

        // On success this runs only after the wait and _CheckInfo.
        www.Dispose();
    }

    void _FnRetry(MSG_BOX_RETURN ret) {
        StartCoroutine(DownLoadInfo(tweenPlayerBG.GetDuration(tweenPlayerBG.m_targetGrp)));
    }

    void _CheckInfo() {
        if (UIUtil.IsEnableVersion(SelectorData.ServerInfo.minClientVersionAnd) == false) {
            UIManager.Instance.Message(SelectorData.ServerInfo.updateTitle, SelectorData.ServerInfo.updateMessage, MSG_BOX_TYPE.OK, _FnUpdate);
        } else {
            Patch();
        }
    }

    /// <summary>
    /// Android quits the app, and other platforms log in again.
    /// </summary>
    void _FnRepairring(MSG_BOX_RETURN ret) {
        if (Application.platform == RuntimePlatform.Android) {
            Application.Quit();
        } else {
            UIUtil.ReLogin();
        }
    }

    void _FnUpdate(MSG_BOX_RETURN ret) {
        if (ret == MSG_BOX_RETURN.OK) {
            Application.OpenURL(SelectorData.ServerInfo.andriodAppPath);
        } else {
            Application.Quit();
        }
    }

    /// <summary>
    /// 서버로부터 카드 에셋을 다운로드(patching)합니다.
    /// </summary>
    public void Patch() {
        goPatch.SetActive(true);
    }

    /// <summary>
    /// Called when patching ends; the callbacks then run tables, then audio, then Ready.
    /// </summary>
    void _OnEndPatch() {
        ResourceMng.InPatch = false;
        SelectorDB.Instance.LoadTable(_OnLoadTableEnd);
        if (_Loading != null) {
            _Loading.SetActive(false);
        }
    }

    void _OnLoadTableEnd() {
        AudioControllerLoader.Instance.Load(Ready);
    }

    /// <summary>
    /// 준비됨을 알리는 이벤트 호출.
    /// </summary>
    public void Ready() {
        NGUITools.SetActive(goGrpBtns, true);

        ABLoadAudio abAudio = GetComponent<ABLoadAudio>();
        if (abAudio != null) {
            abAudio.InitBGM();
        }
    }

    public override void DisableUI() {
        StopAllCoroutines();
    }

    public void SetState(string msg, bool show) {
        NGUITools.SetActive(goLoginState, show);
        labelLoginState.text = msg;
        m_message = msg;

        // Stops every coroutine on this component, including a running DownLoadInfo, and not only
        // the previous message animation.
        StopAllCoroutines();
        if (show) {
            StartCoroutine(StateMessage());
        }
    }

    void _OnShowStartBtn(bool show) {
        NGUITools.SetActive(goGrpBtns, show);
        if (_Loading != null) {
            _Loading.SetActive(false);
        }
    }

    IEnumerator StateMessage() {
        int cnt = 0;

        while (true) {
            yield return new WaitForSeconds(0.2f);
            // cnt runs from 0 to 3, so the message shows with no dots up to three dots, one step
            // every 0.2 s, and then starts over.
            labelLoginState.text = m_message + m_addedPoint.Substring(0, cnt);
            ++cnt;
            if (cnt > m_addedPoint.Length) {
                cnt = 0;
            }
        }
    }

    private void OnDestroy()
    {
        if (tweenPlayerBG != null)
        {
            // The true argument includes inactive children, so every sprite and texture under this
            // object loses its atlas or texture reference.
            UISprite[] sprites = GetComponentsInChildren<UISprite>(true);
            foreach (UISprite sprite in sprites)
            {
                sprite.atlas = null;
            }

            UITexture[] textures = GetComponentsInChildren<UITexture>(true);
            foreach (UITexture texture in textures)
            {
                texture.mainTexture = null;
            }
        }
    }

    void Start() {
        // Shows the loading object after 2.3 s; _OnEndPatch and _OnShowStartBtn hide it.
        Invoke("ShowLoading", 2.3f);
    }


    void ShowLoading() {
        if (_Loading != null) {
            _Loading.SetActive(true);
        }
    }
}
