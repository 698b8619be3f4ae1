/*
 * Fills a result item entry with a sprite name and its count as label text.
 */
using UnityEngine;

public class ResultItemIcon : MonoBehaviour 
{
	public UISprite _ItemIcon;
	public UILabel _ItemCount;

    void Start()
    {

    }

    void Update()
    {
    }
	
	public void setItem(string resName, int nCount)
	{
		_ItemIcon.spriteName = resName;
		_ItemCount.text = nCount.ToString();
	}
}
