/*
 * Notification detail popup. Set looks up a mailbox message by id, shows it and opens. Delete
 * posts the same take-mailbox event that mail rows use for that id, then closes.
 */
using UnityEngine;

public class UIPopupAncDetail : UIPopUp 
{
	public UILabel labelTitle;
	public UILabel labelMessage;

	/// <summary>
	/// -1 until Set runs; OnDelete posts whatever value is stored.
	/// </summary>
	long m_dbIdx = -1;

	public override void UpdateUI()
	{
		base.UpdateUI();
	}

	public void Set(long dbIdx)
	{
		m_dbIdx = dbIdx;
		Repo.MessageBox_SC.Message_listData msgData = SelectorData.MyData.GetMessage(m_dbIdx);
		// An unknown id logs an error and leaves the popup closed with the old labels.
		if (msgData == null)
		{
			Debug.LogError("Invalid Message DB Idx - " + m_dbIdx);
			return;
		}

		labelTitle.text = UIUtil.GetText(SYSTEM_STRING.NOTIFICATIONS);
		// The body text comes from the message's y_nick field.
		labelMessage.text = msgData.y_nick;
		OpenUI();
	}

	public void OnDelete()
	{
		UINotificationCenter.Instance.PostNotification(NOTIFICATION.TAKE_MAILBOX, m_dbIdx.ToString());
		CloseUI();
	}


}
