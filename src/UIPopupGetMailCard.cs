/*
 * Popup announcing a card received by mail. On the first UpdateUI or SetCardList it creates
 * MAX_SELL_COUNT hidden thumbnail slots under the grid. SetCardList fills the first slot and the
 * labels from the first card. DisableUI hides every slot. Clicking a slot sends the card's
 * database index to _OnOpenDetailPopup.
 */
using UnityEngine;
using System.Collections.Generic;
using Repo;

public class UIPopupGetMailCard : UIPopUp
{
	const int MAX_SELL_COUNT = 30;

	public UILabel labelDesc;
	public UILabel labelCardName;
	public UILabel labelType;
	public UILabel labelLevel;

	public GameObject prefabItem;

	public UIGrid grid;

	private bool m_isInited;
	private List<ImageLoader> m_itemList = new List<ImageLoader>();

	public override void UpdateUI ()
	{
		base.UpdateUI();

		if(!m_isInited)
		{
			_Init();
		}
	}

	/// <summary>
	/// Only _cardInfos[0] is used; an empty array throws.
	/// </summary>
	public void SetCardList(string title, CardBase[] _cardInfos)
	{
		if(!m_isInited)
		{
			_Init();
		}

		NGUITools.SetActive(m_itemList[0].gameObject, true);
		
		m_itemList[0].LoadTexture("texture_cardthumnail", ResPath.GenCardName(_cardInfos[0], CARD_IMAGE_TYPE.THUMNAIL));
		m_itemList[0].GetComponent<UIButtonClick>().m_EventParam = _cardInfos[0]._dbIdx.ToString();
		// A fixed-width name: a two-digit type sort id then a ten-digit idx, so sort id 3 and idx
		// 125 give "030000000125". Names compare by type first, then by idx.
		m_itemList[0].name = string.Format("{0:D2}{1:D10}", UIUtil.GetTypeToSortID(_cardInfos[0]._cardType), _cardInfos[0]._idx);

		labelDesc.text = UIUtil.GetText(SYSTEM_STRING.TAKE_MAIL_CARD, new object[] { title, _cardInfos[0].Name }); ;
		labelCardName.text = _cardInfos[0].Name;
		labelType.text = UIUtil.CardTypeToString(_cardInfos[0]._cardType);
		labelLevel.text = _cardInfos[0]._level.ToString();

		grid.Reposition();
	}

	public override void DisableUI()
	{
		foreach(ImageLoader go in m_itemList)
		{
			NGUITools.SetActive(go.gameObject, false);
		}
	}

	void _Init()
	{
		for(int i = 0; i < MAX_SELL_COUNT; ++i)
		{
			GameObject go = NGUITools.AddChild(grid.gameObject, prefabItem);
			ImageLoader loader = go.GetComponent<ImageLoader>();
			NGUITools.SetActive(go, false);
			m_itemList.Add(loader);
		}

		m_isInited = true;
	}

	void _OnOpenDetailPopup(object obj)
	{
		// The text is the _dbIdx string stored on the slot's button.
		long idx = long.Parse(obj.ToString());

		CardBase cardInfo = SelectorData.MyData.GetCard(idx);
		UIPopupCardDetail popup = UIManager.Instance.GetPopupUI<UIPopupCardDetail>();
		popup.OpenUI();
		popup.SetInfo(cardInfo);
	}
}
