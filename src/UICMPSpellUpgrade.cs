/*
 * Shows the cost and success rate for raising the selected arts or spell card by one level, sends
 * the upgrade request, and deducts the shown costs locally once the server reports success.
 * UpdateUI loads the card into m_cardBase and its strengthen row into m_rateParam. OnOk and the
 * response handler both read those fields, so UpdateUI must first have run with a valid card.
 * During the tutorial the popup shows owned amounts equal to the cost, skips the server, and
 * raises the level in place.
 */
using UnityEngine;

public class UICMPSpellUpgrade : UIPopUp
{
    public UICurrency currencyOwned;
    public UICurrency currencyNeeded;
    public UILabel labelName;
    public UITexture texMainCard;
    public ImageLoader imageLoader;
    public UILabel labelCurLevel;
    public UILabel labelNextLevel;
    public UIItemMSReward itemIcon;
    public UILabel labelNeedItem;
    public UILabel labelNeedAmount;
    public UILabel labelSuccess;
    public UILabel labelDesc;

    private CardBase m_cardBase;
    /// <summary>
    /// Strengthen row for the card's current level and rarity; it supplies cost_sp, req_item,
    /// amount and rate both for display and for the local deduction after success.
    /// </summary>
    private Strengthen_Data_Param m_rateParam;

    public override void UpdateUI()
    {
        m_cardBase = SelectorData.MyData.GetCard( SelectorData.MyData.SelectedCardDBIdx );
        // With no card found, the popup keeps whatever it showed before and m_cardBase stays null.
        if (m_cardBase == null)
            return;

        labelName.text = m_cardBase.Name;
        imageLoader.SetTexture( UIUtil.GetBGTexture(m_cardBase._cardType) );
        imageLoader.LoadTexture("texture_cardthumnail", ResPath.GenCardName( m_cardBase, CARD_IMAGE_TYPE.THUMNAIL ));

        labelCurLevel.text = string.Format("lv{0}", m_cardBase._level);
        // The next level is shown as the current level plus one; no level cap is checked here.
        labelNextLevel.text = string.Format("lv{0}", m_cardBase._level + 1);

        // Any card type other than ARTS, spells included, reads the "S_Spell" table.
        if (m_cardBase._cardType == CARD_TYPE.ARTS)
        {
            m_rateParam = SelectorDB.Instance.GetParam<Strengthen_Data_Param>(UIUtil.GenStrengthenIdx(m_cardBase._level, m_cardBase.Rarity), "S_Arts");
            labelDesc.text = UIUtil.GetText( SYSTEM_STRING.SPELL_UP_CONFIRM1, UIUtil.GetText( SYSTEM_STRING.ARTS ) );
        }
        else
        {
            m_rateParam = SelectorDB.Instance.GetParam<Strengthen_Data_Param>(UIUtil.GenStrengthenIdx(m_cardBase._level, m_cardBase.Rarity), "S_Spell");
            labelDesc.text = UIUtil.GetText( SYSTEM_STRING.SPELL_UP_CONFIRM1, UIUtil.GetText( SYSTEM_STRING.SPELL ) );
        }

        CURRENCY type = CURRENCY.SP;
        currencyNeeded.Set(type, m_rateParam.cost_sp, ICON_SIZE.S);
        itemIcon.SetItem( m_rateParam.req_item );
        labelNeedItem.text = m_rateParam.amount.ToString();

        // The tutorial shows owned values equal to the requirement, so the player never appears
        // short.
        if( TutorialMng.IsProgressing ) 
        {
            labelNeedAmount.text = m_rateParam.amount.ToString();
            currencyOwned.Set(type, m_rateParam.cost_sp, ICON_SIZE.S);
        }
        else
        {
            labelNeedAmount.text = SelectorData.MyData.GetItemCount( m_rateParam.req_item ).ToString();
            currencyOwned.Set(type, SelectorData.MyData.GetCurrency(type), ICON_SIZE.S);
        }

        // rate is printed as stored, with no percent formatting.
        labelSuccess.text = m_rateParam.rate.ToString();
    }

    public override void DisableUI()
    {
        m_cardBase = null;
    }
    
    public void OnOk()
    {
        // Tutorial path: the level is raised in memory and IncreasedLevel is set to 1 so the
        // result screen shows a level-up, with no currency check and no request.
        if( TutorialMng.IsProgressing )
        {
            UINotificationCenter.Instance.PostNotification( NOTIFICATION.FIRSTIN_EVENT, UIPopUpFirstInScript.WAIT_EVENT.MSG_OK );
            m_cardBase._level++;
            SelectorData.MyData.IncreasedLevel = 1;
            CloseUI();
            UINotificationCenter.Instance.PostNotification(NOTIFICATION.SCENE_CHANGE, SCENE_TYPE.UIEFSpellArts);
            return;            
        }

        // Both checks receive true as their last argument; on any shortfall the method returns
        // without sending.
        if( SelectorData.MyData.IsEnoughCurrency( CURRENCY.SP, m_rateParam.cost_sp, true ) == false )
            return;

        if( SelectorData.MyData.IsEnoughItem( m_rateParam.req_item, m_rateParam.amount, true ) == false )
            return;

        NetManager.Instance.Send( eReq.BuildUpArtsSpell, 
                                  _ResBuildUpArtSpell, 
                                  SelectorData.MyData.SelectedCardDBIdx );
    }

    private void _ResBuildUpArtSpell( int result )
    {
        // Any nonzero result leaves the popup open and deducts nothing.
        if( result != 0 )
            return;

        if( m_cardBase._cardType == CARD_TYPE.SPELL )
        {
            MissionManager.UpdateMission(MISSION_TYPE.SPELL_UPGRADE, 0, 1);
        }
        else if( m_cardBase._cardType == CARD_TYPE.ARTS )
        {
            MissionManager.UpdateMission(MISSION_TYPE.ARTS_UPGRADE, 0, 1);
        }

        // Costs are subtracted locally as negated amounts, the same values UpdateUI displayed.
        SelectorData.MyData.AddItem( m_rateParam.req_item, -m_rateParam.amount );
        SelectorData.MyData.IncreaseCurrency( CURRENCY.SP, -m_rateParam.cost_sp );

        CloseUI();
        UINotificationCenter.Instance.PostNotification(NOTIFICATION.SCENE_CHANGE, SCENE_TYPE.UIEFSpellArts);
    }
}
