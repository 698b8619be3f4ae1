/*
 * Popup listing the player's mail. UpdateUI builds one item per message, keyed by its idx. _OnMail
 * opens the detail popup. _OnTakeMail checks the mail can be taken and sends a MessageBox request.
 * On an OK reply the mail is marked taken, its item is removed and the mail-count notification is
 * posted. DisableUI destroys every item.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;
using Repo;

public class UIPopupMailBox : UIPopUp {

	public GameObject prefabItemList;

	public UIGrid grid;

	public UIScrollView scrollView;

	StringBuilder		m_msg		= new StringBuilder();

	Dictionary<long, UIItemMailBox>	m_itemList	= new Dictionary<long, UIItemMailBox>();

	long m_idx = -1;
	
	public override void UpdateUI ()
	{
		base.UpdateUI();

		List<MessageBox_SC.Message_listData> mailList = SelectorData.MyData.GetMessageList();

		foreach(MessageBox_SC.Message_listData param in mailList)
		{
			// Empties the shared builder so each item's text starts fresh.
			m_msg.Remove(0, m_msg.Length);

			GameObject go = NGUITools.AddChild(grid.gameObject, prefabItemList);
			UIItemMailBox item = go.GetComponent<UIItemMailBox>();

			m_msg.AppendFormat(UIUtil.GetText(SYSTEM_STRING.MESSAGE_BASIC), param.y_nick, UIUtil.GetItemName(param.kind));
			item.SetInfo(param.idx, param.kind, m_msg.ToString());

			// Dictionary.Add throws on an idx already present, so DisableUI must clear the items
			// before the list is rebuilt.
			m_itemList.Add(param.idx, item);
		}

		grid.Reposition();
		scrollView.ResetPosition();
	}
	
	public override void DisableUI()
	{
		foreach(KeyValuePair<long, UIItemMailBox> pair in m_itemList)
		{
			Destroy(pair.Value.gameObject);
		}

		m_itemList.Clear();
	}

	void _OnMail(object obj)
	{
		m_idx = long.Parse(obj.ToString());

		UIPopupAncDetail popup = UIManager.Instance.GetPopupUI<UIPopupAncDetail>();
		popup.Set(m_idx);
	}

	void _OnTakeMail(object obj)
	{
		// m_idx tells _ResTakeMessage which mail to remove. Each reply sets it back to the mail
		// its own request named.
		m_idx = long.Parse(obj.ToString());
		// The lambda captures this local, not the field, so each reply keeps its own value.
		long idx = m_idx;

		if(!SelectorData.MyData.IsTakeEnable(m_idx, true))
		{
			return;
		}

		NetManager.Instance.Send(eReq.MessageBox, result => { m_idx = idx; _ResTakeMessage(result); }, m_idx);
	}

	void _ResTakeMessage(int result)
	{
		// A failed reply leaves the item in the list and m_idx unchanged.
		if(result != (int)eResult.OK)
			return;

		SelectorData.MyData.TakeMessage(m_idx);

		_RemoveItem(m_idx);
		m_idx = -1;

		UINotificationCenter.Instance.PostNotification(NOTIFICATION.UPDATE_MAIL_COUNT);
	}

	void _RemoveItem(long idx)
	{
		UIItemMailBox item = null;
		// A missing idx only logs an error; nothing is removed.
		if(!m_itemList.TryGetValue(idx, out item))
		{
			Debug.LogError(string.Format("Can't Found mailBox! ({0})", idx));
			return;
		}

		grid.RemoveChild(item.transform);
		Destroy(item.gameObject);
		m_itemList.Remove(idx);
	}
}
