/*
 * Animates an SP panel in three steps: a text sprite fills, then a line fills, then the label
 * counts from 0 to a fixed 500. setEndSP jumps to the filled sprites and 500, and getEndSP reports
 * _END.
 */
using UnityEngine;

public class TACResultSP : Master
{
	public UISprite sprText;
	public UISprite sprLine;
	public UILabel lbScore;
	
	private int _nState;
	
	enum eState
	{
		_INIT,
		_TEXT,
		_LINE,
		_SCORE,
		_END,
	}
	
	private float _fScore;	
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
				_nState = (int)eState._TEXT;
			break;
		case (int)eState._TEXT:
				Text();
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
		_fFill = 0.0f;
		
		sprText.fillAmount = 0;
		sprLine.fillAmount = 0;
		
		lbScore.text = "0";
	}
	
	private void Text()
	{
		// Each fill grows by 2 per second, so the text and the line take about half a second each.
		_fFill += 2.0f * Time.deltaTime;
		sprText.fillAmount = _fFill;
		
		if( _fFill > 1.0f )
		{
			_fFill = 0.0f;
			_nState = (int)eState._LINE;
		}
	}
	
	private void Line()
	{
		_fFill += 2.0f * Time.deltaTime;
		sprLine.fillAmount = _fFill;
		
		if( _fFill > 1.0f )
		{
			_fFill = 0.0f;
			_nState = (int)eState._SCORE;
		}
	}
	
	private void Score()
	{
		_fScore += 500.0f * Time.deltaTime;
		
		// At 500 per second, the count reaches the fixed 500 in about one second and is then
		// clamped.
		if( _fScore > 500 )
		{
			_fScore = 500;
			_nState = (int)eState._END;
		}
		
		int tmpScore = (int)_fScore;
		lbScore.text = tmpScore.ToString();
	}
	
	public bool getEndSP()
	{
		if( _nState == (int)eState._END )
			return true;
		else
			return false;
	}
	
	public void setEndSP()
	{
		_nState = (int)eState._END;
		
		sprText.fillAmount = 1.0f;
		sprLine.fillAmount = 1.0f;
		
		lbScore.text = "500";
	}
}
