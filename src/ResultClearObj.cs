/*
 * Sequences the five blocks of a cleared stage's result in a fixed order: EXP, SP, Ena, cards,
 * item. Each state activates its child and moves on when that child's end query returns true, so
 * each block appears only after the previous animation ends. setEndClearObj skips to the end, and
 * getEndClearObj lets a caller wait for either path.
 */
using UnityEngine;

public class ResultClearObj : Master {
    
	#region public
	public ResultEXP 		_EXPObj;
	public ResultSP 		_SPObj;
	public ResultEna 		_EnaObj;
	public ResultCard 		_CardObj;
	public ResultItem 		_ItemObj;
	#endregion
	
	#region temp
	enum eState
	{
		_INIT		= 0,
		_EXP		,
		_SP			,
		_ENA		,
		_CARD		,
		_ITEM		,
		_END
	}
	private int 		_nState 	= 0;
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
				
				_nState = (int)eState._EXP;
			}
			break;
			case (int)eState._EXP: 
			{ 
				_EXPObj.gameObject.SetActive(true);
				if( _EXPObj.getEndEXP() == true )
				{
					_nState = (int)eState._SP; 
				}
			}
			break;
			case (int)eState._SP: 
			{ 
				_SPObj.gameObject.SetActive(true);
				if( _SPObj.getEndSP() == true )
				{
					_nState = (int)eState._ENA; 
				}
			}
			break;
			case (int)eState._ENA: 
			{ 
				_EnaObj.gameObject.SetActive(true);
				if( _EnaObj.getEndEna() == true )
				{
					_nState = (int)eState._CARD; 
				}
			}
			break;
			case (int)eState._CARD: 
			{ 
				_CardObj.gameObject.SetActive(true);
				if( _CardObj.getEndCard() == true )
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
		_nState = (int)eState._END;
		// All blocks are activated first, and each setEnd call puts its child in _END before that
		// child's first Update. As a result no child's Init runs afterwards to reset its finished
		// display.
		_EXPObj.gameObject.SetActive(true);
		_SPObj.gameObject.SetActive(true);
		_EnaObj.gameObject.SetActive(true);
		_CardObj.gameObject.SetActive(true);
		_ItemObj.gameObject.SetActive(true);
		_EXPObj.setEndEXP();
		_SPObj.setEndSP();
		_EnaObj.setEndEna();
		_CardObj.setEndCard();
		_ItemObj.setEndItem();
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
		// All blocks start hidden so Update can reveal them one at a time.
		_EXPObj.gameObject.SetActive(false);
		_SPObj.gameObject.SetActive(false);
		_EnaObj.gameObject.SetActive(false);
		_CardObj.gameObject.SetActive(false);
		_ItemObj.gameObject.SetActive(false);
	}
	#endregion
}
