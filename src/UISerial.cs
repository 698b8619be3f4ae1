/*
 * Scene listing serial and friend code entries from the sns event code sheet in a centred scroll
 * list. UpdateUI creates or reuses one item for each sheet row, keyed by its position. _OnCenter
 * records which item is centred, and _OnScrollMove steps from it with wrap-around. _OnSendSerial
 * sends the code on one of two requests, chosen by the entry's kind.
 */
using UnityEngine;
using System.Collections.Generic;

public class UISerial : UIScene {

	public UIShopListCtrl listCtrl;
	public UICenterOnChild centerOnChild;

	private int m_centeredObjIdx;

	/// <summary>
	/// Keyed by row position, so a repeat UpdateUI reuses items instead of adding new grid
	/// children.
	/// </summary>
	private Dictionary<int, UIItemSerial> m_lists = new Dictionary<int, UIItemSerial>();

	public override void UpdateUI()
	{
		base.UpdateUI();
		UINotificationCenter.Instance.PostNotification(NOTIFICATION.CHANGE_BACKGROUND, new object[] {3});

		int count = 0;
		EventCode_Data_Sheet sheet = SelectorDB.Instance.GetSheet<EventCode_Data_Sheet>("sns");
		foreach(EventCode_Data_Param param in sheet.list) {
			UIItemSerial item;
			if(!m_lists.TryGetValue(count, out item)) {
				GameObject goItem = listCtrl.AddChildGrid();
				item = goItem.GetComponent<UIItemSerial>();
			}

			bool isCompleted = false;
			// Only the FRIEND_CODE entry can show as completed, based on the account's recommend
			// flag.
			if(param.kind == "FRIEND_CODE") {
				isCompleted = SelectorData.MyData.IsRecommend;
			}
						
			item.SetItem(param.ID, param.title, param.dates, param.image_Id, isCompleted);
			// The item's name is its index, which _OnCenter parses back into m_centeredObjIdx.
			item.name = count.ToString();
			m_lists[count] = item;
			count++;
		}

		// The handler is removed before it is added, so repeated updates keep a single subscription.
		centerOnChild.onCenter -= _OnCenter;
		centerOnChild.onCenter += _OnCenter;
	}

	public override void DisableUI()
	{

	}

	void _OnScrollMove(object obj)
	{
		int dir = int.Parse(obj.ToString());
		int centeredIdx = m_centeredObjIdx + dir;
		// Wraps at both ends: stepping left from 0 goes to the last item, and stepping right past
		// the last goes to 0.
		if(centeredIdx < 0) {
			centeredIdx = m_lists.Count - 1;
		}
		else if(centeredIdx == m_lists.Count) {
			centeredIdx = 0;
		}

		centerOnChild.CenterOn(m_lists[centeredIdx].transform);
	}

	void _OnSendSerial(int idx, string serialCode)
	{
		EventCode_Data_Param param = SelectorDB.Instance.GetParam<EventCode_Data_Param>(idx, "sns");
		// Friend codes use the SnsFriend request, whose success sets IsRecommend. Every other kind
		// sends the row's event_code with the serial and has no response handler.
		if(param.kind == "FRIEND_CODE") {
			NetManager.Instance.Send(eReq.SnsFriend, _ResSNSFriend, serialCode);
		}
		else {
			NetManager.Instance.Send(eReq.EventSerial, null, param.event_code, serialCode);
		}
	}

	void _ResSNSFriend(int result)
	{
		if(result != 0) {
			return;
		}

		SelectorData.MyData.IsRecommend = true;
	}

	void _OnCenter(GameObject centeredObj)
	{
		m_centeredObjIdx = int.Parse(centeredObj.name);
	}
}
