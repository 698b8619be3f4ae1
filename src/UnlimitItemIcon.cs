using UnityEngine;

/// <summary>
/// Icon with a count label for a single reward item.
/// </summary>
public class UnlimitItemIcon : MonoBehaviour 
{
	public UISprite _ItemIcon;
	public UILabel _ItemCount;
	
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	/// <summary>
	/// resName must be a sprite name in the atlas used by _ItemIcon.
	/// </summary>
	public void setItem( string resName, int nCount )
	{
		_ItemIcon.spriteName = resName;
		_ItemCount.text = nCount.ToString();
	}
}
