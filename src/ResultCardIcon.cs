/*
 * Loads a card thumbnail, named with a thum_ prefix, into a result list entry.
 */
using UnityEngine;

public class ResultCardIcon : MonoBehaviour 
{
	public ImageLoader _CardIcon;

    void Start()
    {

    }

    void Update()
    {
    }
	
	public void setCard(string resName)
	{
		_CardIcon.LoadTexture("texture_cardthumnail", "thum_" + resName);
	}
}
