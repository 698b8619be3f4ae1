/*
 * Master subclass whose constructor, Start and Update are all empty.
 */
using UnityEngine;

public class CardPanel : Master
{
	public CardPanel()
	{

	}

	void Start () {
	
	}

	void Update () {
	
	}
}
