/*
 * Plays the spell or arts upgrade effect: a material image fuses, a flash reveals the card at its
 * new level beside its previous level, then a success or failure animation and the result popup
 * follow. EffectStart runs the full sequence as m_Effect; SkipEffect stops it and jumps to the
 * same ending in EffectEnd, which unlocks escape.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIEFSpellArts : UIScene
{
    public UITweenPlayer tpFussion;
    public UITweenPlayer tpResultCard;
    public UITweenPlayer tpFlash;
    public UITweenPlayer[] tpResults;    // 성공( 0 ), 실패( 1 )

    public ImageLoader ilMaterial;

    public GameObject goSuccess;
    public GameObject goSkip;
	public GameObject goOkBtn;

	public CardIllust m_curCard;
    public CardIllust m_resultCard;

	private bool m_isLeveluped;
    private Coroutine m_Effect;

	public override IEnumerator CR_LoadRes()
	{
		CardBase curCardBase = SelectorData.MyData.GetCard(SelectorData.MyData.SelectedCardDBIdx);
		// SPELL cards use one item texture and every other card type the other.
		if(curCardBase._cardType == CARD_TYPE.SPELL)
		{
            ilMaterial.LoadTexture("texture_item", "item_7");
		}
		else
		{
            ilMaterial.LoadTexture("texture_item", "item_8");
		}
		yield return new WaitForSeconds(0.2f);
	}

    public override void UpdateUI ()
    {
        base.UpdateUI ();

        UINotificationCenter.Instance.PostNotification(NOTIFICATION.CHANGE_BACKGROUND, 4);

        CardBase resultCardBase = SelectorData.MyData.GetCard (SelectorData.MyData.SelectedCardDBIdx);

        // 레벨 업을 했는지 체크
        m_isLeveluped = SelectorData.MyData.IncreasedLevel > 0;

        // The before card is drawn at level minus IncreasedLevel and the after card at the current
        // level, with the same skill, wake-up and rebirth values.
        m_curCard.SetInfo (resultCardBase._cardType, resultCardBase._idx, resultCardBase._level - SelectorData.MyData.IncreasedLevel, 
			resultCardBase.SkillIdx, resultCardBase.SkillLevel, resultCardBase.IsWakeUped, resultCardBase.Rebirth);
		m_resultCard.SetInfo(resultCardBase._cardType, resultCardBase._idx, resultCardBase._level, 
			resultCardBase.SkillIdx, resultCardBase.SkillLevel, resultCardBase.IsWakeUped, resultCardBase.Rebirth);

		// The fusion starts after a 0.5 second delay.
		m_Effect = StartCoroutine(EffectStart(0.5f));

		// Escape stays locked until the effect, played or skipped, finishes.
		UINotificationCenter.Instance.PostNotification (NOTIFICATION.LOCK_ESCAPE, true);
    }

    /// <summary>
    /// Jumps straight to the result that m_isLeveluped chooses.
    /// </summary>
    private void _OnSkip()
    {
        StartCoroutine(SkipEffect());
    }

    private IEnumerator SkipEffect ()
    {
        // 스킵 라벨 끄고
        NGUITools.SetActive(goSkip, false);
        
        // The flash starts first; the running sequence is stopped 0.05 seconds later, then the
        // result card and success mark are shown as at the end of a full play.
        NGUITools.SetActive(tpFlash.gameObject, true);
        tpFlash.Play(10101, true);
                
        yield return new WaitForSeconds(0.05f);

        // StopCoroutine needs m_Effect, which is set in UpdateUI, so skipping relies on UpdateUI
        // having run.
        StopCoroutine(m_Effect);
        NGUITools.SetActive(tpResultCard.gameObject, true);
        NGUITools.SetActive (goSuccess, m_isLeveluped);
        yield return StartCoroutine(EffectEnd());
    }

    private IEnumerator EffectStart (float startDelay)
    {
        // OK, result card and fusion start hidden; the skip control stays visible until the result
        // card tween ends.
        NGUITools.SetActive(goOkBtn, false);
        NGUITools.SetActive(tpResultCard.gameObject, false);
        NGUITools.SetActive(tpFussion.gameObject, false);
        yield return new WaitForSeconds(startDelay);

        NGUITools.SetActive(tpFussion.gameObject, true);
        tpFussion.Play(10101, true);
        // Each wait uses the tween's own duration for the played id, so the next step starts when
        // it ends.
        yield return new WaitForSeconds(tpFussion.GetDuration(10101));
        NGUITools.SetActive(tpFussion.gameObject, false);

        NGUITools.SetActive(tpFlash.gameObject, true);
        tpFlash.Play(10101, true);
        yield return new WaitForSeconds(0.05f);

        NGUITools.SetActive(tpResultCard.gameObject, true);
        NGUITools.SetActive (goSuccess, m_isLeveluped);
        tpResultCard.Play(10201, true);

        yield return new WaitForSeconds(tpResultCard.GetDuration(10201));
        NGUITools.SetActive(goSkip, false);
        yield return StartCoroutine(EffectEnd());
    }

    /// <summary>
    /// Plays the result that m_isLeveluped chooses, then shows the result popup and OK; the played
    /// effect and the skip both end here.
    /// </summary>
    private IEnumerator EffectEnd ()
    {
        int resultIdx = m_isLeveluped ? 0 : 1;

        NGUITools.SetActive(tpResults[resultIdx].gameObject, true);
        tpResults[resultIdx].Play(10101, true);

        yield return new WaitForSeconds(tpResults[resultIdx].GetDuration(10101));
        NGUITools.SetActive(tpResults[resultIdx].gameObject, false);

        // In the tutorial the first-in script starts with "Arts" for ARTS cards and "Spell" for
        // any other type, before the result popup opens.
        if (TutorialMng.IsProgressing)
        {
            CardBase resultCardBase = SelectorData.MyData.GetCard (SelectorData.MyData.SelectedCardDBIdx);
            UIPopUpFirstInScript popup = UIManager.Instance.GetPopupUI<UIPopUpFirstInScript>();
            if(resultCardBase._cardType == CARD_TYPE.ARTS)
            {
                popup.StartFirstIn("Arts", 46);
            }
            else
            {
                popup.StartFirstIn("Spell", 46);
            }            
		}

        UIManager.Instance.OpenPopupUI<UICMPUpgradeResult>();
        NGUITools.SetActive(goOkBtn, true);
		UINotificationCenter.Instance.PostNotification (NOTIFICATION.LOCK_ESCAPE, false);
    }
}
