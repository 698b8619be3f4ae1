/*
 * Animates the ranking block of the final result. A line fill is followed by a count-up to
 * _nRanking with a 位 suffix, and getEndItem turns true when the count-up ends. setEndItem jumps
 * directly to a full line and the final rank.
 */
using UnityEngine;

public class FinalResultRank : MonoBehaviour {
    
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
	/// <summary>
	/// This is not reset in Init, so counting starts from the field's initial 0.
	/// </summary>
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
		lbText.text = "ランキング";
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
		// Each frame adds 500 × deltaTime. The first frame that passes the rank clamps the value
		// to the rank exactly and ends, so a rank of 3 shows 3位 almost immediately.
		if( _fScore > SelectorData.InGameData._FinalResultData._nRanking )
		{
			_fScore = SelectorData.InGameData._FinalResultData._nRanking;
			_nState = (int)eState._END;
		}

		int nResultScore = (int)_fScore;
		lbScore.text = nResultScore.ToString() + "位";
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
		sprLine.fillAmount = 1;
		lbText.text = "ランキング";
		// The label's GameObject must carry a TypewriterEffect component, or this lookup returns
		// nothing to finish.
		TypewriterEffect Effect = lbText.gameObject.GetComponent<TypewriterEffect>();
		Effect.Finish();
		lbScore.text = SelectorData.InGameData._FinalResultData._nRanking.ToString() + "位";
	}
}
