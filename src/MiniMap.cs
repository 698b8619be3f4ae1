/*
 * A minimap marker whose background sprite is picked from the summon type. It can also be
 * reparented by name and destroyed after a delay.
 */
using UnityEngine;

public class MiniMap : Master {
	
	public SpriteRenderer _sprBack;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public void SetIcon(eSummonType SummonType)
	{
		// _SUMMON_L and _SUMMON_AUTO load the _b icon, while _SUMMON_R and _MAIN_R load the _r
		// icon. Any other value leaves the sprite unchanged.
		if(SummonType == eSummonType._SUMMON_L)
		{
			Sprite spr = Resources.Load<Sprite>("Textures/02_etc/battle_001_map_icon_b");
			_sprBack.sprite = spr;
		}
		else if(SummonType == eSummonType._SUMMON_R)
		{
			Sprite spr = Resources.Load<Sprite>("Textures/02_etc/battle_001_map_icon_r");
			_sprBack.sprite = spr;
		}
		else if(SummonType == eSummonType._SUMMON_AUTO)
		{
			Sprite spr = Resources.Load<Sprite>("Textures/02_etc/battle_001_map_icon_b");
			_sprBack.sprite = spr;
		}
		else if(SummonType == eSummonType._MAIN_R)
		{
			Sprite spr = Resources.Load<Sprite>("Textures/02_etc/battle_001_map_icon_r");
			_sprBack.sprite = spr;
		}
	}
	
	public void SetParent(string strParent)
	{
		// GameObject.Find returns null when no active object has this name, and the next line then
		// throws.
		GameObject pObj = GameObject.Find(strParent);
		transform.parent = pObj.transform;
	}
	
	public void DestroyObject(float t = 0)
	{
		// Passes this GameObject to the two-argument DestroyObject, which removes it after t
		// seconds.
		DestroyObject(gameObject, t);
	}
}
