/*
 * Spends ENA to level the selected Lrig while the player holds a button. Pressing starts a
 * coroutine that animates ENA flowing into the experience bar one level at a time, and releasing
 * stops it and sends the amount used so far. _UpdateEnaInfo rebuilds the per-level experience
 * window from the card's total experience and runs again after every server reply. The coroutine
 * and _SendPacket share m_totalUingEna and m_usingEna, whose sum is the amount requested. In the
 * tutorial the ENA pool is fixed, the result is applied locally and no packet is sent.
 */
using UnityEngine;
using System.Collections;

public class UICMRuliguUpgrade : UIBase
{
    public CardIllust cardLrig;
    public UIProgressBar progressBar;
    public UILabel labelRemainedEna;
    public UILabel labelUsedEna;
    public UITweenPlayer levelUpTween;
    public UITweener cardTween;

    private CardBase m_cardBase;
    
    /// <summary>
    /// ENA available to spend.
    /// </summary>
    private long m_totalEna;
    /// <summary>
    /// ENA poured into the level currently being filled.
    /// </summary>
    private long m_usingEna;
    /// <summary>
    /// ENA already committed to levels completed during this press; added to m_usingEna, it gives
    /// the amount the request sends.
    /// </summary>
    private long m_totalUingEna;
    /// <summary>
    /// ENA still needed to finish the current level, which is the bar's end point.
    /// </summary>
    private long m_limitEna;

    /// <summary>
    /// Experience already earned inside the current level, measured from the previous level's
    /// threshold.
    /// </summary>
    private int m_expCur;
    private int m_expMax;
    /// <summary>
    /// Level cap for the card's rarity; the coroutine stops when the preview reaches it.
    /// </summary>
    private int m_limitLvUp;
    public float usingSpeed = 10f;

    /// <summary>
    /// Levels gained so far in the preview during one press.
    /// </summary>
    private int m_increasedLv;

    public override void UpdateUI()
    {
        UINotificationCenter.Instance.PostNotification( NOTIFICATION.SHOW_TITLE, true, SYSTEM_STRING.LRIG_UPGRADE, true );
        UINotificationCenter.Instance.PostNotification( NOTIFICATION.CHANGE_BACKGROUND, SkyType.Skin );

        m_cardBase = SelectorData.MyData.GetCard( SelectorData.MyData.SelectedCardDBIdx );
    
        cardLrig.SetInfo( CARD_TYPE.RULIGU, 
                          m_cardBase._idx, 
                          m_cardBase._level, 
                          m_cardBase.SkillIdx,
                          m_cardBase.SkillLevel,
                          m_cardBase.IsWakeUped, 
                          m_cardBase.Rebirth );

        _UpdateEnaInfo();
    }

    /// <summary>
    /// Called with true on press and false on release; a release always reaches _SendPacket, even
    /// when no coroutine ran.
    /// </summary>
    private void _OnLrigUpgrade( bool isPress )
    {
        if( isPress )
        {
            if( m_cardBase.IsMaxLevel == false )
            {
                StartCoroutine( CT_UsingEna() );
            }
        }
        else
        {
            _SendPacket();
        }
    }
    
            
    private IEnumerator CT_UsingEna()
    {
        float elapsedTime = 0;
        // The fill duration scales with the empty part of the bar, clamped to 0.1–0.5 s; a bar at
        // 0.4 gives 0.6 × 0.5 = 0.3 s.
        float time = Mathf.Clamp( ( 1 - progressBar.value ) * 0.5f, 0.1f, 0.5f );
        m_totalUingEna = 0;
        m_increasedLv = 0;

        while(true)
        {
            yield return null;
            elapsedTime += Time.deltaTime;

            // Rises linearly from 0 to m_limitEna over the duration and is truncated to int.
            m_usingEna = (int)Mathf.Lerp( 0, m_limitEna, Mathf.Clamp01( elapsedTime / time ) );

                
            // Level complete: it is counted, the level-up effect plays, and the card is redrawn at
            // the previewed level.
            if( m_usingEna >= m_limitEna )
            {
                m_usingEna = m_limitEna;
                m_increasedLv++;

                NGUITools.SetActive( levelUpTween.gameObject, true );
                levelUpTween.Play( ePlaySoundType.PST_10101_Play_Sound_System_LevelUP );
                cardTween.ResetToBeginning();
                cardTween.PlayForward();

                cardLrig.SetInfo( CARD_TYPE.RULIGU, 
                                  m_cardBase._idx, 
                                  m_cardBase._level + m_increasedLv, 
                                  m_cardBase.SkillIdx,
                                  m_cardBase.SkillLevel,
                                  m_cardBase.IsWakeUped, 
                                  m_cardBase.Rebirth );

                // Reaching the rarity's cap ends the fill without rolling over into another level.
                if( m_limitLvUp == m_cardBase._level + m_increasedLv )
                {
                    if( TutorialMng.IsProgressing )
                    {
                        _OnTutorial();
                    }

                    break;
                }

                // Rollover: this level's ENA is banked and the next window is the difference
                // between cumulative thresholds; thresholds of 1500 and 1000 give a window of 500,
                // filled from 0 in a fixed 0.5 s.
                m_totalUingEna += m_usingEna;                
                m_limitEna = m_expMax = UIUtil.GetNextLvExp( CARD_TYPE.RULIGU,
                                                             m_cardBase._level + m_increasedLv,
                                                             m_cardBase.Rarity ) - UIUtil.GetNextLvExp( CARD_TYPE.RULIGU,
                                                                                                       m_cardBase._level + m_increasedLv - 1,
                                                                                                       m_cardBase.Rarity );
                    
                m_usingEna = 0;
                
                m_expCur = 0;

                progressBar.value = 0;

                elapsedTime = 0;

                time = 0.5f;

                // In the tutorial only one level is gained before the local result runs.
                if( TutorialMng.IsProgressing )
                {
                    _OnTutorial();
                    break;
                }
            }

            // Running out of ENA clamps this level's share to what remains and stops; with 800
            // total, 600 banked and 300 in progress, m_usingEna becomes 200.
            if( m_totalEna <= m_totalUingEna + m_usingEna )
            {
                m_usingEna = m_totalEna - m_totalUingEna;
                break;
            }

            // labelUsedEna shows the ENA still needed for the current level, not the amount used.
            labelRemainedEna.text = (m_totalEna - ( m_totalUingEna + m_usingEna )).ToString();
            labelUsedEna.text = (m_limitEna - m_usingEna).ToString();
            progressBar.value = (float)( m_expCur + m_usingEna ) / (float)m_expMax;
        }

        // A final refresh makes the labels and the bar match the clamped values after the loop
        // exits.
        progressBar.value = (float)( m_expCur + m_usingEna ) / (float)m_expMax;
        labelRemainedEna.text = (m_totalEna - ( m_totalUingEna + m_usingEna )).ToString();
        labelUsedEna.text = (m_limitEna - m_usingEna).ToString();
    }

    private void _SendPacket()
    {
        if( TutorialMng.IsProgressing )
            return;

        // Stops the fill coroutine so the amounts no longer change while the request is built.
        StopAllCoroutines();

        if( m_cardBase.IsMaxLevel )
        {
            UIManager.Instance.Message(SYSTEM_STRING.STRENGTH, SYSTEM_STRING.CANT_UPGRADE, MSG_BOX_TYPE.NOTICE, null);
            return;
        }

        // A tap released before any frame added ENA sends nothing.
        if( m_totalUingEna + m_usingEna > 0 )
        {
            NetManager.Instance.Send( eReq.BuildUpLrig, 
                                      _ResResult, 
                                      m_totalUingEna + m_usingEna,
                                      SelectorData.MyData.SelectedCardDBIdx );
        }
    }

    private void _OnTutorial()
    {
        // Applies a success locally: it sets IncreasedLevel so the result popup shows a level-up,
        // and writes fixed values into the card fetched with long.MinValue before recalculating
        // its stats.
        SelectorData.MyData.IncreasedLevel = 1;
        RuliguCard card = SelectorData.MyData.GetCard( long.MinValue ) as RuliguCard;
        card._level++;
        card._exp = 1700625;
        card.CalulateUnitStatus();
            
        UIManager.Instance.OpenPopupUI<UICMPUpgradeResult>();
        UINotificationCenter.Instance.PostNotification( NOTIFICATION.FIRSTIN_EVENT, UIPopUpFirstInScript.WAIT_EVENT.FILL_ENA );
    }

    private void _ResResult( int result )
    {
        // Both branches refresh the ENA display from card data; only a success counts the mission
        // and may open the result popup.
        if( result != 0 )
        {
            _UpdateEnaInfo();
            return;
        }
        _UpdateEnaInfo();

        MissionManager.UpdateMission(MISSION_TYPE.LRIG_UPGRADE, 0, 1);

        // The result popup opens only when IncreasedLevel is above zero, so ENA that did not
        // complete a level shows no popup.
        if( SelectorData.MyData.IncreasedLevel > 0 )
        {
            UIManager.Instance.OpenPopupUI<UICMPUpgradeResult>();
        }
    }

    private void _UpdateEnaInfo()
    {
        int expGrowth = 0;

        // Thresholds are treated as cumulative, and the previous level's value is subtracted
        // below; level 3 with thresholds 1500 and 1000 and Exp 1200 gives m_expMax 500, m_expCur
        // 200 and m_limitEna 300.
        m_expMax = UIUtil.GetNextLvExp( CARD_TYPE.RULIGU, m_cardBase._level, m_cardBase.Rarity );
        m_expCur = m_cardBase.Exp;
        m_limitLvUp = UIUtil.GetMaxLevel( CARD_TYPE.RULIGU, m_cardBase.Rarity, 0 );

        if( TutorialMng.IsProgressing )
        {
            m_totalEna = 10000000;
        }
        else
        {
            m_totalEna = SelectorData.MyData.GetCurrency( CURRENCY.ENA );
        }

        m_usingEna = 0;

        labelRemainedEna.text = m_totalEna.ToString();

        // Level 1 subtracts nothing, so its window starts at zero experience.
        if( m_cardBase._level > 1 )
        {
            expGrowth = UIUtil.GetNextLvExp( CARD_TYPE.RULIGU, m_cardBase._level-1, m_cardBase.Rarity );
        }

        m_expMax -= expGrowth;
        m_expCur -= expGrowth;
               
        m_limitEna = m_expMax - m_expCur;
            
        // At max level the remaining label shows a dash instead of a number.
        if( m_cardBase.IsMaxLevel )
        {
            labelUsedEna.text = "-";
        }
        else
        {
            labelUsedEna.text = m_limitEna.ToString();
        }
            
        progressBar.value = (float)m_expCur / (float)m_expMax;
    }

    public override void DisableUI()
    { 
        NGUITools.SetActive( levelUpTween.gameObject, false );

        m_cardBase = null;

        // The result popup is closed if it is still open when this screen hides.
        UICMPUpgradeResult scr = UIManager.Instance.GetPopupUI<UICMPUpgradeResult>();
        if( scr.gameObject.activeSelf )
        {
            scr.CloseUI();
        }
        
    }
}
