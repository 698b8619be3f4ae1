/*
 * Shows the item section header. The line fills in about half a second, then the state moves to
 * _END with no items placed. The state starts at 0, which is _INIT, and nothing in this class
 * resets it, so the sequence runs only once per instance; setEndItem fills the line and ends it.
 */
using UnityEngine;

public class TACResultItem : Master
{
	public UILabel _Text;
	public UISprite _Line;
	
	private int _nState;
	
	enum eState
	{
		_INIT,
		_LINE,
		_ITEM,
		_END,
	}
	
	bool _bIsItem = false;
	int nItemCnt;
	
	private float _fFill;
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
				Init();
				_nState = (int)eState._LINE;
			break;
		case (int)eState._LINE:
				Line();
			break;
		case (int)eState._ITEM:
				if( !_bIsItem )
					Item();
			break;
		}

	}
	
	private void Init()
	{
		_fFill = 0.0f;
		_Text.text = "アイテム";
		_Line.fillAmount = 0;
	}
	
	private void Line()
	{
		_fFill += 2.0f * Time.deltaTime;
		_Line.fillAmount = _fFill;
		
		if( _fFill > 1.0f )
		{
			_fFill = 0.0f;
			_nState = (int)eState._ITEM;
		}
	}
	
	private void Item()
	{
		// _ITEM lasts only one frame: Item sets _END, and the guard flag is cleared in the same
		// call.
		_bIsItem = true;
		_nState = (int)eState._END;
		_bIsItem = false;
	}
	
	public bool getEndItem()
	{
		if( _nState == (int)eState._END )
			return true;
		else
			return false;
	}
	
	public void setEndItem()
	{
		_nState = (int)eState._END;
		_Line.fillAmount = 1.0f;
	}
}
