/*
 * Screen for evolving the selected Lrig card into the card whose index is its own plus 10000. It
 * shows both illustrations and the cost from the "E_Lrig" strengthen table, keyed by rarity plus
 * one. UpdateUI fills m_card and m_rateParam. _OnEvolution checks that a next form exists, that
 * the card is at its rarity's max level and that SP and the item suffice, then asks for
 * confirmation. On OK, _FnEvolution either sends the evolve request directly when exactly one next
 * skill exists or hands off to the skill selection screen, and _ResEvolution deducts the cost
 * locally after a success code.
 */
using UnityEngine;

public class UICMRuliguEvolution : UIBase
{
    public CardIllust cardCur;
    public CardIllust cardNext;

    public UIItemMSReward itemIcon;
    public UILabel labelNeedItemCount;
    public UILabel labelItemCount;
    public UICurrency currencyNeedSP;
    public UICurrency currencySP;

    private CardBase m_card;

    private Strengthen_Data_Param m_rateParam;

    public override void UpdateUI()
    {
        UINotificationCenter.Instance.PostNotification( NOTIFICATION.SHOW_TITLE, true, SYSTEM_STRING.LRIG_EVOL, true );
        UINotificationCenter.Instance.PostNotification( NOTIFICATION.CHANGE_BACKGROUND, SkyType.Skin );

        m_card = SelectorData.MyData.GetCard( SelectorData.MyData.SelectedCardDBIdx );
        // The next form is looked up at the current index plus 10000; a null result means none
        // exists.
        int tempIdx = m_card._idx + 10000;
        CardUnit_Data_Param param = SelectorDB.Instance.GetParam<CardUnit_Data_Param>( tempIdx, 0);

        cardCur.SetInfo( CARD_TYPE.RULIGU, 
                         m_card._idx, 
                         m_card._level, 
                         m_card.SkillIdx, 
                         m_card.SkillLevel, 
                         m_card.IsWakeUped, 
                         m_card.Rebirth );

        if( param != null )
        {
            NGUITools.SetActive( cardNext.gameObject, true );
            cardNext.SetInfo( CARD_TYPE.RULIGU,
                              param.ID, 
                              m_card._level, 
                              m_card.SkillIdx, 
                              m_card.SkillLevel, 
                              m_card.IsWakeUped, 
                              m_card.Rebirth );
        }
        else
        {
            // With no next form, the cost section is not updated and m_rateParam keeps its earlier
            // value.
            NGUITools.SetActive( cardNext.gameObject, false );
            return;
        }

        // 진화에 필요한 재료 표시
        m_rateParam = SelectorDB.Instance.GetParam<Strengthen_Data_Param>( (int)m_card.Rarity + 1 , "E_Lrig" );
        itemIcon.SetItem( m_rateParam.req_item );
        labelNeedItemCount.text = m_rateParam.amount.ToString();
        currencyNeedSP.Set( CURRENCY.SP, m_rateParam.cost_sp, ICON_SIZE.S );

        // The tutorial shows owned counts equal to the requirement.
        if( TutorialMng.IsProgressing )
        {
            labelItemCount.text = m_rateParam.amount.ToString();
            currencySP.Set( CURRENCY.SP, m_rateParam.cost_sp, ICON_SIZE.S );
        }
        else
        {
            labelItemCount.text = SelectorData.MyData.GetItemCount( m_rateParam.req_item ).ToString();
            currencySP.Set( CURRENCY.SP, SelectorData.MyData.GetCurrency( CURRENCY.SP ), ICON_SIZE.S );
        }
    }

    public override void DisableUI()
    {
        m_card = null;
    }

    private void _OnEvolution()
    {
        // The card is fetched again rather than reusing m_card from UpdateUI.
        m_card = SelectorData.MyData.GetCard( SelectorData.MyData.SelectedCardDBIdx );
        CardUnit_Data_Param param = SelectorDB.Instance.GetParam<CardUnit_Data_Param>(m_card._idx + 10000, 0);        
        if( param == null )
        {
            UIManager.Instance.Message( SYSTEM_STRING.EVOLUTION, 
                                        SYSTEM_STRING.CANT_UPGRADE, 
                                        MSG_BOX_TYPE.NOTICE, 
                                        null );
            return;
        }

        // Evolution requires the card to be at the max level for its rarity; GetMaxLevel gets 0 as
        // its last argument, the same as on the upgrade screen.
        if( m_card._level < UIUtil.GetMaxLevel( CARD_TYPE.RULIGU, m_card.Rarity, 0 ) )
        {
            UIManager.Instance.Message2( UIUtil.GetText( SYSTEM_STRING.EVOLUTION ),
                                         UIUtil.GetText( SYSTEM_STRING.NOT_ENOUGH_LEVEL ),
                                         UIUtil.GetText( SYSTEM_STRING.EVO_NOT_ENOUGH_LEVEL_DESC ),
                                         MSG_BOX_TYPE.NOTICE );

            return;
        }

        // Outside the tutorial, SP and the item are checked; inside it, the tutorial script is
        // notified instead and no checks run.
        if( TutorialMng.IsProgressing == false )
        {
            if( SelectorData.MyData.IsEnoughCurrency( CURRENCY.SP, m_rateParam.cost_sp, true ) == false )
                return;

            if( SelectorData.MyData.IsEnoughItem( m_rateParam.req_item, 1, true ) == false )
                return;
        }
        else
        {
            UINotificationCenter.Instance.PostNotification( NOTIFICATION.FIRSTIN_EVENT, UIPopUpFirstInScript.WAIT_EVENT.EVOLUTION );
        }

        // _FnEvolution runs when the box closes and receives the button result.
        UIManager.Instance.Message( SYSTEM_STRING.EVOLUTION, 
                                    SYSTEM_STRING.EVOUTION_CONFIRM, 
                                    MSG_BOX_TYPE.OKCANCEL, 
                                    _FnEvolution );
    }

    private void _FnEvolution( MSG_BOX_RETURN ret )
    {
        // In the tutorial the button result is not consulted: the card fetched by long.MinValue is
        // overwritten through SetInfo with fixed values, and the evolution effect scene opens with
        // no request.
        if( TutorialMng.IsProgressing )
        {
            RuliguCard card = SelectorData.MyData.GetCard( long.MinValue ) as RuliguCard;
            card.SetInfo(long.MinValue, 1130001, 60, false);
            UINotificationCenter.Instance.PostNotification(NOTIFICATION.SCENE_CHANGE, SCENE_TYPE.UIEFEvolution);
            return;
        }

        if( ret == MSG_BOX_RETURN.OK )
        {
            // The number of possible next skills decides the route: a single skill is sent
            // directly, otherwise the player picks one on the skill select screen, which sends its
            // own request.
            System.Collections.Generic.List<int> skills = UIUtil.GetNextSkills( m_card.SkillIdx );
            if( skills.Count == 1 )
            {
                NetManager.Instance.Send( eReq.EvolveLrig, 
                                          _ResEvolution, 
                                          SelectorData.MyData.SelectedCardDBIdx, 
                                          skills[0] );
            }
            else
            {
                UINotificationCenter.Instance.PostNotification( NOTIFICATION.CHANGE_SUBSCENE ,SCENE_STATE.UI_SELECT_SKILL );
            }
        }
    }

    private void _ResEvolution( int result )
    {
        // A nonzero result skips the mission update and the deductions.
        if( result != 0 )
            return;

        MissionManager.UpdateMission(MISSION_TYPE.LRIG_EVOLUTION, 0, 1);

        // The deduction relies on m_rateParam still holding the row loaded in UpdateUI.
        SelectorData.MyData.IncreaseCurrency( CURRENCY.SP, -m_rateParam.cost_sp );
        SelectorData.MyData.AddItem( m_rateParam.req_item, -m_rateParam.amount );

        UINotificationCenter.Instance.PostNotification( NOTIFICATION.SCENE_CHANGE, SCENE_TYPE.UIEFEvolution );
    }


}
