/*
 * Runs the card draw screen as a state machine over SelectorData.MyData.gatChaCards. UpdateUI lays
 * out the cards and resets the state to READY. _OnOpen plays the pack opening, which chains into
 * CT_ShowCardList and ends in DRAW_CARD. _OnSelectCard takes a card's database index and starts
 * CT_DrawCard. That goes through DRAW_CARD_EVENT and, for an uncollected card, NEW_CARD_EVNET with
 * the UIGCNewCard presentation, then returns to DRAW_CARD or ends in GATCHA_END. isPause is read
 * by each card's GaChaAutoPlay to hold its auto-flip counter. StartSkip, isAllSkip and
 * Time.timeScale drive skipping the remaining cards.
 */
using UnityEngine;
using System.Collections;

public class UIGatCha : UIScene
{
	public UIGCNewCard newCardResult;
	public UITexture bgTexture;
	public Texture2D[] texBgs = new Texture2D[3];
	public UITweenPlayer cardTweenPlayer;
	public UITweenPlayer helperTweenPlayer;
	public UITweenPlayer screenFader;
	public GatChaCard[] cardObjs = new GatChaCard[7];
	public GameObject gatChaCardParent;
	public UISprite[] cardBacks = new UISprite[7];
	
	public Transform[] startPos;
	public float[] gap;
	public float[] scale;
	
	public enum GATCHA_GRADE
	{
		SILVER,
		GOLD,
		RAINBOW,
		
		NUM,
	}
	
	public enum GATCHA_STATE
	{
		READY,
		OPEN_CARD_PACK,
		DRAW_CARD,
		DRAW_CARD_EVENT,
		NEW_CARD_EVNET,
		GATCHA_END,
	}
	
	private GATCHA_STATE m_curState;
	
	public UISprite[] cardPackSprites = new UISprite[2];
	
	private float m_maxDuration;
	
	public bool isPause;
	public GameObject goSkipBtn;
	public bool isAllSkip;
	public bool StartSkip;
	public UITweenPlayer cardBottomUp;
	public GameObject goOkBtn;
	public GameObject cardTweenFirst;
	
	bool m_isSkip;
	
	public override void UpdateUI()
	{
		base.UpdateUI();
		UINotificationCenter.Instance.PostNotification(NOTIFICATION.CHANGE_BACKGROUND, -1);
		
		NGUITools.SetActive(goSkipBtn, false);
        
        // The highest rarity among the drawn cards picks the background. Cards fill cardBacks and
        // cardObjs in draw order, so the list must not hold more cards than those arrays.
        RARITY highestRare = RARITY.NORMAL;
        int cIdx = 0;
        foreach (CardBase cardObj in SelectorData.MyData.gatChaCards) {
            if (highestRare < cardObj.Rarity)
            	highestRare = cardObj.Rarity;
			
			if(cardObj._cardType == CARD_TYPE.NORMAL || cardObj._cardType == CARD_TYPE.ARTS) {
				cardBacks[cIdx].spriteName = "Gacha_card_white";
			} else {
				cardBacks[cIdx].spriteName = "Gacha_card_black";
			}
            
            cardObjs[cIdx++].SetCardInfo(cardObj);
        }
        
		GATCHA_GRADE gradeTex = GATCHA_GRADE.SILVER;
		
		// With SP currency the background stays SILVER whatever the rarity. Other currencies map
		// NORMAL to SILVER, RARE to GOLD, and UNIQUE or LEGEND to RAINBOW, and that value indexes
		// texBgs.
		if(SelectorData.MyData.gatChaType == CURRENCY.SP) {
			cardPackSprites[0].spriteName = "Gacha_package022";
			cardPackSprites[1].spriteName = "Gacha_package021";
			cardPackSprites[2].spriteName = "Gacha_package022";
			cardPackSprites[3].spriteName = "Gacha_package021";
		} else {
			switch (highestRare) {
			case RARITY.NORMAL:
				gradeTex = GATCHA_GRADE.SILVER;
				break;
			case RARITY.RARE:
				gradeTex = GATCHA_GRADE.GOLD;
				break;
			case RARITY.UNIQUE:
			case RARITY.LEGEND:
				gradeTex = GATCHA_GRADE.RAINBOW;
				break;
			}
			cardPackSprites[0].spriteName = "Gacha_package012";
			cardPackSprites[1].spriteName = "Gacha_package011";
			cardPackSprites[2].spriteName = "Gacha_package012";
			cardPackSprites[3].spriteName = "Gacha_package011";
		}
		
		bgTexture.mainTexture = texBgs[(int)gradeTex];
		
		float duration = 0.0f;
		float dDur = 0.05f;
		Vector3 pos = Vector3.zero;
		// Each card is placed 1000 units above its slot, with a tween that drops it in 0.05
		// seconds after the previous card. Counts other than 1, 3 and 7 get no layout and leave
		// duration at 0.
		Vector3 hiddenPos = new Vector3(0, -1000, 0);
		Vector3 targetPos = Vector3.zero;
		switch (SelectorData.MyData.gatChaCards.Count) {
		case 1:
		{
			cardObjs[0].SetScale(new Vector3(scale[0], scale[0], 1));
			cardObjs[0].transform.localPosition = startPos[0].localPosition - hiddenPos;
			
			cardObjs[0].SetShowingTweenValue(duration, hiddenPos, startPos[0].localPosition, 0.5f);
			cardObjs[0].SetWaitTime(1.4f);
			duration += dDur;
		}
			break;
		case 3:
		{
			for (int i = 0; i < 3; i++) {
				cardObjs[i].SetScale(new Vector3(scale[1], scale[1], 1));
				targetPos = startPos[1].localPosition + new Vector3(gap[1] * i, 0);
				cardObjs[i].transform.localPosition = targetPos - hiddenPos;
				
				cardObjs[i].SetShowingTweenValue(duration, hiddenPos, targetPos, 0.5f);
				// In a three-card draw the auto-flip delays are 1.4, 2.8 and 4.2 seconds, from
				// left to right.
				cardObjs[i].SetWaitTime(1.4f * (i + 1));
				duration += dDur;
			}
		}
			break;
		case 7:
		{
			for (int i = 0; i < 3; i++) {
				cardObjs[i].SetScale(new Vector3(scale[3], scale[3], 1));
				targetPos = startPos[3].localPosition + new Vector3(gap[3] * i, 0);
				cardObjs[i].transform.localPosition = targetPos - hiddenPos;
				cardObjs[i].SetShowingTweenValue(duration, hiddenPos, targetPos, 0.5f);
				// In a seven-card draw this upper row waits 7.0, 8.4 and 9.8 seconds. It therefore
				// flips after the lower row, which waits 1.4, 2.8, 4.2 and 5.6.
				cardObjs[i].SetWaitTime(1.4f * (i + 5));
				duration += dDur;
			}
			for (int i = 3; i < 7; i++) {
				cardObjs[i].SetScale(new Vector3(scale[2], scale[2], 1));
				targetPos = startPos[2].localPosition + new Vector3(gap[2] * (i - 3), 0);
				cardObjs[i].transform.localPosition = targetPos - hiddenPos;
				cardObjs[i].SetShowingTweenValue(duration, hiddenPos, targetPos, 0.5f);
				cardObjs[i].SetWaitTime(1.4f * (i - 2));
				duration += dDur;
			}
		}
			break;
		}
		
		// After seven cards duration is 0.35, and CT_ShowCardList waits that long before it allows
		// draws.
		m_maxDuration = duration;
		
		for (int i = 0; i < SelectorData.MyData.gatChaCards.Count; i++) {
			NGUITools.SetActive(cardObjs[i].gameObject, true);
			NGUITools.SetActive(cardBacks[i].gameObject, true);
		}
		// Unused slots and backs are hidden, so only as many cards as were drawn appear.
		for (int i = SelectorData.MyData.gatChaCards.Count; i < cardObjs.Length; i++) {
			NGUITools.SetActive(cardObjs[i].gameObject, false);
			NGUITools.SetActive(cardBacks[i].gameObject, false);
		}
		NGUITools.SetActive(gatChaCardParent, false);
		NGUITools.SetActive(newCardResult.gameObject, false);
		NGUITools.SetActive(goOkBtn, false);
		m_curState = GATCHA_STATE.READY;
		AudioController.PlayMusic("bgm_003");
		// Escape stays locked until OnOk releases it.
		UINotificationCenter.Instance.PostNotification(NOTIFICATION.LOCK_ESCAPE, true);
	}
	
	public override void DisableUI()
	{
		SelectorData.MyData.gatChaCards.Clear();
		if(TutorialMng.IsProgressing) {
			AudioController.PlayMusic("bgm_005");
		}
		else {
			AudioController.PlayMusic("bgm_002");
		}
	}
	
	void _OnOpen()
	{
		m_curState = GATCHA_STATE.OPEN_CARD_PACK;
		StartCoroutine(CT_OpenEffect());
	}
	
	IEnumerator CT_OpenEffect()
	{
		NGUITools.SetActive(helperTweenPlayer.gameObject, false);

		if (!cardTweenPlayer.gameObject.activeSelf)
		{
			cardTweenFirst.gameObject.SetActive(false);
			cardTweenPlayer.gameObject.SetActive(true);
		}
		
		yield return new WaitForSeconds(0.6f);
		
		AudioController.Play("SE_030");
		yield return new WaitForSeconds(0.46f);
		
		// One sound plays per card, 0.1 seconds apart, so a seven-card pack adds 0.7 seconds
		// before the fade.
		for (int i = 0; i < SelectorData.MyData.gatChaCards.Count; i++) {
			AudioController.Play("SE_031");
			yield return new WaitForSeconds(0.1f);
		}
		
		NGUITools.SetActive(screenFader.gameObject, true);
		screenFader.Play(10201, true);
		yield return new WaitForSeconds(screenFader.GetDuration(10201));
		NGUITools.SetActive(cardTweenPlayer.gameObject, false);
		yield return new WaitForSeconds(0.3f);
		screenFader.Play(10202, true);
		float delay = screenFader.GetDuration(10202);
		// The card list starts halfway through the fade-in, so the cards are already dropping as
		// the screen clears.
		StartCoroutine(CT_ShowCardList(delay * 0.5f));
		yield return new WaitForSeconds(delay);
		NGUITools.SetActive(screenFader.gameObject, false);
	}
	
	IEnumerator CT_ShowCardList(float delay)
	{
		yield return new WaitForSeconds(delay);
		NGUITools.SetActive(gatChaCardParent, true);
		for (int i = 0; i < SelectorData.MyData.gatChaCards.Count; i++) {
			cardObjs[i].Play(30101);
		}
		yield return new WaitForSeconds(m_maxDuration);
		m_curState = GATCHA_STATE.DRAW_CARD;
	}
	
	void _OnSelectCard(object obj)
	{
		// obj is the card's database index as text, as set by GatChaCard.SetCardInfo. Selections
		// in any other state, such as during the opening or a running draw, are ignored.
		long card_id = long.Parse(obj.ToString());
		CardBase card = SelectorData.MyData.GetCard(card_id);
		GatChaCard gcCard = System.Array.Find(cardObjs, rhs => rhs.DBIdx == card_id);
		switch (m_curState) {
		case GATCHA_STATE.DRAW_CARD:
			if (!gcCard.isDraw)
				StartCoroutine(CT_DrawCard(gcCard));
			else {
				UIPopupCardDetail uiPopupCardDetail = UIManager.Instance.GetPopupUI<UIPopupCardDetail>();
				uiPopupCardDetail.OpenUI();
				uiPopupCardDetail.SetInfo(card);
			}
			break;
		case GATCHA_STATE.GATCHA_END:
			UIPopupCardDetail popupCardDetail = UIManager.Instance.GetPopupUI<UIPopupCardDetail>();
			popupCardDetail.OpenUI();
			popupCardDetail.SetInfo(card);
			break;
		}
	}
	
	IEnumerator CT_DrawCard(GatChaCard card)
	{
		// The collider is off so the card can't be chosen again mid-flip, and isPause holds every
		// GaChaAutoPlay counter meanwhile.
		card.collider.enabled = false;
		isPause = true;
		card.Play(30102);
		m_curState = GATCHA_STATE.DRAW_CARD_EVENT;
		
		CardBase cardBase = SelectorData.MyData.GetCard(card.DBIdx);
		
		AudioController.Play("SE_083");
		yield return new WaitForSeconds(card.tweenPlayer.GetDuration(30102));
		if (!isAllSkip) {
			// Only a card not yet in the collection gets the new-card presentation. It is added to
			// the collection here, so a second copy in the same pack gets the plain flip.
			if (!SelectorData.MyData.HasedCard(card.Idx)) {
				m_isSkip = false;
				NGUITools.SetActive(goSkipBtn, true);
				SelectorData.MyData.AddCardCollection(card.Idx);
				m_curState = GATCHA_STATE.NEW_CARD_EVNET;
				NGUITools.SetActive(screenFader.gameObject, true);
				card.SetPanelDepth(4);
				
				card.Play(30103);
				screenFader.Play(10201, true);
				yield return new WaitForSeconds(screenFader.GetDuration(10201));
				card.ReStorePanelDepth();
				NGUITools.SetActive(gatChaCardParent, false);
				
				yield return new WaitForSeconds(0.1f);
				NGUITools.SetActive(goSkipBtn,false);
				// _OnSkip sets m_isSkip while the skip button is shown, from the start of this
				// branch until 0.1 seconds after the fade. If it is set, the result goes straight
				// to its final pose and only the short exit plays.
				if (m_isSkip) {
					NGUITools.SetActive(newCardResult.gameObject, true);
					newCardResult.SetCardInfo(SelectorData.MyData.GetCard(card.DBIdx));
					newCardResult.Show();
				}
				screenFader.Play(10202, true);
				yield return new WaitForSeconds(screenFader.GetDuration(10202));
				NGUITools.SetActive(screenFader.gameObject, false);
				
				if (m_isSkip) {
					yield return StartCoroutine(newCardResult.CT_SkipShowEffect());
				}
				else {
					NGUITools.SetActive(newCardResult.gameObject, true);
					newCardResult.SetCardInfo(SelectorData.MyData.GetCard(card.DBIdx));
					
					yield return StartCoroutine(newCardResult.CT_ShowEffect());
				}
				
				NGUITools.SetActive(newCardResult.gameObject, false);
				card.isNew = false;
				// Replays the list drop-in with no delay, because the list was hidden for the
				// presentation. This also sets DRAW_CARD after m_maxDuration, before the lines
				// below set the state again.
				yield return StartCoroutine(CT_ShowCardList(0));
			}
			else {
				isPause = false;
			}
		}
		else {
			isPause = false;
		}
		card.collider.enabled = true;
		card.isDraw = true;
		// A skip-all request waits until the current draw ends. From here, timeScale 5 speeds up
		// later flips, and isAllSkip drops their new-card presentations.
		if (StartSkip) {
			UnityEngine.Time.timeScale = 5.0f;
			isAllSkip = true;
		}
		
		// When every card is drawn, speed returns to normal and the OK button appears. After 0.2
		// seconds, selections open the card detail popup instead of drawing.
		if (IsAllCardDrawed()) {
			if(SelectorData.MyData.gatChaCards.Count == 7)
				cardBottomUp.Play(30201, true);
			NGUITools.SetActive(goOkBtn, true);
			UnityEngine.Time.timeScale = 1.0f;
			yield return new WaitForSeconds(0.2f);
			m_curState = GATCHA_STATE.GATCHA_END;
		} else {
			m_curState = GATCHA_STATE.DRAW_CARD;
		}
	}
	
	public bool IsAllCardDrawed()
	{
		// Only the first gatChaCards.Count slots are checked, so an empty list returns true.
		for (int i = 0; i < SelectorData.MyData.gatChaCards.Count; i++) {
			if (!cardObjs[i].isDraw) {
				return false;
			}
		}
		return true;
	}
	
	public void OnOk() {
		UINotificationCenter.Instance.PostNotification(NOTIFICATION.LOCK_ESCAPE, false);
		if(TutorialMng.IsProgressing) {
			TutorialMng.StartTutorial(TUTORIAL_TYPE.CONVERSATION_SCENE, "Tutorial_E");
		} else {
			UINotificationCenter.Instance.PostNotification(NOTIFICATION.BACK);
		}
	}
	
	void _OnSkip()
	{
		m_isSkip = true;
		NGUITools.SetActive(goSkipBtn, false);
	}
	
	/// <summary>
	/// Only raises the flag; CT_DrawCard applies it when the next draw finishes.
	/// </summary>
	public void _OnAllSkip() {
		if (!StartSkip) {
			StartSkip = true;
		}
	}

	public void _UnSkip()
	{
		Time.timeScale = 1.0f;
		isPause = false;
	}
}
