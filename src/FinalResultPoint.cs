/*
 * Animates the win-streak block of the final result. The underline sprite fills in, then the
 * number counts up to _nWinCnt with a 勝 suffix, and getEndItem reports when both have finished.
 * setEndItem skips straight to the final values.
 */
using UnityEngine;

public class FinalResultPoint : MonoBehaviour {
    
	#region public
	public UILabel 		lbText;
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
		sprLine.fillAmount = 0;
		lbScore.text = "0";
		lbText.text = "連勝数";
	}
	
	private void Line()
	{
		// The fill rises by 2 per second, so the line takes about half a second. Once it passes 1
		// it resets and counting begins.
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
		// Counts up at 500 per second and clamps to the target. For 1200 wins this takes about 2.4
		// seconds; a target of 0 ends on the first frame and shows 0勝.
		_fScore += 500.0f * Time.deltaTime;
		if( _fScore > SelectorData.InGameData._FinalResultData._nWinCnt )
		{
			_fScore = SelectorData.InGameData._FinalResultData._nWinCnt;
			_nState = (int)eState._END;
		}

		int nResultScore = (int)_fScore;
		lbScore.text = nResultScore.ToString() + "勝";
	}
	#endregion
	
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
		lbText.text = "連勝数";
		// Expects a TypewriterEffect on the label's GameObject. Finishing it shows the whole text
		// at once.
		TypewriterEffect Effect = lbText.gameObject.GetComponent<TypewriterEffect>();
		Effect.Finish();
		sprLine.fillAmount = 1;
		lbScore.text = SelectorData.InGameData._FinalResultData._nWinCnt.ToString() + "勝";
	}
}
