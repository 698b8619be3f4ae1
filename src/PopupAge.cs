/*
 * An age-selection popup. The age choices store a value under User_Age in PlayerPrefs, and the 20
 * choice also starts a store check. Close and the lower choices hide this popup and show the
 * PopupParent one again.
 */
using UnityEngine;

public class PopupAge : MonoBehaviour {

	#region public
	public PopupParent			_Parent;
	public GameObject			_goPopupLoading;
	#endregion

	private void Awake()
	{
	}

	public void onClose()
	{
		gameObject.SetActive(false);
		_Parent.gameObject.SetActive(true);
	}

	public void onAge16()
	{
		PlayerPrefs.SetInt("User_Age", 15);
		gameObject.SetActive(false);
		_Parent.gameObject.SetActive(true);
	}

	public void onAge19()
	{
		PlayerPrefs.SetInt("User_Age", 19);
		gameObject.SetActive(false);
		_Parent.gameObject.SetActive(true);
	}

	public void onAge20()
	{
		PlayerPrefs.SetInt("User_Age", 20);
		Medal_Data_Param pParam = SelectorDB.Instance.GetParam<Medal_Data_Param>(0, 0);
		// Sends the price from medal row (0, 0) with a StoreChk request and shows the loading
		// overlay until _BuyWM answers.
		NetManager.Instance.Send(eReq.StoreChk, _BuyWM, 0, pParam.price);
		NGUITools.SetActive(_goPopupLoading, true);
	}
	
	private void _BuyWM(int result)
	{
		// Only a result of 0 hides the loading overlay and this popup; any other result leaves
		// both as they are.
		if( result != 0 )
		{
			return;
		}

		NGUITools.SetActive(_goPopupLoading, false);
		gameObject.SetActive(false);
	}
}
