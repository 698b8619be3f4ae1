using UnityEngine;

/// <summary>
/// Offers the medal shop; agreeing opens the age confirmation before any purchase.
/// </summary>
public class PopupWMBuy : MonoBehaviour {

	public PopupAge			_Age;

	// Awake is called when the script instance is being loaded.
	void Awake () 
	{
	}

	public void onAgree()
	{
		_Age.gameObject.SetActive(true);
		gameObject.SetActive(false);
	}
	
	public void onDisagree()
	{
		gameObject.SetActive(false);
		SelectorData.InGameData._bGamePause = false;
		Time.timeScale = 1.0f;
	}
}
