using UnityEngine;

public class PopupGiveUp : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Closes both this popup and its parent but leaves the game paused.
	/// </summary>
	public void onAgree()
	{
		gameObject.SetActive(false);
		transform.parent.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Unlike onAgree, this clears the pause flag so play resumes.
	/// </summary>
	public void onDisagree()
	{
		gameObject.SetActive(false);
		SelectorData.InGameData._bGamePause = false;
		transform.parent.gameObject.SetActive(false);
	}
}
