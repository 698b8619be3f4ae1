/*
 * Builds the result popup shown after an upgrade by reading flags from SelectorData.MyData. It
 * shows exactly one outcome panel and the matching unit or spell detail view, then clears those
 * flags so the next opening starts from zero. The flags must be set before the popup opens.
 */
using UnityEngine;

public class UICMPUpgradeResult : UIPopUp
{
    /// <summary>
    /// The values index goResults, so the array order must match: element 0 for WAKEUP through
    /// element 4 for FAILED.
    /// </summary>
    public enum RESULT
    {
        WAKEUP = 0,
        LEVEL_UP,
        BREAKLIMIT,
        EVOLUTION,
        FAILED,

    }
    public CardIllust cardIllust;
    public GameObject[] goResults;
    public UICMPLvUpUnit unitLvUp;
    public UICMPLvUpSpell spellLvUp;

    public override void UpdateUI()
    {
        base.UpdateUI();

        CardBase cardBase = SelectorData.MyData.GetCard( SelectorData.MyData.SelectedCardDBIdx );
        if( cardBase == null )
            return;

        cardIllust.SetInfo( cardBase._cardType,
                            cardBase._idx, 
                            cardBase._level,
                            cardBase.SkillIdx, 
                            cardBase.SkillLevel, 
                            cardBase.IsWakeUped,
                            cardBase.Rebirth );


        // Every outcome panel is hidden first so that only one stays visible.
        foreach( GameObject go in goResults )
        {
            NGUITools.SetActive( go, false );
        }

        // Checks run in priority order: a level gain beats evolution, which beats rebirth, and
        // with none set the FAILED panel shows. WAKEUP is never chosen here.
        if( SelectorData.MyData.IncreasedLevel > 0 ||
            SelectorData.MyData.IncreasedSkillLevel > 0 )
        {
            NGUITools.SetActive( goResults[(int)RESULT.LEVEL_UP], true );
        }
        else if( SelectorData.MyData.Evolution )
        {
            NGUITools.SetActive( goResults[(int)RESULT.EVOLUTION], true );
        }
        else if( SelectorData.MyData.Rebirth )
        {
            NGUITools.SetActive( goResults[(int)RESULT.BREAKLIMIT], true );
        }
        else
        {
            NGUITools.SetActive( goResults[(int)RESULT.FAILED], true );
        }

        // Card types other than these four leave both detail views in their previous state.
        switch( cardBase._cardType )
        {
            case CARD_TYPE.RULIGU:
            case CARD_TYPE.SHIGUNI:
                NGUITools.SetActive( spellLvUp.gameObject, false );
                NGUITools.SetActive( unitLvUp.gameObject, true );

                unitLvUp.Setinfo( cardBase );
                break;

            case CARD_TYPE.ARTS:
            case CARD_TYPE.SPELL:
                NGUITools.SetActive( spellLvUp.gameObject, true );
                NGUITools.SetActive( unitLvUp.gameObject, false );

                spellLvUp.Setinfo( cardBase );
                break;
        }

        // The flags are reset after display, so reopening without new flags shows FAILED.
        SelectorData.MyData.IncreasedLevel = 0;
        SelectorData.MyData.IncreasedSkillLevel = 0;
        SelectorData.MyData.Evolution = false;
        SelectorData.MyData.Rebirth = false;
    }

    public override void DisableUI()
    {
        
    }
}
