/*
 * Animates a point panel: a line fill, then a count-up from 0 to the total handed in through
 * setScore. OnEnable sets the state back to _INIT, so each activation restarts the sequence.
 * setEndPoint jumps to the final values.
 */
using UnityEngine;

public class ResultPoint : Master {

	enum eState
	{
		_INIT			=	0,
		_LINE			=	1,
		_SCORE			=	2,
		_END			=	3,
	}

	public UISprite sprLine;
	public UILabel lbScore;
	public UILabel lbEna;

	private int _nState						= 0;	
	
	private float _fScore						= 0;	
	/// <summary>
	/// Score compares against this every frame, so setScore must be called before the count-up
	/// reaches it. Left at 0, the count ends on its first frame.
	/// </summary>
	private float _nTotalScore				= 0;
	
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

		sprLine.fillAmount			= 0;
		lbScore.text 				= "0";
		lbEna.text					= "獲得ルリグポイント";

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
		// At 500 per second a total of 250 is reached in about 0.5 s, then clamped.
		_fScore += 500f * Time.deltaTime;
		
		if(_fScore > _nTotalScore)
		{
			_fScore = _nTotalScore;
			_nState = (int)eState._END;
		}
		int nScore = (int)_fScore;
		lbScore.text = nScore.ToString();
		
	}

	// 見せている間のタップ処理です
	public bool getEndPoint()
	{
		if( _nState == (int)eState._END )
		{
			return true;
		}
		return false;
	}

	public void setEndPoint()
	{
		_nState = (int)eState._END;

		sprLine.fillAmount			= 1;
		lbScore.text 				= _nTotalScore.ToString();
	}
	public void setScore(int nScore)
	{
		_nTotalScore = nScore;
	}

	void OnEnable ()
	{
		_nState = (int)eState._INIT;
	}
}
