/*
 * Animates the earned-SC panel in the same pattern as the Ena panel. A header line fills, the coin
 * and cross marks appear, and the label counts up to _nGamePoint at 500 per second. OnEnable
 * rewinds the panel to _INIT on each activation, and setEndPoint writes the final values at once.
 */
using UnityEngine;

public class TACResultPoint : Master
{
	public UILabel _Text;
	public UISprite sprLine;
	public UILabel lbScore;
    public UISprite _Coin;
    public UILabel _Cross;
	
	private int _nState;
	
	enum eState
	{
		_INIT,
		_TEXT,
		_LINE,
		_SCORE,
		_END,
	}
	/// <summary>
	/// Running count, clamped to _nGamePoint on the frame it passes that value.
	/// </summary>
	private float _fScore;	
	private float _fFill;
	
	
	// Use this for initialization
	void Start () 
	{
		
	}
	
	void OnEnable()
	{
		_nState = (int)eState._INIT;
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
		case (int)eState._SCORE:
				Score();
			break;
		}
	}
	
	private void Init()
	{
		_fFill = 0.0f;

        _Text.text = "獲得SC";
		sprLine.fillAmount = 0;
		
		lbScore.text = string.Empty ; 
        _Coin.gameObject.SetActive (false);
        _Cross.gameObject.SetActive(false);
    }
	
	private void Line()
	{
		_fFill += 2.0f * Time.deltaTime;
		sprLine.fillAmount = _fFill;
		
		if( _fFill > 1.0f )
		{
			_fFill = 0.0f;
			_nState = (int)eState._SCORE;
			_Coin.gameObject.SetActive( true );
            _Cross.gameObject.SetActive(true);
        }
	}
	
	private void Score()
	{
        _fScore += 500.0f * Time.deltaTime;
			
		// A total of 1200 points takes about 2.4 s of frames. The step that passes the total is
		// replaced by the total itself, so the label never shows more.
		if( _fScore > SelectorData.InGameData._TimeAttackResultData._nGamePoint )
		{
			_fScore = SelectorData.InGameData._TimeAttackResultData._nGamePoint;
			_nState = (int)eState._END;
		}
			
		int tmpScore = (int)_fScore;
		lbScore.text = tmpScore.ToString();
	}

    public bool getEndPoint()
    {
        if (_nState == (int)eState._END)
            return true;
        else
            return false;
    }
    
    public void setEndPoint()
    {
		_nState = (int)eState._END;
		sprLine.fillAmount = 1.0f;
		_Text.text = "獲得SC";
        lbScore.text = SelectorData.InGameData._TimeAttackResultData._nGamePoint.ToString();
        _Coin.gameObject.SetActive(true);
        _Cross.gameObject.SetActive(true);

    }
}
