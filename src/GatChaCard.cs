/*
 * Holds one face-down card on the draw screen. SetCardInfo fills its illustration, back colour and
 * click parameter, and UIGatCha then sizes it, sets its drop-in tween and auto-flip delay, and
 * plays its tween groups. GaChaAutoPlay on the same object reads isDraw to stop counting. The
 * click parameter carries the card's database index back to UIGatCha._OnSelectCard.
 */
using UnityEngine;

public class GatChaCard : MonoBehaviour
{
	public UITweenPlayer tweenPlayer;
	public CardIllust cardIllust;
	public UISprite sprBack;
	public GameObject goHighEff;
	
	private CardBase m_cardBase;
	private UITweener[] m_tweens;
	private TweenPosition m_showingTween;
	private UIButtonClick m_btnEvent;
	
    [HideInInspector]
	public bool isDraw;
    [HideInInspector]
	public bool isNew = true;
	
	private BoxCollider m_collider;
	private Vector3 m_baseColliderSize;
	
	private UIPanel m_panel;
	
	private GaChaAutoPlay AutoClick;
	
	private int m_depth;
	private float m_baseScale = 0.87f;
	
	public long DBIdx { get { return m_cardBase._dbIdx; } }
	public int Idx { get { return m_cardBase._idx; } }
	
	void Awake () {
		AutoClick = gameObject.GetComponent<GaChaAutoPlay>();
		m_btnEvent = gameObject.GetComponent<UIButtonClick>();
		m_tweens = gameObject.GetComponentsInChildren<UITweener>(true);
		foreach (UITweener t in m_tweens) {
			// The showing tween is the child tweener in group 30101, which is the group
			// CT_ShowCardList plays. Inactive children are searched too, and if several match, the
			// last one wins.
			if (t.tweenGroup == 30101) {
				m_showingTween = t as TweenPosition;
			}
		}
		
		m_collider = gameObject.collider as BoxCollider;
		m_baseColliderSize = m_collider.size;
		m_panel = cardIllust.GetComponent<UIPanel>();
		m_depth = m_panel.depth;
	}
	
	public void SetCardInfo(CardBase cardBase)
	{
		m_cardBase = cardBase;
		cardIllust.SetInfo(cardBase._cardType, cardBase._idx, cardBase._level, cardBase.SkillIdx, cardBase.SkillLevel, cardBase.IsWakeUped, cardBase.Rebirth);
		
		if(cardBase._cardType == CARD_TYPE.NORMAL || cardBase._cardType == CARD_TYPE.ARTS) {
			sprBack.spriteName = "Gacha_card_white";
		} else {
			sprBack.spriteName = "Gacha_card_black";
		}
		
		// The database index as text is what _OnSelectCard parses back with long.Parse to find
		// this card.
		m_btnEvent.m_EventParam = cardBase._dbIdx.ToString();
		NGUITools.SetActive(goHighEff, cardBase.Rarity >= RARITY.UNIQUE);
	}
	
	public void SetScale(Vector3 scale)
	{
		cardIllust.transform.localScale = scale;
		sprBack.transform.parent.localScale = scale;
		goHighEff.transform.localScale = scale;
		
		// The collider follows the visual scale relative to 0.87. A scale of 0.87 keeps the base
		// size, and 1.74 doubles its x and y; z is fixed at 1.
		Vector3 colliderscale = scale / m_baseScale;
		colliderscale.x = m_baseColliderSize.x * colliderscale.x;
		colliderscale.y = m_baseColliderSize.y * colliderscale.y;
		colliderscale.z = 1.0f;
		m_collider.size = colliderscale;
	}
	
	public void SetShowingTweenValue(float delay, Vector3 moveDelta, Vector3 to, float duration = 0.5f)
	{
		// The card starts at to minus moveDelta. With moveDelta (0,-1000,0) it starts 1000 units
		// above its slot and slides down after delay.
		m_showingTween.from = to - moveDelta;
		m_showingTween.to = to;
		m_showingTween.delay = delay;
		m_showingTween.duration = duration;
	}
	
	public void Play(int grpIdx)
	{
		tweenPlayer.Play(grpIdx, true);
	}
	
	public void SetPanelDepth(int depth)
	{
		m_panel.depth = depth;
	}
	
	public void ReStorePanelDepth()
	{
		m_panel.depth = m_depth;
	}

	public void SetWaitTime( float time )
	{
		AutoClick.waitTime = time;
	}
	
	public void SetCountTime( float time )
	{
		AutoClick.countTime = 0.0f;
	}
}
