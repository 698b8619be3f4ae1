/*
 * Plays the new-card presentation. SetCardInfo must run first, because Show and both effect
 * coroutines index rarityLabels by the stored card's rarity. CT_ShowEffect runs the full sequence.
 * The skip path calls Show to put the result in its final pose, then CT_SkipShowEffect for the
 * short exit.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("NGUI Support/UI Button Click")]
public class UIGCNewCard : MonoBehaviour {
	public CardIllust cardIllust;
	public GradeCtrlExt rarity;
	public UITweenPlayer tweenCard;
	public UITweenPlayer tweenShine;
	public UITweenPlayer[] rarityLabels;

	public float skipTime;
	
	private CardBase m_card;

	Vector3 m_tempPos;
	
	void Awake() {
		m_tempPos = rarity.transform.localPosition;
	}
	
	public void SetCardInfo(CardBase cardBase)
	{
		m_card = cardBase;
		cardIllust.SetInfo(cardBase._cardType, cardBase._idx, cardBase._level, cardBase.SkillIdx, cardBase.SkillLevel
			, cardBase.IsWakeUped, cardBase.Rebirth);
		// The grade control is one-based, so a rarity with enum value 0 shows grade 1.
		rarity.Set((int)cardBase.Rarity + 1);
	}
	
	/// <summary>
	/// Puts the card, its rarity label and the grade widget straight into their shown pose, with
	/// the label at full scale and opacity, so the skip effect can start from there without the
	/// intro tweens.
	/// </summary>
	public void Show() {
		tweenCard.transform.localPosition = Vector3.zero;
		NGUITools.SetActive(rarityLabels[(int)m_card.Rarity].gameObject, true);
		rarityLabels[(int)m_card.Rarity].transform.localScale = Vector3.one;
		UISprite[] list = rarityLabels[(int)m_card.Rarity].GetComponentsInChildren<UISprite>(true);
		foreach (UISprite spr in list) spr.alpha = 1.0f;
		NGUITools.SetActive(rarity.gameObject, true);
		rarity.transform.localPosition = m_tempPos;
	}

	public IEnumerator CT_SkipShowEffect()
	{
		tweenShine.Play(20201, true);

		yield return new WaitForSeconds(1f);

		rarity.Play(20102);
		tweenCard.Play(20102, true);
		rarityLabels[(int)m_card.Rarity].Play(20102, true);
		yield return new WaitForSeconds(0.3f);
		NGUITools.SetActive(rarityLabels[(int)m_card.Rarity].gameObject, false);
	}
	
	public IEnumerator CT_ShowEffect()
	{
		tweenCard.Play(20101, true);
		// With skipTime at 1 the waits add up to 4.1 seconds. WaitForSeconds uses scaled time, so
		// at timeScale 5 the waits take about 0.82 real seconds.
		skipTime = 1.0f;
		
		NGUITools.SetActive(rarity.gameObject, false);
		rarity.transform.localPosition = m_tempPos;
		
		yield return new WaitForSeconds(skipTime * 0.5f);
		
		NGUITools.SetActive(rarity.gameObject, true);
		rarity.Play(20101);	
		
		// The sound name comes from the rarity value: 0 plays SE_033 and 2 plays SE_035.
		AudioController.Play(string.Format("SE_{0:D3}", (int)m_card.Rarity+33));		
		
		
		yield return new WaitForSeconds(skipTime * 0.3f);
				
		NGUITools.SetActive(rarityLabels[(int)m_card.Rarity].gameObject, true);
		rarityLabels[(int)m_card.Rarity].transform.localScale = Vector3.one;
		rarityLabels[(int)m_card.Rarity].Play(20101, true);
		
		yield return new WaitForSeconds(skipTime * 1.0f);
		
		rarityLabels[(int)m_card.Rarity].Play(20201, true);
		
		yield return new WaitForSeconds(skipTime * 1.0f);
		
		tweenShine.Play(20201, true);
		
		yield return new WaitForSeconds(skipTime * 1.0f);
		
		rarity.Play(20102);
		tweenCard.Play(20102, true);
		rarityLabels[(int)m_card.Rarity].Play(20102, true);
		yield return new WaitForSeconds(skipTime * 0.3f);
		NGUITools.SetActive(rarityLabels[(int)m_card.Rarity].gameObject, false);
	}

	public void OnClick() {
		Debug.Log("SkipClick");
		// Makes every scaled wait run five times faster. UIGatCha.CT_DrawCard sets timeScale back
		// to 1 once all cards are drawn, and _UnSkip also resets it.
		UnityEngine.Time.timeScale = 5.0f;
	}
}
