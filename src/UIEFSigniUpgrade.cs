/*
 * Upgrade result scene for a card. UpdateUI shows the selected card at its stats before the
 * upgrade, by subtracting the recorded level and skill level gains, fills the material slots,
 * locks escape and starts EffectStart. EffectStart runs the whole sequence in order: main card,
 * materials, flash, result card, result label, experience bar, optional result popup and OK
 * button. Only after all of that does it remove the material cards from the player's data. _OnSkip
 * sets a flag that only CT_LvProgressEffect reads, so skipping shortens only the experience bar.
 */
using UnityEngine;
using System.Collections;

public class UIEFSigniUpgrade : UIScene
{
    public UITweenPlayer tpResultCard;
    public UITweenPlayer tpFlash;
    public UITweenPlayer[] tpResults;

    public UITweenPlayer twMainCard;
    public UITweenPlayer[] twMaterials;
    public UITweenPlayer twLevelUp;

    public UIProgressBar progExp;

    public CardIllust mainCard;
    public CardIllust resultCard;
    /// <summary>
    /// Needs at least as many slots as there are material cards, since the fill loop and the tween
    /// loops index by material position.
    /// </summary>
    public CardIllust[] materials;

    public GameObject goSuccess;
    public GameObject goSkip;
    public GameObject goOkBtn;

    private bool m_isSkip = false;
    private CardBase m_cardBase;
    private Coroutine m_Effect = null;

    private int m_expCur;
    private int m_expResult;
    private int m_expPreMax;
    private int m_expCurMax;
    private int m_curLevel;

    public override void UpdateUI()
    {
        base.UpdateUI();
        
        UINotificationCenter.Instance.PostNotification( NOTIFICATION.CHANGE_BACKGROUND, 4 );

        m_cardBase = SelectorData.MyData.GetCard( SelectorData.MyData.SelectedCardDBIdx );

        // Both cards start at the pre-upgrade level and skill level; resultCard is raised step by
        // step in CT_LvProgressEffect.
        mainCard.SetInfo(  m_cardBase._cardType, m_cardBase._idx, m_cardBase._level - SelectorData.MyData.IncreasedLevel, m_cardBase.SkillIdx, m_cardBase.SkillLevel - SelectorData.MyData.IncreasedSkillLevel, m_cardBase.IsWakeUped, m_cardBase.Rebirth );
        resultCard.SetInfo( m_cardBase._cardType, m_cardBase._idx, m_cardBase._level - SelectorData.MyData.IncreasedLevel, m_cardBase.SkillIdx, m_cardBase.SkillLevel - SelectorData.MyData.IncreasedSkillLevel, m_cardBase.IsWakeUped, m_cardBase.Rebirth );
        int idx = 0;
        foreach( var iter in SelectorData.MyData.MaterialCards )
        {
            var card = SelectorData.MyData.GetCard( iter );
            materials[idx].SetInfo( card );
            ++idx;
        }

        m_isSkip = false;

        m_Effect = StartCoroutine( EffectStart() );

        UINotificationCenter.Instance.PostNotification( NOTIFICATION.LOCK_ESCAPE, true );
    }

    void _OnSkip()
    {
        m_isSkip = true;

        NGUITools.SetActive( goSkip, false );
    }

    IEnumerator EffectStart()
    {
        twMainCard.Play( 10101, true );
        yield return new WaitForSeconds( twMainCard.GetDuration( 10101 ) );

        for( int i = 0; i < SelectorData.MyData.MaterialCards.Count; ++i )
        {
            // Materials start in pairs: a 0.2 s pause follows each odd index, so with 5 materials
            // the pauses come after items 1 and 3.
            NGUITools.SetActive( twMaterials[i].gameObject, true );
            twMaterials[i].Play( 10101, true );
            if( i % 2 == 1 )
                yield return new WaitForSeconds( 0.2f );
        }
        yield return new WaitForSeconds( 0.3f );

        for( int i = 0; i < SelectorData.MyData.MaterialCards.Count; ++i )
            twMaterials[i].Play( 10102, true );
        // The first material's duration stands for all of them, since they all play the same tween
        // together.
        yield return new WaitForSeconds( twMaterials[ 0 ].GetDuration( 10102 ) );

        NGUITools.SetActive( twMainCard.gameObject, false );
        for( int i = 0; i < SelectorData.MyData.MaterialCards.Count; ++i )
            NGUITools.SetActive( twMaterials[i].gameObject, false );

        NGUITools.SetActive( tpFlash.gameObject, true );
        tpFlash.Play( 10101, true );

        yield return new WaitForSeconds( 0.05f );

        NGUITools.SetActive( tpResultCard.gameObject, true );
        // The success object is shown when UpgradeResult is 2 or more.
        NGUITools.SetActive( goSuccess, SelectorData.MyData.UpgradeResult >= 2 );

        tpResultCard.Play( 10201, true);
        yield return new WaitForSeconds( tpResultCard.GetDuration( 10201 ) );

        // UpgradeResult indexes tpResults, so the array needs an entry for each possible result
        // value.
        NGUITools.SetActive( tpResults[ SelectorData.MyData.UpgradeResult ].gameObject, true );
        tpResults[ SelectorData.MyData.UpgradeResult ].Play( 10101, true );
        yield return new WaitForSeconds( tpResults[ SelectorData.MyData.UpgradeResult ].GetDuration( 10101 ) );
        NGUITools.SetActive( tpResults[ SelectorData.MyData.UpgradeResult ].gameObject, false );

        // Skip is offered only while the experience bar runs.
        NGUITools.SetActive( goSkip, true );

        NGUITools.SetActive( progExp.gameObject, true );

        yield return StartCoroutine( CT_LvProgressEffect() );

        NGUITools.SetActive( progExp.gameObject, false );

        NGUITools.SetActive( goSkip, false );

        yield return new WaitForSeconds( 0.1f );

        NGUITools.SetActive( twLevelUp.gameObject, false );

        if( SelectorData.MyData.IncreasedLevel > 0 )
        {
            UIManager.Instance.OpenPopupUI<UICMPUpgradeResult>();
        }

        NGUITools.SetActive( goOkBtn, true );

        // Materials are removed from the data only after the animation, so the earlier GetCard
        // calls on them still find the cards.
        foreach ( var dbIdx in SelectorData.MyData.MaterialCards )
        {
            var delCard = SelectorData.MyData.GetCard( dbIdx );

            if ( delCard.IsMaterialSign )
            {
                MissionManager.UpdateMission( MISSION_TYPE.SIGN_UPGRADE_SP, 0, 1 );
            }

            SelectorData.MyData.RemoveCard( dbIdx );
        }

        if (TutorialMng.IsProgressing)
        {
            UIPopUpFirstInScript popup = UIManager.Instance.GetPopupUI<UIPopUpFirstInScript>();
            popup.StartFirstIn("Sign", 61);
        }

        UINotificationCenter.Instance.PostNotification( NOTIFICATION.LOCK_ESCAPE, false );
    }

    IEnumerator CT_LvProgressEffect()
    {
        // Starts from the level before the upgrade; m_expResult is the experience after it.
        m_expCur = m_cardBase.Exp - SelectorData.MyData.IncreasedExp;
        m_expResult = m_cardBase.Exp;
        m_curLevel = m_cardBase._level - SelectorData.MyData.IncreasedLevel;
        CalculateMax( m_curLevel, out m_expPreMax, out m_expCurMax );

        float elapsedTime = 0.0f;
        // The first fill time scales with the empty part of the bar and is kept between 0.1 and
        // 0.5 s. For example, a bar at 0.4 gives 0.3 s.
        float time = Mathf.Clamp( (1.0f - progExp.value) * 0.5f, 0.1f, 0.5f );

        while( true )
        {
            // Skipping jumps the result card to its final stats; the flag is checked before the
            // frame wait, so it takes effect within one frame.
            if( m_isSkip == true )
            {
                resultCard.SetInfo( m_cardBase._cardType, m_cardBase._idx, m_cardBase._level, m_cardBase.SkillIdx, m_cardBase.SkillLevel, m_cardBase.IsWakeUped, m_cardBase.Rebirth );
                break;
            }

            yield return null;
            elapsedTime += Time.deltaTime;
            // Experience moves from this level's threshold toward the next threshold over time,
            // not from the card's own starting value.
            m_expCur = (int)Mathf.Lerp( m_expPreMax, m_expCurMax, Mathf.Clamp01( elapsedTime / time ) );

            // Reaching the next threshold counts a level, plays the level-up tweens and redraws
            // the card at the new level. Each later level then takes a fixed 0.5 s.
            if( m_expCur >= m_expCurMax )
            {
                m_expCur = m_expCurMax;
                ++m_curLevel;

                NGUITools.SetActive( twLevelUp.gameObject, true );
                twLevelUp.Play( 10101, true );


                resultCard.SetInfo( m_cardBase._cardType, m_cardBase._idx, m_curLevel, m_cardBase.SkillIdx, m_cardBase.SkillLevel, m_cardBase.IsWakeUped, m_cardBase.Rebirth );
                tpResultCard.Play( 10202, true );

                elapsedTime = 0.0f;
                time = 0.5f;

                progExp.value = 1.0f;

                yield return new WaitForSeconds( 0.1f );

                CalculateMax( m_curLevel, out m_expPreMax, out m_expCurMax );

                // -1 means there is no data row for the next level, which ends the climb.
                if( m_expCurMax == -1 ) break;
            }

            // Example: with thresholds 100 and 200 and a result of 150, the loop stops once the
            // value reaches 150.
            if( m_expCur >= m_expResult )
                break;

            progExp.value = (m_expCur - m_expPreMax) / (float)(m_expCurMax - m_expPreMax);
        }

        // Sets the bar to the exact final fraction, (150 − 100) / (200 − 100) = 0.5 in the example
        // above, whether the loop ended normally or by skip.
        progExp.value = (m_expResult - m_expPreMax) / (float)(m_expCurMax - m_expPreMax);
    }

    void CalculateMax( int level, out int preMax, out int curMax )
    {
        // Experience rows are looked up by level and by a key built from the card's rarity.
        string rarity = "SIGN_" + m_cardBase.Rarity.ToString();

        var param1 = SelectorDB.Instance.GetParam<Exp_Data_Param>( level, rarity );
        var param2 = SelectorDB.Instance.GetParam<Exp_Data_Param>( level + 1, rarity );

        preMax = param1.needexp;
        // preMax is the experience needed for the given level; curMax is the amount for the next
        // level, or -1 when no row exists for it.
        curMax = (param2 == null) ? -1 : param2.needexp;
    }
}
