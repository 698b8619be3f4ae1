/*
 * Animates the point panel of the preliminary result. It resets, fills the line sprite, then
 * counts the label up from 0 to _nNowPT, after which getEndItem reports done. setEndItem shows the
 * final line, text and value at once.
 */
using UnityEngine;

public class PreResultPoint : MonoBehaviour {

	enum eState
	{
		_INIT			=	0,
		_LINE			=	1,
		_SCORE			=	2,
		_END			=	3,
	}
	
	public UILabel _Text;
	public UISprite sprLine;
	public UILabel lbScore;
	
	private int _nState						= 0;	
	
	private float _fScore						= 0;	
	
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
		case (int)eState._SCORE:
			Score();
			break;
		}
	}


	// 各オブジェクト初期化
	private void Init()
	{
		_fFill		= 0;

		_Text.text					="獲得ポイント";
		sprLine.fillAmount			= 0;
		lbScore.text 				= "0";
	}
	
	private void Line()
	{
		_fFill += 2f * Time.deltaTime;
		
		sprLine.fillAmount = _fFill;
		
		if( _fFill > 1.0f )
		{
			_fFill = 0;
			_nState = (int)eState._SCORE;
		}
	}
	
	private void Score()
	{
		// Counts at 500 per second, so a _nNowPT of 1000 takes about 2 s. Once the count passes
		// the target it is clamped to the exact value and the state ends.
		_fScore += 500f * Time.deltaTime;
		
		if(_fScore > SelectorData.InGameData._PreliminaryResultData._nNowPT)
		{
			_fScore = SelectorData.InGameData._PreliminaryResultData._nNowPT;
			_nState = (int)eState._END;
		}
		// Truncating keeps the label a whole number while it counts.
		int nScore = (int)_fScore;
		lbScore.text = nScore.ToString();
		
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
		_nState = (int)eState._END;

		_Text.text					= "獲得ポイント";
		TypewriterEffect TW = _Text.gameObject.GetComponent<TypewriterEffect>();
		TW.Finish();

		sprLine.fillAmount			= 1;
		lbScore.text 		= SelectorData.InGameData._PreliminaryResultData._nNowPT.ToString();
	}
}
