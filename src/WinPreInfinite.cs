/*
 * Runs the point, item and next-item panels one after another. It keeps the current panel active
 * and moves on once its getEndItem reports done. setEndClearObj makes all three visible and
 * finished at once, and getEndClearObj tells the owner when the sequence has ended.
 */
using UnityEngine;

public class WinPreInfinite : MonoBehaviour {

	enum eState
	{
		_INIT		=	0,
		_POINT		=	1,
		_ITEM		=	2,
		_NEXTITEM	=	3,
		_END		=	4,

	}
	
	public PreResultPoint _PointObj;
	public PreResultItem _ItemObj;
	public PreResultNextItem _NextItemObj;

	private int _nState = 0;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		switch( _nState )
		{
		// Init hides every panel first so that none shows before its turn in the sequence.
		case (int)eState._INIT:
			Init();
			_nState = (int)eState._POINT;
			break;
		case (int)eState._POINT:
			_PointObj.gameObject.SetActive( true );
			if( _PointObj.getEndItem() )
			{
				_nState = (int)eState._ITEM;
			}
			break;
		case (int)eState._ITEM:
			_ItemObj.gameObject.SetActive( true );
			if( _ItemObj.getEndItem() )
			{
				_nState = (int)eState._NEXTITEM;
			}
			break;
		case (int)eState._NEXTITEM:
			_NextItemObj.gameObject.SetActive( true );
			if( _NextItemObj.getEndItem() )
			{
				_nState = (int)eState._END;
			}
			break;
		}
	}

	
	public void setEndClearObj()
	{
		// _END is set before the panels are forced, so Update stops stepping through them.
		_nState = (int)eState._END;

		_PointObj.gameObject.SetActive( true );
		_ItemObj.gameObject.SetActive( true );
		_NextItemObj.gameObject.SetActive( true );

		_PointObj.setEndItem();
		_ItemObj.setEndItem();
		_NextItemObj.setEndItem();
	}
	
	
	public bool getEndClearObj()
	{
		if( _nState == (int)eState._END )
		{
			return true;
		}
		return false;
	}


	// 各オブジェクト初期化
	private void Init()
	{
		_PointObj.gameObject.SetActive( false );
		_ItemObj.gameObject.SetActive( false );
		_NextItemObj.gameObject.SetActive( false );
	}
}
