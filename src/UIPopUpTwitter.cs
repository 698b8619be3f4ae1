/*
 * Share popup: Open prefills the input with a message, and accept posts the label's text as a
 * status update and closes.
 */
using UnityEngine;
using Facebook;

public class UIPopUpTwitter : UIPopUp {
	
	public UIInput feedMessage;

	public void Open(string message)
	{
		feedMessage.savedAs = message;
		feedMessage.value = message;
		OpenUI();
	}

	public void OnAccept()
	{
		// Posts the label text, which shows any edits the user made to the prefilled message.
		TwitterCombo.postStatusUpdate(feedMessage.label.text);
		CloseUI();
	}
}
