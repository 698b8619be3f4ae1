/*
 * Runs the final result of a won run as a fixed sequence: win streak, then ranking, then reward
 * item. Update activates the current block each frame and steps forward when its getEndItem
 * returns true. setEndClearObj shows and finishes all three at once, and getEndClearObj tells a
 * caller when either path is done.
 */
using UnityEngine;

public class WinFinalInfinite : MonoBehaviour {

	#region public
	public FinalResultPoint		_PointObj;
	public FinalResultRank		_RankObj;
	public FinalResultItem		_ItemObj;
	#endregion

	#region temp
	enum eState
	{
		_INIT		= 0,
		_POINT		,
		_RANK		,
		_ITEM		,
		_END
	}
	private int					_nState = 0;
	#endregion

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		switch( _nState )
		{
			case (int)eState._INIT:
			{
				Init();
				_nState = (int)eState._POINT;
			}
			break;
			case (int)eState._POINT: 
			{ 
				_PointObj.gameObject.SetActive(true);
				if( _PointObj.getEndItem() == true )
				{
					_nState = (int)eState._RANK;
				}
			}
			break;
			case (int)eState._RANK: 
			{ 
				_RankObj.gameObject.SetActive(true);
				if( _RankObj.getEndItem() == true )
				{
					_nState = (int)eState._ITEM;
				}
			}
			break;
			case (int)eState._ITEM: 
			{ 
				_ItemObj.gameObject.SetActive(true);
				if( _ItemObj.getEndItem() == true )
				{
					_nState = (int)eState._END;
				}
			}
			break;
		}
	}

	public void setEndClearObj()
	{
		// Setting _END stops this Update from stepping further. Each child's setEndItem also sets
		// the child's own state, so its Init never runs later.
		_nState = (int)eState._END;
		_PointObj.gameObject.SetActive(true);
		_ItemObj.gameObject.SetActive(true);
		_RankObj.gameObject.SetActive(true);
		_PointObj.setEndItem();
		_ItemObj.setEndItem();
		_RankObj.setEndItem();
	}

	public bool getEndClearObj()
	{
		if( _nState == (int)eState._END )
		{
			return true;
		}
		
		return false;
	}
	
	#region user function
	private void Init()
	{
		// The blocks start hidden so each appears only when its turn comes.
		_PointObj.gameObject.SetActive(false);
		_ItemObj.gameObject.SetActive(false);
		_RankObj.gameObject.SetActive(false);

	}
	#endregion
}
