/*
 * Lets the player choose which skill the evolved Lrig will gain. It lists each candidate from
 * UIUtil.GetNextSkills with its name and a description whose placeholders are filled from the
 * skill row. Tapping a choice stores the skill index in SelectorData.MyData.SelectedSkillIdx and
 * opens a confirmation popup. On OK the evolve request is sent with the selected card and skill,
 * and the success handler deducts the "E_Lrig" cost and leaves this screen.
 */
using UnityEngine;
using System.Text;

public class UICMRuliguSkillSelect : UIBase 
{
    public CardIllust cardEvol;
    public UIButtonClick[] btnEvents;
    public UILabel[] labelSkillNames;
    public UILabel[] labelSkillDesc;
    public UIPopUpSkillConfirm popup;

    private Strengthen_Data_Param m_rateParam;

    /// <summary>
    /// Reused buffer for building each description; it is cleared at the start of every loop pass.
    /// </summary>
    public StringBuilder m_strDesc = new StringBuilder();

    public override void UpdateUI()
    {
        UINotificationCenter.Instance.PostNotification( NOTIFICATION.SHOW_TITLE, true, SYSTEM_STRING.LRIG_EVOL, true );
        UINotificationCenter.Instance.PostNotification( NOTIFICATION.CHANGE_BACKGROUND, SkyType.Skin );

        CardBase card = SelectorData.MyData.GetCard( SelectorData.MyData.SelectedCardDBIdx );
        int tempIdx = card._idx + 10000;
        // Same next-form lookup as the evolution screen; the row's ID feeds the preview
        // illustration.
        CardUnit_Data_Param param = SelectorDB.Instance.GetParam<CardUnit_Data_Param>(tempIdx, 0);

        System.Collections.Generic.List<int> skillIdx = UIUtil.GetNextSkills( card.SkillIdx );

        cardEvol.SetInfo( CARD_TYPE.RULIGU,
                          param.ID, 
                          card._level, 
                          card.SkillIdx, 
                          card.SkillLevel, 
                          card.IsWakeUped, 
                          card.Rebirth );

        // Slot i in btnEvents, labelSkillNames and labelSkillDesc shows candidate i; slots beyond
        // the candidate count keep their old contents.
        for( int i = 0; i < skillIdx.Count; i++ )
        {
            Skill_Data_Param skillParam = SelectorDB.Instance.GetParam<Skill_Data_Param>( skillIdx[i], 0 );

            labelSkillNames[i].text = skillParam.name;

            m_strDesc.Remove(0, m_strDesc.Length);
            m_strDesc.Append(skillParam.description_jp);
            // Each token is replaced with the stored value's ToString, so a range of 3 turns
            // "[range]" into "3".
            m_strDesc.Replace("[charge]",skillParam.charge.ToString());
            m_strDesc.Replace("[range]",skillParam.range.ToString());
            m_strDesc.Replace("[duration]",skillParam.duration.ToString());
            m_strDesc.Replace("[param_01]",skillParam.param_01_set.ToString());
            m_strDesc.Replace("[param_02]",skillParam.param_02_set.ToString());
            m_strDesc.Replace("[param_03]",skillParam.param_03_set.ToString());

            // The skill index travels as a string in the button's event parameter and is parsed
            // back in _OnSelectSkill.
            btnEvents[i].m_EventParam = skillIdx[i].ToString();
            labelSkillDesc[i].text = m_strDesc.ToString();
        }

        if( TutorialMng.IsProgressing )
        {
            UIPopUpFirstInScript scr = UIManager.Instance.GetPopupUI<UIPopUpFirstInScript>();
            scr.StartFirstIn("Lrig", 72);
        }

        // 진화에 필요한 재료 표시
        m_rateParam = SelectorDB.Instance.GetParam<Strengthen_Data_Param>( (int)card.Rarity + 1 , "E_Lrig" );
    }

    public override void DisableUI()
    {
        
    }

    private void _OnSelectSkill( object obj )
    {
        // obj is the string set on the button; int.Parse throws if it is not a whole number.
        int index = int.Parse( obj.ToString() );
        SelectorData.MyData.SelectedSkillIdx = index;
        
        UINotificationCenter.Instance.PostNotification( NOTIFICATION.FIRSTIN_EVENT, UIPopUpFirstInScript.WAIT_EVENT.SELECT_SKILL );

        NGUITools.SetActive( popup.gameObject, true );
        popup.Open( index, 
                    _FnSkillConfirm );
    }

    private void _FnSkillConfirm( MSG_BOX_RETURN ret )
    {
        // During the tutorial the confirmation result is ignored and no request is sent.
        if( TutorialMng.IsProgressing ) 
            return;

        if( ret == MSG_BOX_RETURN.OK )
        {
            NetManager.Instance.Send( eReq.EvolveLrig, 
                                      _ResEvolution, 
                                      SelectorData.MyData.SelectedCardDBIdx, 
                                      SelectorData.MyData.SelectedSkillIdx );
        }
    }

    private void _ResEvolution( int result )
    {
        if( result != 0 )
            return;

        MissionManager.UpdateMission(MISSION_TYPE.LRIG_EVOLUTION, 0, 1);

        SelectorData.MyData.IncreaseCurrency( CURRENCY.SP, -m_rateParam.cost_sp );
        SelectorData.MyData.AddItem( m_rateParam.req_item, -m_rateParam.amount );

        UINotificationCenter.Instance.PostNotification( NOTIFICATION.SCENE_CHANGE, SCENE_TYPE.UIEFEvolution );
        // Unlike the handler on the evolution screen, this one also pops the UI history after
        // posting the scene change.
        UIManager.Instance.PopHistory();
    }


}
