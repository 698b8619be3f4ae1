using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Holds the icons of the player's summons in a row, in summon order; SummonObj adds and removes
/// them.
/// </summary>
public class CharIconPanel : MonoBehaviour
{
	public float _fIconGap = 110.0f;

	List<CharIcon> _IconList = new List<CharIcon>();

	public void setCharIcon(CharIcon pIcon)
	{
		if( pIcon == null || _IconList.Contains(pIcon) )
			return;
		pIcon.transform.parent = transform;
		_IconList.Add(pIcon);
		Reposition();
	}

	public void delCharIcon(CharIcon pIcon)
	{
		_IconList.Remove(pIcon);
		Reposition();
	}

	/// <summary>
	/// The icons close up from the left, so a freed place is taken by the next one.
	/// </summary>
	void Reposition()
	{
		_IconList.RemoveAll(rhs => rhs == null);
		for( int i = 0; i < _IconList.Count; i++ )
		{
			_IconList[i].transform.localPosition = new Vector3(i * _fIconGap, 0.0f, 0.0f);
		}
	}
}
