/*
 * Fills one mailbox row from a mail record. The row's button gets an event and the mail id as its
 * parameter. The object name is built so that name order groups notices before other mail, with
 * the highest id first in each group.
 */
using UnityEngine;

public class UIItemMailBox : MonoBehaviour {
	
	public UILabel labelMsg;
	public UIItemMSReward itemIcons;

	UIButtonClick	m_btnEvent;

	void Awake()
	{
		m_btnEvent = gameObject.GetComponent<UIButtonClick>();
	}

	public void				SetInfo(long uidx, int kind, string msg)
	{
		itemIcons.SetItem(kind);

		// Kind 9999 shows the fixed notifications text and opens a detail view on click. Any other
		// kind shows its own message and takes the mail on click.
		if(kind == 9999)
		{
			labelMsg.text = UIUtil.GetText(SYSTEM_STRING.NOTIFICATIONS);
			m_btnEvent.m_EventName = NOTIFICATION.SHOW_MAILBOX_INFO;
			// Example: uidx 5 gives 9223372036854775802, zero-padded to 20 digits. The 0 prefix
			// puts these rows ahead of the 1-prefixed ones in name order.
			gameObject.name = string.Format("0{0:D20}", long.MaxValue - uidx);
		}
		else
		{
			m_btnEvent.m_EventName = NOTIFICATION.TAKE_MAILBOX;
			labelMsg.text = msg;
			gameObject.name = string.Format("1{0:D20}", long.MaxValue - uidx);
		}
		m_btnEvent.m_EventParam = uidx.ToString();
	}



}
