/*
 * A purchase confirmation popup. Agreeing sends a StoreChk request with the price from medal row
 * (0, 0) and keeps the loading overlay up until _BuyWM gets a result of 0. Declining just hides
 * the popup.
 */
using UnityEngine;

public class PopupParent : MonoBehaviour {
	
	#region public
	public GameObject			_goPopupLoading;
	#endregion
	
	public void onAgree()
	{
		Medal_Data_Param pParam = SelectorDB.Instance.GetParam<Medal_Data_Param>(0, 0);
		NetManager.Instance.Send(eReq.StoreChk, _BuyWM, 0, pParam.price);
		NGUITools.SetActive(_goPopupLoading, true);
	}
	
	public void onDisagree()
	{
		gameObject.SetActive(false);
	}
	
	private void _BuyWM(int result)
	{
		if( result != 0 )
		{
			return;
		}

		NGUITools.SetActive(_goPopupLoading, false);
		gameObject.SetActive(false);
	}
}
