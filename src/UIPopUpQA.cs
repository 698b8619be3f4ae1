/*
 * FAQ popup. Each open clears the table's children and adds one entry per row of the first QA data
 * sheet, with the question and answer labels set, then lays out the table and resets the scroll
 * view.
 */
using UnityEngine;

public class UIPopUpQA : UIPopUp {

	public GameObject prefabQAItem;
	public UIScrollView scrollView;
	public UITable table;

	public override void UpdateUI()
	{
		base.UpdateUI();

		// Children are destroyed from the last index down, so the indices still to visit stay
		// valid.
		for (int i = table.transform.childCount - 1; i >= 0; --i)
			NGUITools.Destroy(table.transform.GetChild(i).gameObject);

		QA_Data_Sheet sheet = SelectorDB.Instance.GetSheet<QA_Data_Sheet>(0);
		foreach (QA_Data_Param param in sheet.list)
		{
			GameObject go = NGUITools.AddChild(table.gameObject, prefabQAItem);
			UIScrollLabel qmenu = go.GetComponent<UIScrollLabel>();
			// The [000000] prefix is an NGUI color tag that draws the text black.
			qmenu.SetLabel(0, string.Format ("[000000]Q.{0}", param.question));
			qmenu.SetLabel(1, string.Format ("[000000]A.{0}", param.answer));
			qmenu.ResetPosition();
		}
		// The table is repositioned only after all entries are added and each entry has reset
		// itself.
		table.Reposition();
		scrollView.ResetPosition();
	}

	/// <summary>
	/// Empty, so entries stay until the next open clears them.
	/// </summary>
	public override void DisableUI()
	{
	}
}
