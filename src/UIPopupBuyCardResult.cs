/*
 * Card purchase result popup. It creates a fixed pool of thumbnail slots once, then activates one
 * slot per card, loads its thumbnail, and sets its click parameter and sortable name. Closing only
 * deactivates the slots, so they are reused.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIPopupBuyCardResult : UIPopUp {

	/// <summary>
	/// Size of the slot pool built in _Init; SetCardList indexes into it by card position.
	/// </summary>
	private const int MAX_SELL_COUNT = 30;

	public UILabel labelTitle;
	public GameObject prefabItem;
	public UIGrid	grid;

	/// <summary>
	/// Guards _Init so the pool is built once, whether UpdateUI or SetCardList runs first.
	/// </summary>
	bool				m_isInited = false;
	List<ImageLoader>	m_itemList = new List<ImageLoader>();

	public override void UpdateUI()
	{
		base.UpdateUI();

		if (m_isInited == false)
			_Init ();
	}

	public void	SetCardList(string title, CardBase[] _cardInfos)
	{
		if (m_isInited == false)			_Init();

		labelTitle.text = title;

		for (int i = 0; i < _cardInfos.Length; i++)
		{
			// Each card takes the slot at its own index. Slots left from a previous list stay off,
			// because DisableUI turned them all off.
			NGUITools.SetActive(m_itemList[i].gameObject, true);
			m_itemList[i].LoadTexture("texture_cardthumnail", ResPath.GenCardName(_cardInfos[i], CARD_IMAGE_TYPE.THUMNAIL));
			// The card's database id becomes the click parameter, which _OnOpenDetailPopup parses
			// back.
			m_itemList[i].GetComponent<UIButtonClick>().m_EventParam = _cardInfos[i]._dbIdx.ToString();
			// Name is the two-digit type sort id then the ten-digit card index, for example type 3
			// and index 42 give 030000000042, so the grid orders by type and then index.
			m_itemList[i].gameObject.name = string.Format("{0:D2}{1:D10}", UIUtil.GetTypeToSortID(_cardInfos[i]._cardType), _cardInfos[i]._idx);
		}

		grid.Reposition();
	}

	/// <summary>
	/// Only deactivates the slots and keeps the pool for the next list.
	/// </summary>
	public override void DisableUI()
	{
		foreach (ImageLoader loader in m_itemList)
		{
			NGUITools.SetActive(loader.gameObject, false);
		}
	}

	void _Init()
	{
		for (int i = 0; i < MAX_SELL_COUNT; ++i)
		{
			GameObject go = NGUITools.AddChild(grid.gameObject, prefabItem);
			ImageLoader loader = go.GetComponent<ImageLoader>();

			NGUITools.SetActive(go, false);
			m_itemList.Add(loader);
		}

		m_isInited = true;
	}

	void	_OnOpenDetailPopup(object obj)
	{
		long dbIdx = long.Parse(obj.ToString());
		CardBase cb = SelectorData.MyData.GetCard(dbIdx);

		UIPopupCardDetail popup = UIManager.Instance.GetPopupUI<UIPopupCardDetail>();
		// The popup is opened before SetInfo fills it with the card.
		popup.OpenUI();
		popup.SetInfo(cb);
	}
}
