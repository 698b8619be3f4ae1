/*
 * Shows the Ena gained in a normal result. The underline fills in half a second, then a number
 * counts up to _nLrigExp at 500 per second, and getEndEna turns true when it ends. setEndEna
 * writes the final value directly.
 */
using UnityEngine;

public class ResultEna : Master {
    
	#region public
	public UILabel 		_Text;
	public UISprite 	sprLine;
    public UILabel 		lbScore;
	#endregion
	
	#region temp
	enum eState
	{
		_INIT		= 0,
		_LINE		,
		_SCORE		,
		_END
	}
	private int 		_nState 	= 0;
	private float 		_fScore 	= 0;
	private float 		_fFill 		= 0;
	#endregion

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
			{
				Init();
				_nState = (int)eState._LINE;
			}
			break;
			case (int)eState._LINE: Line();		break;
			case (int)eState._SCORE: Score();		break;
		}
	}

	#region user function
	private void Init()
	{
		_fFill = 0;
		_Text.text = "獲得エナ";
		sprLine.fillAmount = 0;
		// The score label stays blank until counting starts.
		lbScore.text = "";
	}

	private void Line()
	{
		_fFill += 2.0f * Time.deltaTime;
		sprLine.fillAmount = _fFill;
		if( _fFill > 1 )
		{
			_fFill = 0;
			_nState = (int)eState._SCORE;
		}
	}

	private void Score()
	{
		_fScore += 500.0f * Time.deltaTime;
		// The first frame past the target clamps to it exactly and ends. A target of 0 therefore
		// shows 0 on the first counting frame.
		if( _fScore > SelectorData.InGameData._NormalResultData._nLrigExp )
		{
			_fScore = SelectorData.InGameData._NormalResultData._nLrigExp;
			_nState = (int)eState._END;
		}
		
		int nResultScore = (int)_fScore;
		lbScore.text = nResultScore.ToString();
	}
	#endregion
	
	public bool getEndEna()
	{
		if( _nState == (int)eState._END )
		{
			return true;
		}

		return false;
	}
	
	public void setEndEna()
	{
		_Text.text = "獲得エナ";
		// The label's GameObject must carry a TypewriterEffect component for this call to finish
		// the text.
		TypewriterEffect Effect = _Text.gameObject.GetComponent<TypewriterEffect>();
		Effect.Finish();
		sprLine.fillAmount = 1;
		lbScore.text = SelectorData.InGameData._NormalResultData._nLrigExp.ToString();
		// _END is set last here, after the labels are written, whereas the point and rank blocks
		// set it first.
		_nState = (int)eState._END;
	}
}
