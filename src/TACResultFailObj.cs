/*
 * Marks the result of a failed time-attack run. Enabling it sets the title and ends at once, so
 * getEndFailObj is true right after activation.
 */
using UnityEngine;

public class TACResultFailObj : Master
{
	public TACResultEXP _ExpObj;
	public TACResultPoint _PointObj;
	public TACResultEna _EnaObj;
	public TACResultCard _CardObj;
	public TACResultItem _ItemObj;
	
	public TACTitle _Title;

	enum eState
	{
		_INIT,
		_EXP,
		_POINT,
		_ENA,
		_CARD,
		_ITEM,
		_END,
	}
	
    private int _nState;
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
	
	public bool getEndFailObj()
	{
		if( _nState == (int)eState._END )
			return true;
		else
			return false;
	}
	
	public void setEndFailObj()
	{
		_nState = (int)eState._END;
	}
	
	private void Init()
	{
			// The title shows the round minus one: an _nRound of 3 shows as 2.
			_Title.setTitle( SelectorData.InGameData._TimeAttackResultData._nRound - 1 );
			
		_nState = (int)eState._END;
	}
	
	public void setScore( int nScore )
	{
	}
	
	private void OnEnable()
	{
		_nState = (int)eState._INIT;	
	    Init();	
	}
}
