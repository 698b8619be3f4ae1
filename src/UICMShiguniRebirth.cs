/*
 * Shows the rebirth step for the card in SelectorData.MyData.SelectedCardDBIdx: the current card,
 * the card after the next rebirth, the required item and the SP cost. m_param comes from the
 * card's rarity and rebirth count; when it is null there is no further step and only the current
 * card is shown. _OnSigniRebirth checks level, items and SP outside the tutorial and asks for
 * confirmation. _FnRebirth then sends a wake-up or break-limit request according to
 * IsWakeUpEnable, and each response deducts the item locally and counts the mission.
 */
using UnityEngine;

public class UICMShiguniRebirth : UIBase
{
    public CardIllust cardMain;
    public CardIllust cardSub;
    public GameObject goMat0;
    public UILabel labelCurMat0;
    public UILabel labelReqMat0;
    public UIItemMSReward itemIcon0;
    public GameObject goMat1;
    public UILabel labelCurMat1;
    public UILabel labelReqMat1;
    public UIItemMSReward itemIcon1;
    public UISprite sprBG;
    public UICurrency reqCurrency;
    public UICurrency curCurrency;
    public string[] bgSpriteNames;

    private Strengthen_Data_Param m_param;
    private CardBase m_card;

    public override void UpdateUI()
    {
        UINotificationCenter.Instance.PostNotification(NOTIFICATION.SHOW_TITLE, new System.Object[] { true, SYSTEM_STRING.SIGN_UP_N_REBIRTH, true });
        UINotificationCenter.Instance.PostNotification(NOTIFICATION.CHANGE_BACKGROUND, new System.Object[] { BACKGROUND.DECK });

        m_card = SelectorData.MyData.GetCard(SelectorData.MyData.SelectedCardDBIdx);
        // 카드 정보 설정
        cardMain.SetInfo(m_card._cardType, m_card._idx, m_card._level, m_card.SkillIdx, m_card.SkillLevel, m_card.IsWakeUped, m_card.Rebirth);
        m_param = UIUtil.GetRebirthParam((int)m_card.Rarity, m_card.Rebirth);

        if (m_param == null)
        {   // 최대 REBIRTH
            NGUITools.SetActive(cardSub.gameObject, false);
            return;
        }
        NGUITools.SetActive(cardSub.gameObject, true);

        // The preview is drawn at max level with rebirth + 1, and its wake flag is set once that
        // count passes MAX_REBIRTH; if MAX_REBIRTH were 3, a card at rebirth 3 previews as rebirth
        // 4 with the flag true.
        cardSub.SetInfo(m_card._cardType, m_card._idx, m_card.MaxLevel, m_card.SkillIdx, m_card.SkillLevel, (m_card.Rebirth + 1 > SelectorData.GC.MAX_REBIRTH), m_card.Rebirth + 1);

        // 요구 하는 재료가 하나 이다은 우파루룬 2개가 필요한 경우가 있어서 아이템을 체크하여 표시하도록 변경
        labelCurMat0.text = SelectorData.MyData.GetItemCount(m_param.req_item).ToString();
        labelReqMat0.text = m_param.amount.ToString();
        itemIcon0.SetItem(m_param.req_item);

        // Number of material rows shown; with 1 the second row is hidden and bgSpriteNames[0] is
        // used for the background.
        int amtMat1 = 1;
        if (amtMat1 == 2)
        {
            NGUITools.SetActive(goMat1, true);
            labelCurMat1.text = SelectorData.MyData.GetItemCount(m_param.req_item).ToString();
            labelReqMat1.text = m_param.amount.ToString();
            itemIcon1.SetItem(m_param.req_item);
        }
        else
        {
            NGUITools.SetActive(goMat1, false);
        }

        sprBG.spriteName = bgSpriteNames[amtMat1 - 1];
        sprBG.MakePixelPerfect();

        reqCurrency.Set(CURRENCY.SP, m_param.cost_sp, ICON_SIZE.S);
        curCurrency.Set(CURRENCY.SP, SelectorData.MyData.GetCurrency(CURRENCY.SP), ICON_SIZE.S);

        // In the tutorial, the owned item count and SP are shown equal to the requirement, so the
        // step appears affordable.
        if (TutorialMng.IsProgressing)
        {
            labelCurMat0.text = m_param.amount.ToString();
            curCurrency.Set(CURRENCY.SP, m_param.cost_sp, ICON_SIZE.S);
        }
    }

    public override void DisableUI()
    {
        m_param = null;
        m_card = null;
    }
    #region call from button
    private void _OnSigniRebirth()
    {
        if (m_param == null)
        {   // 최대 빌드업. 만약을 대비해 방어 코드를 박아 넣는다
            UIManager.Instance.Message(SYSTEM_STRING.REBIRTH, SYSTEM_STRING.CANT_UPGRADE, MSG_BOX_TYPE.NOTICE);
            return;
        }

        // Level, item and SP checks apply only outside the tutorial; the tutorial skips them and
        // tells the first-in script instead.
        if (TutorialMng.IsProgressing == false)
        {
            if (m_card.IsMaxLevel == false)
            {
                UIManager.Instance.Message2(UIUtil.GetText(SYSTEM_STRING.ERROR), UIUtil.GetText(SYSTEM_STRING.NOT_ENOUGH_LEVEL), UIUtil.GetText(SYSTEM_STRING.REB_NOT_ENOUGH_LEVEL_DESC), MSG_BOX_TYPE.NOTICE);
                return;
            }

            // 요구 아이템이 없고 유저가 해당 아이템이 부족할 경우 막도록 한다
            if (SelectorData.MyData.GetItemCount(m_param.req_item) < m_param.amount)
            {
                UIManager.Instance.Message(SYSTEM_STRING.REBIRTH, SYSTEM_STRING.REB_NOT_ENOUGH_EVOL_MATERIAL, MSG_BOX_TYPE.NOTICE);
                return;
            }

            if (SelectorData.MyData.IsEnoughCurrency(CURRENCY.SP, m_param.cost_sp, true) == false)
            {
                return;
            }
        }
        else
        {
            UINotificationCenter.Instance.PostNotification(NOTIFICATION.FIRSTIN_EVENT, new System.Object[] { UIPopUpFirstInScript.WAIT_EVENT.REBIRTH });
        }

        UIManager.Instance.Message(SYSTEM_STRING.REBIRTH, SYSTEM_STRING.REBIRTH_CONFIRM, MSG_BOX_TYPE.OKCANCEL, _FnRebirth);
    }

    /// <summary>
    /// During the tutorial no request is sent: the tutorial card with dbIdx long.MinValue gets one
    /// more rebirth locally and the result popup opens, whatever ret is.
    /// </summary>
    private void _FnRebirth(MSG_BOX_RETURN ret)
    {
        if (TutorialMng.IsProgressing)
        {
            ShiguniCard card = SelectorData.MyData.GetCard(long.MinValue) as ShiguniCard;
            card._rebirthCount++;
            SelectorData.MyData.Rebirth = true;

            UIManager.Instance.OpenPopupUI<UICMPUpgradeResult>();
            return;
        }

        if (ret == MSG_BOX_RETURN.OK)
        {
            // The wake-up and break-limit requests take the same dbIdx but use different response
            // handlers.
            if (m_card.IsWakeUpEnable == true)
            {
                NetManager.Instance.Send(eReq.WakeUpSign, _ResRebirth, new System.Object[] { SelectorData.MyData.SelectedCardDBIdx });
            }
            else
            {
                NetManager.Instance.Send(eReq.BreakLimitSign, _ResBreakLimit, new System.Object[] { SelectorData.MyData.SelectedCardDBIdx });
            }
        }
    }

    /// <summary>
    /// After a wake-up, the used items are taken from the local count and the scene changes to the
    /// evolution effect.
    /// </summary>
    private void _ResRebirth(int result)
    {
        if (result != 0)   // failed
            return;

        MissionManager.UpdateMission(MISSION_TYPE.SIGN_REBIRTH, 0, 1);
        SelectorData.MyData.AddItem(m_param.req_item, -m_param.amount);

        UINotificationCenter.Instance.PostNotification(NOTIFICATION.SCENE_CHANGE, new System.Object[] { SCENE_TYPE.UIEFEvolution });
    }

    /// <summary>
    /// After a break-limit, UpdateUI runs again so the next step and the new item counts show
    /// before the result popup opens.
    /// </summary>
    private void _ResBreakLimit(int result)
    {
        if (result != 0)   // failed
            return;

        MissionManager.UpdateMission(MISSION_TYPE.SIGN_REBIRTH, 0, 1);
        SelectorData.MyData.AddItem(m_param.req_item, -m_param.amount);
        UpdateUI();
        UIManager.Instance.OpenPopupUI<UICMPUpgradeResult>();
    }
    #endregion call from button
}
