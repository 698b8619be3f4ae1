/*
 * A retry popup that uses WM currency to continue. It keeps the WM label current, sends
 * KeepDunjeon when the player holds any WM and otherwise opens the WM purchase popup. On a
 * successful reply it unpauses the game and calls IngameManager.goReTry.
 */
using UnityEngine;

public class PopupRetry : MonoBehaviour {

	public PopupWMBuy		_WMBuyObj;
	public IngameManager	_IngameManager;
	public UILabel			_Medal;
	private long			_lMedal = 0;

	#region public OBJ
	public GameObject		_goPopupLoading;
	#endregion
	
	#region System
	// Awake is called when the script instance is being loaded.
	void Awake () 
	{
		_lMedal = SelectorData.MyData.GetCurrency(CURRENCY.WM);
		_Medal.text = _lMedal.ToString();
	}
	
	// OnEnable is called when the object becomes enabled and active.
	void OnEnable () 
	{
		_Medal.text = SelectorData.MyData.GetCurrency(CURRENCY.WM).ToString();
	}
	
	// Update is called every frame, if the MonoBehaviour is enabled.
	void Update () 
	{
		// Compares the balance against the value cached in Awake and rewrites the label whenever
		// they differ.
		if( _lMedal != SelectorData.MyData.GetCurrency(CURRENCY.WM) )
		{
			_Medal.text = SelectorData.MyData.GetCurrency(CURRENCY.WM).ToString();
		}
	}
	#endregion
	
	public void onAgree()
	{
		long lMedal = SelectorData.MyData.GetCurrency(CURRENCY.WM);
		
		// Any positive balance is enough to send the request; zero or less opens the purchase
		// popup instead.
		if( lMedal > 0 )
		{
			SendResult();
		}
		else
		{
			_WMBuyObj.gameObject.SetActive(true);
		}
	}

	public void onDisagree()
	{
		gameObject.SetActive(false);
		transform.parent.gameObject.SetActive(false);
		SelectorData.InGameData._bGamePause = false;
		// Clears the pause flag and also restores normal time flow, since timeScale is set here as
		// well.
		Time.timeScale = 1.0f;
	}

	#region user function
	private void RefreshMedal()
	{
		_Medal.text = SelectorData.MyData.GetCurrency(CURRENCY.WM).ToString();
	}
	
	private void SendResult()
	{
		NGUITools.SetActive(_goPopupLoading, true);
		NetManager.Instance.Send(eReq.KeepDunjeon, _ResKeepDunjeon);
	}

	private void _ResKeepDunjeon(int result)
	{
		// A nonzero result returns early, leaving the loading overlay, the popup and the pause
		// state as they were.
		if( result != 0 )
		{
			return;
		}

		NGUITools.SetActive(_goPopupLoading, false);
		gameObject.SetActive(false);
		transform.parent.gameObject.SetActive(false);
		SelectorData.InGameData._bGamePause = false;

		Time.timeScale = 1.0f;

		// Cards on the AI field are appended to the AI deck list before goReTry runs.
		foreach( CardBase pCB in SelectorData.InGameData._AIFieldList )
		{
			SelectorData.InGameData._AIDeckList.Add(pCB);
		}
		
		_IngameManager.goReTry();
	}
	#endregion
}
