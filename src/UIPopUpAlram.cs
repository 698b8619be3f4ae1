/*
 * Alert popup: SetMessage fills the title and body labels and then opens it.
 */
using UnityEngine;

public class UIPopUpAlram : UIPopUp {

	public UILabel labelTitle;
	public UILabel labelMsg;

	public override void UpdateUI()
	{
		base.UpdateUI();
	}

	public void SetMessage(string titel, string msg)
	{
		labelTitle.text = titel;
		labelMsg.text = msg;

		OpenUI();
	}
}
