/*
 * Animates the player-experience block. The underline fills, then the gauge fills toward the
 * experience ratio, applying pending level-ups along the way, and the label ends on the truncated
 * percentage. setEndEXP reaches the same end state in one call.
 */
using UnityEngine;

public class ResultEXP : Master {
    
	#region public
	public UILabel 		_Text;
	public UISprite 	sprLine;
	public UISprite 	sprGage;
	public UISprite 	sprGageBack;
	public UILabel 		lbEXP;
	#endregion
	
	#region temp
	enum eState
	{
		_INIT		= 0,
		_LINE		,
		_GAGE		,
		_END
	}
	private int 		_nState 		= 0;
	private float 		_fFill 			= 0;
	private int			_nRatio			= 0;
	/// <summary>
	/// Target fill for the current gauge pass, taken as the absolute value of MyData.ExpRatio.
	/// </summary>
	private float		_fExpGage		= 0;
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
			case (int)eState._GAGE: Gage();		break;
		}
	}

	#region user function
	private void Init()
	{
		_fFill = 0;
		_fExpGage = Mathf.Abs(SelectorData.MyData.ExpRatio);
		sprLine.fillAmount = 0;
		sprGage.fillAmount = 0;
		sprGageBack.fillAmount = 1;
		_Text.text = "プレイヤー経験値";
	}

	private void Line()
	{
		_fFill += 2.0f * Time.deltaTime;
		sprLine.fillAmount = _fFill;
		if( _fFill > 1 )
		{
			_fFill = 0;
			// The background gauge is kept full while the front gauge grows over it.
			sprGageBack.fillAmount = 1;
			_nState = (int)eState._GAGE;
		}
	}

	private void Gage()
	{
		// The gauge restarts at 0 after Line and grows by 2 per second. Outside the tutorial, a
		// pass ends when it reaches the target or 1.
		_fFill += 2.0f * Time.deltaTime;
		sprGage.fillAmount = _fFill;
		if( SelectorData.InGameData._bGameTutorial == false )
		{
			if( _fFill >= _fExpGage
			|| _fFill >= 1 )
			{
				// With a ratio of 1 or more and _nLvelUp above 0, this calls MyData.LevelUp,
				// rereads the ratio and starts a new pass from empty. Otherwise the gauge settles
				// at the ratio; for example, 0.37 stops at a fill of 0.37 and shows 37%.
				if( Mathf.Abs(SelectorData.MyData.ExpRatio) >= 1 )
				{
					if( SelectorData.InGameData._NormalResultData._nLvelUp > 0 )
					{
						SelectorData.MyData.LevelUp( SelectorData.InGameData._NormalResultData._nLvelUp
													,SelectorData.InGameData._NormalResultData._nMaxStamina
													,SelectorData.InGameData._NormalResultData._nCardSlot );
					}
					else
					{
						sprGage.fillAmount = _fExpGage;
						float fRatio = _fExpGage * 100;
						_fFill = 0;
						int nRatio = (int)fRatio;
						lbEXP.text = nRatio.ToString() + "%";
						_nState = (int)eState._END;

					}
					// These reassignments run after both branches, including the one that has just
					// set _END.
					_fExpGage = Mathf.Abs(SelectorData.MyData.ExpRatio);
					_fFill = 0;
				}
				else
				{
					sprGage.fillAmount = _fExpGage;
					float fRatio = _fExpGage * 100;
					_fFill = 0;
					int nRatio = (int)fRatio;
					lbEXP.text = nRatio.ToString() + "%";
					_nState = (int)eState._END;
				}
			}
		}
		else
		{
			// In the tutorial the real ratio is ignored. The gauge stops once the fill passes 0.5
			// and the label shows a fixed 50%.
			if( _fFill > 0.5f	)
			{
				float fRatio = 50;
				_fFill = 0;
				int nRatio = (int)fRatio;
				lbEXP.text = nRatio.ToString() + "%";
				_nState = (int)eState._END;
			}
		}
	}
	#endregion
	
	public bool getEndEXP()
	{
		if( _nState == (int)eState._END )
		{
			return true;
		}
		
		return false;
	}
	
	public void setEndEXP()
	{
		_Text.text = "プレイヤー経験値";
		TypewriterEffect Effect = _Text.gameObject.GetComponent<TypewriterEffect>();
		Effect.Finish();
		sprLine.fillAmount = 1;
		float fRatio = Mathf.Abs(SelectorData.MyData.ExpRatio);
		// Keeps calling LevelUp while the ratio is above 1 and a level-up is pending. The loop
		// exits only when the reread ratio is 1 or less or _nLvelUp is 0.
		while(true)
		{
			if( fRatio > 1 )
			{
				if( SelectorData.InGameData._NormalResultData._nLvelUp > 0 )
				{
					SelectorData.MyData.LevelUp( SelectorData.InGameData._NormalResultData._nLvelUp
												,SelectorData.InGameData._NormalResultData._nMaxStamina
												,SelectorData.InGameData._NormalResultData._nCardSlot );	
				}
				else
				{
					sprGage.fillAmount = fRatio;
					break;
				}
				fRatio = Mathf.Abs(SelectorData.MyData.ExpRatio);
			}
			else
			{
				sprGage.fillAmount = fRatio;
				break;	
			}
		}
		float fWinRatio = fRatio * 100;
		// The int cast truncates, so a ratio of 0.999 shows 99%.
		int nRatio = (int)fWinRatio;
		lbEXP.text = nRatio.ToString()  + "%";
		_nState = (int)eState._END;
	}
}
