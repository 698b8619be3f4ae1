/*
 * Master subclass whose constructor, Start and Update are all empty.
 */
using UnityEngine;

public class CardArtsPanel : Master
{
	public CardArtsPanel()
	{

	}

	void Start () {
	
	}

	void Update () {
	
	}
}
