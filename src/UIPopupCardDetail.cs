using UnityEngine;

/// <summary>
/// 카드 상세 팝업. The card illustration plus the detail panel of the card's type; callers open it
/// first and fill it afterwards.
/// </summary>
public class UIPopupCardDetail : UIPopUp
{
	public CardIllust cardIllust;

	public UIDetailRuligu detailRuligu;
	public UIDetailShuguni detailShuguni;
	public UIDetailShuguni2 detailShuguni2;		///< material signi (no skill): the card text instead
	public UIDetailArts detailArts;				///< arts and spells

	/// <summary>
	/// An owned card, at its level and skill.
	/// </summary>
	public void SetInfo(CardBase card)
	{
		cardIllust.SetInfo(card);

		UIDetailInfo detail = _ShowDetail(card._cardType, card.IsMaterialSign);
		if (detail != null)
		{
			detail.Open(card);
		}
	}

	/// <summary>
	/// A card id from the tables (line-ups), at level 1.
	/// </summary>
	public void SetInfo(int idx)
	{
		CARD_TYPE cardType = UIUtil.GetCardType(idx);
		cardIllust.SetInfo(cardType, idx, 1, 0, 0, false, 0);

		bool isMaterial = false;
		if (cardType == CARD_TYPE.SHIGUNI)
		{
			CardUnit_Data_Param param = SelectorDB.Instance.GetParam<CardUnit_Data_Param>(idx);
			// Same test as ShiguniCard.IsMaterialSign.
			isMaterial = param != null && param.skill_id == 0;
		}

		UIDetailInfo detail = _ShowDetail(cardType, isMaterial);
		if (detail != null)
		{
			detail.Open(idx);
		}
	}

	/// <summary>
	/// Shows only the panel of the card type; an unknown type shows none and returns null.
	/// </summary>
	UIDetailInfo _ShowDetail(CARD_TYPE cardType, bool isMaterial)
	{
		UIDetailInfo detail = null;
		switch (cardType)
		{
		case CARD_TYPE.RULIGU:
			detail = detailRuligu;
			break;
		case CARD_TYPE.SHIGUNI:
			detail = isMaterial ? (UIDetailInfo)detailShuguni2 : detailShuguni;
			break;
		case CARD_TYPE.ARTS:
		case CARD_TYPE.SPELL:
			detail = detailArts;
			break;
		}

		NGUITools.SetActive(detailRuligu.gameObject, detail == detailRuligu);
		NGUITools.SetActive(detailShuguni.gameObject, detail == detailShuguni);
		NGUITools.SetActive(detailShuguni2.gameObject, detail == detailShuguni2);
		NGUITools.SetActive(detailArts.gameObject, detail == detailArts);

		return detail;
	}

	public override void DisableUI()
	{
		// The tutorial script waits for the detail to be closed.
		UINotificationCenter.Instance.PostNotification(NOTIFICATION.FIRSTIN_EVENT, UIPopUpFirstInScript.WAIT_EVENT.CLOSE_DETAIL);
	}
}
