using UnityEngine;

/// <summary>
/// The icon of one of the player's summons in the CharIconPanel: portrait, class and element
/// marks, a hp bar and the highlight shown while a sign card is dragged over it. InputManager hits
/// its BoxCollider2D to swap the unit.
/// </summary>
public class CharIcon : MonoBehaviour
{
	public SpriteRenderer	_sprIcon;
	public UISprite			_sprClass;
	public UISprite			_sprElemental;
	public UISprite			_sprHp;
	public UILabel			_lbName;
	public GameObject		_OverlapObj;

	public void setCharIcon(string strName)
	{
		_lbName.text = strName;

		// The portrait comes from the battle's charicon bundles; a missing one keeps the blank.
		Sprite spr = UnitLoader.Instance.LoadCharIcon(strName);
		if( spr != null )
		{
			_sprIcon.sprite = spr;
		}
	}

	public void setClass(UNIT_CLASS UnitClass)
	{
		_sprClass.spriteName = "icon_class_" + UnitClass.ToString().ToLower();
	}

	public void setElemental(ELEMENTAL Elemental)
	{
		_sprElemental.spriteName = "icon_element_" + Elemental.ToString().ToLower();
	}

	/// <summary>
	/// fHp is the share of hp left, 0 to 1; below 0 shows an empty bar.
	/// </summary>
	public void setHp(float fHp)
	{
		_sprHp.fillAmount = Mathf.Clamp01(fHp);
	}

	public void setHp(int nHp)
	{
		setHp((float)nHp);
	}

	public void setColor(float r, float g, float b, float a)
	{
		Color color = new Color(r, g, b, a);
		_sprIcon.color = color;
		_sprClass.color = color;
		_sprElemental.color = color;
	}

	public void setColor(int r, int g, int b, int a)
	{
		setColor((float)r, (float)g, (float)b, (float)a);
	}

	public void setOverlap(bool bOver)
	{
		_OverlapObj.SetActive(bOver);
	}

	public void SetParent(string strParent)
	{
		GameObject pObj = GameObject.Find(strParent);
		transform.parent = pObj.transform;
	}

	public void DestroyObject(float t = 0)
	{
		DestroyObject(gameObject, t);
	}
}
