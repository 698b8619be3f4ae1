/*
 * Moves a dropped ena object to the main summon once collection starts. Awake reparents the holder
 * two levels up under the "DropItem" master. After EndEnaDrop sets the flag, Update moves _EnaObj
 * 2000 units per second toward the main summon and destroys it on arrival.
 */
using UnityEngine;

public class DropEna : Master
{
	public GameObject _EnaObj;
	
	int _nManaCnt;
	int _nCnt;
	Vector3 _v3Pos;

	bool _bIsAction;
	
	void Start () 
	{
	
	}

	void Awake()
	{
		GameObject LMRObj = @var.FindMaster( "DropItem" ).gameObject;
		this.transform.parent.transform.parent = LMRObj.transform;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if( _bIsAction )
		{
			float fDeltaTime = 2000.0f * Time.deltaTime;
	
			_EnaObj.transform.localPosition = Vector3.MoveTowards( _EnaObj.transform.localPosition, SelectorData.InGameData._MainSummon.getLocalPosition(), fDeltaTime );
	
			float Len = Vector3.Distance( _EnaObj.transform.localPosition, SelectorData.InGameData._MainSummon.getLocalPosition() );
			// The 50-unit radius ends the flight before an exact hit, which a fast step could
			// overshoot.
			if( Len < 50.0f )
			{
				DestroyObject( _EnaObj.gameObject, 0.0f );
			}
		}
	}

	public void EndEnaDrop()
	{
		_bIsAction = true;
	}

	Rect getRect()
	{
		Rect rtObj = new Rect(
			_EnaObj.transform.localPosition.x,
			_EnaObj.transform.localPosition.y,
			_EnaObj.GetComponent<BoxCollider2D>().size.x,
			_EnaObj.GetComponent<BoxCollider2D>().size.y );

		return rtObj;
	}
}
