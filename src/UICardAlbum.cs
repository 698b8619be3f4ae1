using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Card album (SCENE_TYPE.UICardAlbum): every card of the unit and spell tables in table order.
/// Cards in MyData's card book (ReqCardBook at login, then each new card) show normally and the
/// others dimmed; a tap on a collected card opens its detail.
/// </summary>
public class UICardAlbum : UIScene
{
	public UICustomScrollView scrollView;
	public UILabel labelCount;
	/// <summary>
	/// {0} is the number of collected cards, {1} the number of album cards.
	/// </summary>
	public string countFormat = "{0}/{1}";

	/// <summary>
	/// Display cards built from the tables; each one's DB index is its table index, so the cell's
	/// button posts the table index.
	/// </summary>
	private List<CardBase> m_cards = new List<CardBase>();

	public override void UpdateUI()
	{
		base.UpdateUI();

		UINotificationCenter.Instance.PostNotification(NOTIFICATION.CHANGE_BACKGROUND, (int)BACKGROUND.DECK);

		// The tables do not change while the game runs, so the cards are built once.
		if (m_cards.Count == 0)
		{
			_LoadCards();
		}

		int collected = m_cards.FindAll(rhs => SelectorData.MyData.HasedCard(rhs._idx)).Count;
		labelCount.text = string.Format(countFormat, collected, m_cards.Count);

		scrollView.Init(m_cards.Count, _OnChangeItem);
		scrollView.ResetPosition();
	}

	private void _LoadCards()
	{
		CardUnit_Data_Sheet unitSheet = SelectorDB.Instance.GetSheet<CardUnit_Data_Sheet>(0);
		foreach (CardUnit_Data_Param param in unitSheet.list)
		{
			// Cost 999 rows have no card art (CheckPatchBundles loads none for them), so they are
			// not album cards.
			if (param.cost == 999)
				continue;

			_AddCard(param.card_id, param.skill_id);
		}

		CardSpell_Data_Sheet spellSheet = SelectorDB.Instance.GetSheet<CardSpell_Data_Sheet>(0);
		foreach (CardSpell_Data_Param param in spellSheet.list)
		{
			_AddCard(param.card_id, 0);
		}
	}

	/// <summary>
	/// A level 1, unlocked card of the table row, made the way Result makes its reward cards.
	/// </summary>
	private void _AddCard(int idx, int skillIdx)
	{
		switch (UIUtil.GetCardType(idx))
		{
			case CARD_TYPE.RULIGU:
				m_cards.Add(new RuliguCard(idx, idx, 1, 0, skillIdx, 0));
				break;
			case CARD_TYPE.SHIGUNI:
				m_cards.Add(new ShiguniCard(idx, idx, 1, 0, skillIdx, 1, 0, 0));
				break;
			case CARD_TYPE.ARTS:
			case CARD_TYPE.SPELL:
				m_cards.Add(new SpellCard(idx, idx, 1, 0));
				break;
			default:
				Debug.LogWarning(string.Format("Album skips card {0}: unknown card type", idx));
				break;
		}
	}

	private void _OnChangeItem(UIListItem obj, int idx)
	{
		UIItemDeckThumnail thumnail = obj.Target.GetComponent<UIItemDeckThumnail>();

		thumnail.SetInfo(m_cards[idx], CARD_LABEL_TYPE.LEVEL, false);
		thumnail.SetSelect(-1);

		if (SelectorData.MyData.HasedCard(m_cards[idx]._idx))
			thumnail.State = UIItemDeckThumnail.STATE.NORMAL;
		else
			thumnail.State = UIItemDeckThumnail.STATE.DISABLE;
	}

	/// <summary>
	/// SELECT_CARD from a cell, with the table index. Cards not collected yet show nothing.
	/// </summary>
	private void _OnSelectCard(object obj)
	{
		if (!gameObject.activeSelf)
			return;

		int idx = int.Parse(obj.ToString());

		if (!SelectorData.MyData.HasedCard(idx))
			return;

		UIPopupCardDetail popup = UIManager.Instance.GetPopupUI<UIPopupCardDetail>();
		popup.OpenUI();
		popup.SetInfo(idx);
	}
}
