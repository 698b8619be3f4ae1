/*
 * Confirmation popup for selling up to ten cards: shows their thumbnails and total SP price, asks
 * again when any card is RARE or above, then sends the sale and removes the sold cards locally on
 * success. The caller's callback fires once: OK after a successful sale, otherwise CANCEL when the
 * popup closes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class UICMPSell : UIPopUp
{
	private const int MAX_SELL_COUNT = 10;
    public GameObject prefabItem;
    public UIGrid grid;
    public UICurrency currency;

	private Action<MSG_BOX_RETURN> m_action = null;
	private List<ImageLoader> m_itemList = new List<ImageLoader>();
	private long[] m_sellList;
	private bool m_isInited = false;

    public override void UpdateUI ()
    {
		if(m_isInited == false)
		{
			_Init();
		}
    }

	/// <summary>
	/// Needs UpdateUI to have built the pooled slots first and at most MAX_SELL_COUNT indices; a
	/// card missing from local data still gets its slot shown, without a texture, and adds nothing
	/// to the total.
	/// </summary>
	public void SetSellList(long[] _dbIndices, Action<MSG_BOX_RETURN> _action)
    {		
		m_sellList = _dbIndices;
		int totalGold = 0;
		for(int i = 0; i < _dbIndices.Length; ++i)
		{
			NGUITools.SetActive(m_itemList[i].gameObject, true);
			CardBase card = SelectorData.MyData.GetCard(_dbIndices[i]);
			if (card == null)
			{
				continue;
			}
			
			totalGold += card.Price;
			m_itemList[i].LoadTexture("texture_cardthumnail", ResPath.GenCardName(card, CARD_IMAGE_TYPE.THUMNAIL));
		}
		currency.Set (CURRENCY.SP, totalGold, ICON_SIZE.S);
		m_action = _action;
    }

    public override void DisableUI ()
    {
		foreach (var item in m_itemList)
		{
			item.ReleaseTexture();
			NGUITools.SetActive(item.gameObject, false);
		}
    }

	private void _Init()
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

    public void OnOk ()
    {
		if(_IsIncludeRareCard () == true)
		{
			UIManager.Instance.Message(SYSTEM_STRING.NOTICE, SYSTEM_STRING.CARD_SELL_CONFIRM3, MSG_BOX_TYPE.OKCANCEL, _FnSellCard);			
		}
		else
		{
			UINotificationCenter.Instance.PostNotification( NOTIFICATION.CARD_LOCK_UNLOCK );
			NetManager.Instance.Send(eReq.SaleCard, _ResSellCard, m_sellList);
		}

    }
 
	private void _FnSellCard(MSG_BOX_RETURN ret)
	{
		if(ret == MSG_BOX_RETURN.OK)
		{
			UINotificationCenter.Instance.PostNotification( NOTIFICATION.CARD_LOCK_UNLOCK );
			NetManager.Instance.Send(eReq.SaleCard, _ResSellCard, m_sellList);
		}
	}

	private bool _IsIncludeRareCard()
	{
		foreach(long dbIndex in m_sellList)
		{
			CardBase card = SelectorData.MyData.GetCard(dbIndex);
			if(card != null && card.Rarity >= RARITY.RARE)
			{
				return true;
			}			
		}
		return false;
	}

	private void _ResSellCard(int result)
	{
		// On a failed result nothing is removed and the popup stays open.
		if(result != ErrCode.OK)
			return;

		foreach(long dbIndex in m_sellList)
		{		
			SelectorData.MyData.RemoveCard(dbIndex);
		}

		if(m_action != null)
		{
			m_action(MSG_BOX_RETURN.OK);
			// Cleared so CR_CloseUI finds no callback and does not report CANCEL as well.
			m_action = null;
		}
		CloseUI();
	}

	public override IEnumerator CR_CloseUI()
	{
		yield return StartCoroutine(base.CR_CloseUI());
		// Any close without a successful sale, including after a failed result, reports CANCEL to
		// the caller.
		if(m_action != null)
		{
			m_action(MSG_BOX_RETURN.CANCEL);
			m_action = null;
		}
	}
}
