/*
 * Shows the current mission and plays the clear sequence. UpdateUI creates the get-effect once. If
 * MissionManager reports a completed mission, it runs CT_TakeEffect, which shows that mission's
 * info, plays the tweens and the effect, then opens the reward popup with _FnRewardPopup as its
 * close callback. That callback runs CT_ShowEffect, which moves the progress tween to the
 * mission's slot and calls UpdateUI again, repeating while completed missions are reported. With
 * no current mission, the popup closes and the mission button is hidden.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIPopupMission : UIPopUp
{

    #region 변수
    public Vector3 start = Vector3.zero;
    public Vector3 end = Vector3.zero;

    public UILabel labelTitle;
    public UILabel labelProgress;
    public UILabel labelProgressCur;
    public UILabel labelProgressMax;

    public UIProgressBar progress;

    public UILabel labelDesc;
    public UILabel labelImportant;

    public UIItemMSReward rewardIcon;
    public UITweenPlayer tweenGetEffect;
    public UITweenPlayer tweenProgEffect;

    public Transform transCurSor;

    public GameObject prefabEffect;

    /// <summary>
    /// Created lazily by UpdateUI and destroyed in OnDisable, so each time the popup opens it
    /// builds a fresh instance.
    /// </summary>
    CommonEffect m_getEffect;

    /// <summary>
    /// Holds the ID of the shown mission, used as a 1-based slot on the progress track.
    /// </summary>
    private int m_curPos = 1;
    #endregion

    public override void UpdateUI()
    {
        if (m_getEffect == null)
        {
            GameObject go = Instantiate(prefabEffect) as GameObject;


            m_getEffect = go.GetComponent<CommonEffect>();
            NGUITools.SetActive(go, false);
            go.transform.parent = transform;
            NGUITools.SetLayer(go, LayerMask.NameToLayer("GUI"));

            m_getEffect.SetRenderQueue(3050);
        }

        MissionData md = MissionManager.GetCompleteMissions();
        if(md != null)
        {
            StartCoroutine(CT_TakeEffect(md));
        }
        else
        {
            MissionData nmd = MissionManager.CurMission();
            if (nmd != null)
            {
                _SetMissionInfo(nmd);

                UINotificationCenter.Instance.PostNotification(NOTIFICATION.UPDATE_MISSION_UI);
            }
            else
            {
                // 미션이 없을때..
                CloseUI();
                UINotificationCenter.Instance.PostNotification(NOTIFICATION.MISSION_BTN_SHOW, false);
                UINotificationCenter.Instance.PostNotification(NOTIFICATION.UPDATE_MISSION_UI);
            }
        }
    }

    IEnumerator CT_TakeEffect(MissionData cm)
    {
        _SetMissionInfo(cm);

        yield return new WaitForSeconds(UIManager.FADE_IN_TIME);

        NGUITools.SetActive(tweenGetEffect.gameObject, true);

        tweenGetEffect.Play(10101, true);

        yield return new WaitForSeconds(tweenGetEffect.GetDuration(10101));

        m_getEffect.transform.position = tweenGetEffect.transform.position;
        NGUITools.SetActive(m_getEffect.gameObject, true);

        yield return new WaitForSeconds(m_getEffect.Duration + 0.2f);

        Mission_Data_Param mp = SelectorDB.Instance.GetParam<Mission_Data_Param>(cm.ID);

        List<int> items = new List<int>();
        // A reward value of 0 is skipped; for example, rewards 1001, 0 and 2002 give a two-entry
        // array.
        if (mp.reward_1 != 0)
        {
            items.Add(mp.reward_1);
        }

        if (mp.reward_2 != 0)
        {
            items.Add(mp.reward_2);
        }

        if (mp.reward_3 != 0)
        {
            items.Add(mp.reward_3);
        }

        UIPopupMSReward rewarPopup = UIManager.Instance.GetPopupUI<UIPopupMSReward>();

        rewarPopup.SetItems(UIUtil.GetText(SYSTEM_STRING.MISSION_CLEAR),
            UIUtil.GetText(SYSTEM_STRING.CLEAR_REWARD_DESC),
            items.ToArray(),
            _FnRewardPopup);
    }

    void _FnRewardPopup()
    {
        StartCoroutine(CT_ShowEffect());
    }

    IEnumerator CT_ShowEffect()
    {
        yield return new WaitForSeconds(0.5f);

        Mission_Data_Sheet sheet = SelectorDB.Instance.GetSheet<Mission_Data_Sheet>(0);

        // Maps slot m_curPos onto the line from start to end: with 5 missions and m_curPos 3, t =
        // 2/4 = 0.5, which is the midpoint.
        tweenProgEffect.transform.localPosition = Vector3.Lerp(start, end, ((float)(m_curPos - 1) / (float)(sheet.list.Count - 1)));
        NGUITools.SetActive(tweenProgEffect.gameObject, true);

        tweenProgEffect.Play(10101, true);

        yield return new WaitForSeconds(tweenProgEffect.GetDuration(10101));

        // Re-entering UpdateUI picks up the next completed mission, or the new current one.
        UpdateUI();
    }

    void _SetMissionInfo(MissionData md)
    {
        NGUITools.SetActive(tweenGetEffect.gameObject, false);
        NGUITools.SetActive(tweenProgEffect.gameObject, false);

        Mission_Data_Sheet sheet = SelectorDB.Instance.GetSheet<Mission_Data_Sheet>(0);
        Mission_Data_Param mp = SelectorDB.Instance.GetParam<Mission_Data_Param>(md.ID);

        m_curPos = md.ID;

        labelTitle.text = mp.mission_title;

        // The helper returns three strings, used in order as the overall progress text, the
        // current value and the maximum.
        string[] progresses = UIUtil.GetMissionTargetString(md.MissionType, mp.mission_param0, md.Cur, md.Target);

        labelProgress.text = progresses[0];
        labelProgressCur.text = progresses[1];
        labelProgressMax.text = progresses[2];

        // The bar divides ID-1 by the count, while the cursor below divides by count-1: with 5
        // missions and ID 3, the bar is 0.4 and the cursor sits at t = 0.5.
        progress.value = (float)(mp.ID - 1) / (float)sheet.list.Count;
        transCurSor.localPosition = Vector3.Lerp(start, end, ((float)(mp.ID - 1) / (float)(sheet.list.Count - 1)));


        labelDesc.text = mp.clear_condition_jp;
        labelImportant.text = mp.clear_refer_jp;

        rewardIcon.SetItem(mp.reward_1);
    }

    /// <summary>
    /// Destroying the effect and clearing the reward popup's callback stops a closed mission popup
    /// from restarting CT_ShowEffect when that reward popup later closes.
    /// </summary>
    void OnDisable()
    {
        if(m_getEffect != null)
        {
            Destroy(m_getEffect.gameObject);
            m_getEffect = null;

            UIPopupMSReward popupMSReward = UIManager.Instance.GetPopupUI<UIPopupMSReward>();
            popupMSReward.ClearCallBack();
        }
    }
}
