/*
 * Shows the player's CS code and copies that same code to the clipboard on request.
 */
using UnityEngine;

public class UIPopUpID : UIPopUp {

	public UILabel labelInfo;

	public override void UpdateUI()
	{
		base.UpdateUI();

		labelInfo.text				= SelectorData.MyData.CSCode;
	}

	public void CopyClipBoard()
	{
		ClipboardHelper.ExportString(SelectorData.MyData.CSCode);
	}
}
