/*
 * Shows the next-item panel of the preliminary result over two frames. The first frame sets the
 * label text and hides the point label and the icon. The second fills in _nNextPT and, when
 * present, the next item icon, then reports done through getEndItem. setEndItem builds the same
 * finished view at once and cuts the label's typewriter effect short.
 */
using UnityEngine;

public class PreResultNextItem : MonoBehaviour {

	enum eState
	{
		_INIT			=	0,
		_ITEM			=	1,
		_END			=	2,
	}
	
	public UILabel _lbText;
	public UILabel _lbPT;
	public UnlimitItemIcon _ItemIcon;
	
	private int _nState						= 0;

	// Update is called once per frame
	void Update()
	{
	    switch( _nState )
		{
		case (int)eState._INIT:
			Init();
			_nState = (int)eState._ITEM;
			break;
		case (int)eState._ITEM:
			Item();
			break;
		}
	}
	
	
	// 各オブジェクト初期化
	private void Init()
	{
		_lbText.text					= "次回報酬まで";
		_lbPT.gameObject.SetActive( false );
		_ItemIcon.gameObject.SetActive( false );

	}


	// アイテムがある場合のみアイテム表示
	private void Item()
	{
		_lbPT.gameObject.SetActive( true );
		// Only the icon is conditional; the point label is shown even when _nNextPT is zero.
		_lbPT.text	= SelectorData.InGameData._PreliminaryResultData._nNextPT.ToString();
		// ローカル処理
		if( SelectorData.InGameData._PreliminaryResultData._nNextItemIdx > 0 
			&& SelectorData.InGameData._PreliminaryResultData._nNextItemCnt > 0 )
		{
			_ItemIcon.gameObject.SetActive( true );
			_ItemIcon.setItem(SelectorData.InGameData._PreliminaryResultData._nNextItemIdx.ToString(), SelectorData.InGameData._PreliminaryResultData._nNextItemCnt);	
		}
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
		_nState	= (int)eState._END;
		
		
		_lbText.text					= "次回報酬まで";
		// Finish ends the label's TypewriterEffect so the full text shows at once, so the label
		// must carry that component.
		TypewriterEffect TW = _lbText.gameObject.GetComponent<TypewriterEffect>();
		TW.Finish();


		_lbPT.gameObject.SetActive( true );
		_lbPT.text	= SelectorData.InGameData._PreliminaryResultData._nNextPT.ToString();
		// ローカル処理
		if( SelectorData.InGameData._PreliminaryResultData._nNextItemIdx > 0 
			&& SelectorData.InGameData._PreliminaryResultData._nNextItemCnt > 0 )
		{
			_ItemIcon.gameObject.SetActive( true );
			_ItemIcon.setItem(SelectorData.InGameData._PreliminaryResultData._nNextItemIdx.ToString(), SelectorData.InGameData._PreliminaryResultData._nNextItemCnt);	
		}
	}
	
}
