/*
 * Shows the reward-item row of the final result, made of name and count labels plus an item icon.
 * Update runs a one-shot state machine: it fills the labels on the first frame, handles the icon
 * on the second, then stays in _END so a parent sequencer polling getEndItem can move on.
 * setEndItem does both steps in a single call. All values come from
 * SelectorData.InGameData._FinalResultData, so that data must be set before this object is
 * activated.
 */
using UnityEngine;

public class FinalResultItem : MonoBehaviour {

	#region public
	public UILabel 				_lbText;
	public UILabel 				_lbItem;
	public UILabel 				_lbCount;
	public UILabel 				_lbX;
	public UnlimitItemIcon 		_ItemIcon;
	#endregion
	
	#region temp
	enum eState
	{
		_INIT		= 0,
		_ITEM,
		_END
	}
	/// <summary>
	/// Holds an eState value as an int. 0 (_INIT) means Init has not run yet, so the first Update
	/// after activation starts the sequence.
	/// </summary>
	private int 				_nState = 0;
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
				_nState = (int)eState._ITEM;
			}
			break;
			case (int)eState._ITEM: Item();		break;
		}
	}

	#region user function
	private void Init()
	{
		// The icon stays hidden here and can only be shown by Item on the next frame.
		_ItemIcon.gameObject.SetActive(false);
		if( SelectorData.InGameData._bIsGameWin == true )
		{
			// The name and count labels appear only when the game was won and this index has a row
			// in the item table. A missing row hides all three labels, the same as a loss.
			Item_Data_Param pParam = SelectorDB.Instance.GetParam<Item_Data_Param>(SelectorData.InGameData._FinalResultData._nNowItemIdx, 0);
			if( pParam != null )
			{
				_lbItem.gameObject.SetActive(true);
				_lbCount.gameObject.SetActive(true);
				_lbX.gameObject.SetActive(true);
				_lbItem.text = pParam.name;
				_lbCount.text = SelectorData.InGameData._FinalResultData._nNowItemCnt.ToString();
			}
			else
			{
				_lbItem.gameObject.SetActive(false);
				_lbCount.gameObject.SetActive(false);
				_lbX.gameObject.SetActive(false);
			}
		}
		else
		{
			_lbItem.gameObject.SetActive(false);
			_lbCount.gameObject.SetActive(false);
			_lbX.gameObject.SetActive(false);
		}
		_lbText.text = "獲得報酬";
	}

	private void Item()
	{
		// The icon depends only on the index and the count both being above 0, not on the win
		// flag. A zero index or a zero count leaves the icon hidden.
		if( SelectorData.InGameData._FinalResultData._nNowItemIdx > 0
		&& SelectorData.InGameData._FinalResultData._nNowItemCnt > 0 )
		{
			_ItemIcon.gameObject.SetActive(true);
			_ItemIcon.setItem(SelectorData.InGameData._FinalResultData._nNowItemIdx.ToString(), SelectorData.InGameData._FinalResultData._nNowItemCnt);
		}
		_nState = (int)eState._END;
	}
	#endregion

	public bool getEndItem()
	{
		if( _nState == (int)eState._END )
		{
			return true;
		}

		return false;
	}

	/// <summary>
	/// Jumps straight to the finished display. _END is set first so a later Update does nothing,
	/// then Init's label rules and Item's icon rule are repeated in one call.
	/// </summary>
	public void setEndItem()
	{
		_nState = (int)eState._END;
		_lbText.text = "獲得報酬";

		if( SelectorData.InGameData._bIsGameWin == true )
		{
			Item_Data_Param pParam = SelectorDB.Instance.GetParam<Item_Data_Param>(SelectorData.InGameData._FinalResultData._nNowItemIdx, 0);
			if( pParam != null )
			{
				_lbItem.gameObject.SetActive(true);
				_lbCount.gameObject.SetActive(true);
				_lbX.gameObject.SetActive(true);
				_lbItem.text = pParam.name;
				_lbCount.text = SelectorData.InGameData._FinalResultData._nNowItemCnt.ToString();
			}
			else
			{
				_lbItem.gameObject.SetActive(false);
				_lbCount.gameObject.SetActive(false);
				_lbX.gameObject.SetActive(false);
			}
		}
		else
		{
			_lbItem.gameObject.SetActive(false);
			_lbCount.gameObject.SetActive(false);
			_lbX.gameObject.SetActive(false);
		}
		
		if( SelectorData.InGameData._FinalResultData._nNowItemIdx > 0
		&& SelectorData.InGameData._FinalResultData._nNowItemCnt > 0 )
		{
			_ItemIcon.gameObject.SetActive(true);
			_ItemIcon.setItem(SelectorData.InGameData._FinalResultData._nNowItemIdx.ToString(), SelectorData.InGameData._FinalResultData._nNowItemCnt);
		}
	}
}
