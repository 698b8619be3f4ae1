/*
 * Animates the panel for _nCoinPoint of the normal result: a reset, a line fill, then a count-up
 * of the label from 0 that ends when the value is reached. setEndSP shows the final text, line and
 * value at once and marks the panel done.
 */
using UnityEngine;

public class ResultSP : Master {

	enum eState
	{
		_INIT			=	0,
		_TEXT			=	1,
		_LINE			=	2,
		_SCORE			=	3,
		_END			=	4,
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

	
	private void Init()
	{
		_fFill		= 0;

		_Text.text					="獲得SC";
		sprLine.fillAmount			= 0;
		// Unlike the point panels, the label starts empty and gets its first number when the
		// count-up begins.
		lbScore.text 				= string.Empty;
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
		_fScore += 500f * Time.deltaTime;
		
		// The target is read from the shared result data each frame; for example, 400 at 500 per
		// second ends after about 0.8 s.
		if(_fScore > SelectorData.InGameData._NormalResultData._nCoinPoint)
		{
			_fScore = SelectorData.InGameData._NormalResultData._nCoinPoint;
			_nState = (int)eState._END;
		}
		int nScore = (int)_fScore;
		lbScore.text = nScore.ToString();
		
	}
	
	// 見せている間のタップ処理です
	public bool getEndSP()
	{
		if( _nState == (int)eState._END )
		{
			return true;
		}
		return false;
	}

	public void setEndSP()
	{
		_Text.text = "獲得SC";

		TypewriterEffect TW = _Text.gameObject.GetComponent<TypewriterEffect>();
		TW.Finish();

		sprLine.fillAmount			= 1;
		lbScore.text 				= SelectorData.InGameData._NormalResultData._nCoinPoint.ToString();
		_nState						= (int)eState._END;
	}
}
