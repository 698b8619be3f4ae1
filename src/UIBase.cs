using System.Collections;
using UnityEngine;

/// <summary>
/// UI 공통 속성 및 기능이 포함된개체의 기반 Class
/// </summary>
public abstract class UIBase : Master
{
    /// <summary>
    /// 기본 정보
    /// </summary>
    #region BASE

    public const int OPEN_ANIGRP_IDX = 10001;
    /// <summary>
    /// Seconds CR_CloseUI waits before DisableUI runs and the object is deactivated.
    /// </summary>
    public const float CLOSE_FADE_TIME = 0.5f;
    public const int CLOSE_ANIGRP_IDX = 10002;

    private UITweener[] m_tweens = null;

    #endregion // BASE

    //------------------------------------------
    //--------------------------------- FUNCTIONS

    /// <summary>
    /// 기본 정보
    /// </summary>
    #region BASE

    protected virtual void Awake()
    {
        // Includes inactive children, so tweens on objects that are hidden at Awake still belong
        // to the open and close groups.
        m_tweens = gameObject.GetComponentsInChildren<UITweener>(true);
    }

    /// <summary>
    /// UI 갱신(View->Model)
    /// </summary>
    public abstract void UpdateUI();

    /// <summary>
    /// UI가 사라지면서 호출됨
    /// </summary>
    public virtual void DisableUI() { }

    /// <summary>
    /// [UI Event] UI Open
    /// </summary>
    public virtual void OpenUI()
    {
        gameObject.SetActive(true);

        // UpdateUI runs after activation and before the open tweens, so the first visible frame
        // already shows current data.
        UpdateUI();
        PlayTween(OPEN_ANIGRP_IDX);
    }

    /// <summary>
    /// 리소스 로딩을 미리해야 하는 경우 구현
    /// </summary>
    public virtual IEnumerator CR_LoadRes()
    {
        yield return null;
    }

    /// <summary>
    /// UI Close
    /// </summary>
    public void CloseUI()
    {
        StartCoroutine(CR_CloseUI());
    }

    /// <summary>
    /// [UI Event] UI Close
    /// </summary>
    public virtual IEnumerator CR_CloseUI()
    {
        // This is a fixed wait and is not tied to AniTime; close tweens longer than this are cut
        // off when the object is deactivated.
        yield return new WaitForSeconds(CLOSE_FADE_TIME);
        DisableUI();
        gameObject.SetActive(false);
    }


    /// <summary>
    /// 애니 시간을 체크
    /// </summary>
    public float AniTime(int grpIdx)
    {
        float time = 0;

        if (m_tweens == null)
        {
            return 0;
        }

        foreach (UITweener tween in m_tweens)
        {
            if (tween.tweenGroup == grpIdx)
            {
                float temp = tween.duration + tween.delay;
                if (temp > time)
                {
                    time = temp;
                }
            }
            else
            {
                tween.enabled = false;
            }
        }

        return time;
    }

    /// <summary>
    /// UI 애니메이션 실행
    /// </summary>
    public void PlayTween(int grpIdx, bool forward = true)
    {
        if (m_tweens == null)
        {
            return;
        }

        foreach (UITweener tween in m_tweens)
        {
            if (tween.tweenGroup == grpIdx)
            {
                // Resets first so a replay starts from the start even if the tween is already
                // mid-run or finished.
                tween.ResetToBeginning();
                tween.Play(forward);
            }
        }
    }

    #endregion // BASE

    //--------------------------------------------------

    /// <summary>
    /// Helper Function
    /// </summary>
    #region HELPER

    public static string GetImageString(string point, string chr) {
        string tmp = string.Empty;
        for(int i = 0; i < point.Length; ++i) {
            tmp = tmp + chr + point[i];
        }
        return tmp;
    }

    #endregion // HELPER
}
