/*
 * Announcement popup backed by a native web view. On open it converts two marker transforms into
 * screen margins, loads the announcement URL and shows the view. Escape closes the popup, and
 * DisableUI hides the view again.
 */
using UnityEngine;

public class UIPopupAnnouncement : UIPopUp {

	public enum PIVOT
	{
		TL, BR
	}
	
	/// <summary>
	/// Indexed by PIVOT: element 0 marks the top-left corner and element 1 the bottom-right.
	/// </summary>
	public Transform[] magines;

	public override void UpdateUI()
	{
		Camera cam = UIManager.Instance.GetUICamera();

		Vector3 vTL = cam.WorldToScreenPoint(magines[(int)PIVOT.TL].position);
		Vector3 vBR = cam.WorldToScreenPoint(magines[(int)PIVOT.BR].position);

		SPluginMng.Instance.WebView._RequestURL(SelectorData.ServerInfo.announcementURL);
		// Screen y grows upward, so the top margin is height minus the top-left y. Example: height
		// 1920 and TL.y 1800 give 120. The bottom margin is the bottom-right y itself.
		SPluginMng.Instance.WebView._ChangeMarginAmounts((int)vTL.x, (int)(Screen.height - vTL.y), (int)(Screen.width - vBR.x), (int)vBR.y);
		SPluginMng.Instance.WebView._ChangeVisibility(true);
	}

	void Update()
	{
		// Checked every frame while the popup is active, which also covers the Android back key.
		if(Input.GetKeyDown(KeyCode.Escape))
			CloseUI();
	}

	public override void DisableUI()
	{
		// Hidden on close because the native view does not disappear with the popup object.
		SPluginMng.Instance.WebView._ChangeVisibility(false);
	}
}
