/*
 * Draws the round header: digits up to the current round are shown, the current one enlarged to
 * 1.2, with bars between the shown digits.
 */
using UnityEngine;

public class TACTitle : MonoBehaviour {

	public UISprite _Num1;
	public UISprite _Num2;
	public UISprite _Num3;
	
	public UISprite _Bar1;
	public UISprite _Bar2;


	private void Init()
	{
		_Num1.gameObject.SetActive(false);
		_Num2.gameObject.SetActive(false);
		_Num3.gameObject.SetActive(false);
		
		_Num1.transform.localScale = Vector3.one;
		_Num2.transform.localScale = Vector3.one;
		_Num3.transform.localScale = Vector3.one;
		
		_Bar1.gameObject.SetActive(false);
		_Bar2.gameObject.SetActive(false);

	}

	/// <summary>
	/// Init first resets visibility and scale, so an earlier round's enlargement does not carry
	/// over. Round 2 shows digits 1 and 2 with bar 1, and rounds outside 1 to 3 leave everything
	/// hidden.
	/// </summary>
	public void setTitle(int nRound)
	{
		Init();
		switch(nRound)
		{
		case 1:
			_Num1.gameObject.SetActive(true);
			_Num1.transform.localScale = new Vector3(1.2f,1.2f,1.2f);
			break;
		case 2:
			_Num1.gameObject.SetActive(true);
			_Num2.gameObject.SetActive(true);
			_Num2.transform.localScale = new Vector3(1.2f,1.2f,1.2f);
			_Bar1.gameObject.SetActive(true);
			break;
		case 3:
			_Num1.gameObject.SetActive(true);
			_Num2.gameObject.SetActive(true);
			_Num3.gameObject.SetActive(true);
			_Num3.transform.localScale = new Vector3(1.2f,1.2f,1.2f);
			_Bar1.gameObject.SetActive(true);
			_Bar2.gameObject.SetActive(true);
			break;
		}
	}
}
