/*
 * Animates the item panel of the preliminary result on its first active frames. It resets, then
 * fills the line sprite, then shows the current item icon, and finally reports done through
 * getEndItem. The item data is read from SelectorData.InGameData._PreliminaryResultData when the
 * icon is shown. setEndItem jumps straight to the finished look.
 */
using UnityEngine;

public class PreResultItem : MonoBehaviour {

	enum eState
	{
		_INIT			=	0,
		_LINE			=	1,
		_ITEM			=	2,
		_END			=	3,
	}
	
	public UILabel _Text;
	public UISprite sprLine;
	public UnlimitItemIcon _ItemIcon;
	
	private int _nState						= 0;
	
	private float _fFill					= 0;
	
	
	// Use this for initialization
	void Start()
	{
	}
	
	// Update is called once per frame
	void Update()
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
			Item();
			break;
		}
	}
	
	
	// 各オブジェクト初期化
	private void Init()
	{
		_fFill		= 0;
		
		_Text.text					= "獲得報酬";
		sprLine.fillAmount			= 0;
		_ItemIcon.gameObject.SetActive( false );
	}
	
	private void Text()
	{
		_fFill += 2f * Time.deltaTime;
		
		if( _fFill > 1.0f )
		{
			_fFill = 0;
			_nState = (int)eState._LINE;
		}
	}
	
	private void Line()
	{
		// At 2 per second the fill goes from 0 past 1 in about half a second; at 60 fps each frame
		// adds about 0.033.
		_fFill += 2f * Time.deltaTime;
		
		sprLine.fillAmount = _fFill;
		
		if( _fFill > 1.0f )
		{
			_fFill = 0;
			_nState = (int)eState._ITEM;
		}
	}
	
	// アイテムがある場合のみアイテム表示
	private void Item()
	{	
		// ローカル処理
		if( SelectorData.InGameData._PreliminaryResultData._nNowItemIdx > 0 
			&& SelectorData.InGameData._PreliminaryResultData._nNowItemCnt > 0 )
		{
			_ItemIcon.gameObject.SetActive( true );
			_ItemIcon.setItem(SelectorData.InGameData._PreliminaryResultData._nNowItemIdx.ToString(), SelectorData.InGameData._PreliminaryResultData._nNowItemCnt);	
		}
		// The icon shows only when both the index and the count are positive. The state goes to
		// _END either way, so this runs once per display.
		_nState	= (int)eState._END;
	}
	
	// 見せている間のタップ処理です
	public bool getEndItem()
	{
		if( _nState == (int)eState._END )
		{
			return true;
		}
		return false;
	}

	public void setEndItem()
	{
		// _END stops Update from running Init or Line later, so what is set here stays on screen.
		_nState	= (int)eState._END;
		
		sprLine.fillAmount			= 1;
		
		_Text.text					= "獲得報酬";
		TypewriterEffect TW = _Text.gameObject.GetComponent<TypewriterEffect>();
		TW.Finish();
		
		// ローカル処理
		if( SelectorData.InGameData._PreliminaryResultData._nNowItemIdx > 0 
			&& SelectorData.InGameData._PreliminaryResultData._nNowItemCnt > 0 )
		{
			_ItemIcon.gameObject.SetActive( true );
			_ItemIcon.setItem(SelectorData.InGameData._PreliminaryResultData._nNowItemIdx.ToString(), SelectorData.InGameData._PreliminaryResultData._nNowItemCnt);	
		}
	}
	
}
