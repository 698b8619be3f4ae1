/*
 * Animates the earned-Ena panel. A header line fills, the coin and multiplier marks appear, and
 * the label counts up to _nLrigExp. OnEnable rewinds the panel to _INIT on each activation, and
 * setEndEna shows the final amount at once.
 */
using UnityEngine;

public class TACResultEna : Master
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
		_LINE,
		_SCORE,
		_END,
	}

	/// <summary>
	/// Running count shown in lbScore, kept as a float so that fractional per-frame steps add up.
	/// </summary>
	private float _fScore;	
	private float _fFill;
	
	void OnEnable ()
	{
		_nState = (int)eState._INIT;
	}
	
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
		case (int)eState._SCORE:
				Score();
			break;
		}

	}
	
	private void Init()
	{
		_fFill = 0.0f;
		_fScore = 0.0f;
		
        _Text.text = "獲得エナ";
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

			// The coin and cross stay hidden until the line completes, so they appear together
			// with the count.
			_Coin.gameObject.SetActive( true );
            _Cross.gameObject.SetActive(true);
        }
	}
	
	private void Score()
	{
        // Counts at 500 per second; for example 1200 takes about 2.4 s. _fScore is reset in Init, so
        // showing the panel again counts up from zero.
        _fScore += 500.0f * Time.deltaTime;
		
		// The last step overshoots, so the count is clamped to the exact total; a total of 0 ends
		// on the first frame.
		if( _fScore > SelectorData.InGameData._TimeAttackResultData._nLrigExp )
		{
			_fScore = (float)SelectorData.InGameData._TimeAttackResultData._nLrigExp;
			_nState = (int)eState._END;
		}
		
		int tmpScore = (int)_fScore;
		lbScore.text = tmpScore.ToString();
	}
	
	public bool getEndEna()
	{
		if( _nState == (int)eState._END )
			return true;
		else
			return false;
	}
	
	public void setEndEna()
	{
		_nState = (int)eState._END;
		
		sprLine.fillAmount = 1.0f;
        _Text.text = "獲得エナ";
        lbScore.text = SelectorData.InGameData._TimeAttackResultData._nLrigExp.ToString();
        _Coin.gameObject.SetActive(true);
        _Cross.gameObject.SetActive(true);
    }
}
