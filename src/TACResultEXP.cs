/*
 * Animates the player-experience panel. A header line fills, then the gauge fills toward the
 * absolute ExpRatio, applying pending level-ups along the way, and the final ratio is shown as a
 * percentage. OnEnable rewinds the state machine to _INIT so that each activation replays it, and
 * Update steps through _LINE and then _GAGE until _END. setEndEXP jumps straight to the final
 * values, and getEndEXP reports completion.
 */
using UnityEngine;

public class TACResultEXP : Master
{
	public UILabel _Text;
	
	public UISprite sprLine;
	public UISprite sprGage;
    public UISprite sprGageBack;
	
	public UILabel lbEXP;
	
	private int _nState;
	
	enum eState
	{
		_INIT,
		_LINE,
		_GAGE,
		_END,
	}

	private float _fFill;
	
	private int _nRatio;

    /// <summary>
    /// Target fill for the gauge; it is re-read after each level-up.
    /// </summary>
    private float _fExpGage;
	
	// Use this for initialization
	void Start () 
	{
		
	}
	
	
    private void OnEnable()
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
		case (int)eState._GAGE:
				Gage();
			break;
		}
	}
	
	private void Init()
	{
		_fFill = 0.0f;
		
		sprLine.fillAmount = 0;
		sprGage.fillAmount = 0;
        sprGageBack.fillAmount = 0;
        // The absolute value is used, so a negative ratio fills the same as its positive.
        _fExpGage = Mathf.Abs(SelectorData.MyData.ExpRatio);

        _Text.text = "プレイヤー経験値";
	}
	
	private void Line()
	{
		_fFill += 2.0f * Time.deltaTime;
		sprLine.fillAmount = _fFill;
		
		if( _fFill > 1.0f )
		{
			_fFill = 0.0f;
            // The backing gauge appears full at once while the front gauge animates.
            sprGageBack.fillAmount = 1.0f;
			_nState = (int)eState._GAGE;
		}
	}
	
	private void Gage()
	{
		_fFill += 2.0f * Time.deltaTime;
		sprGage.fillAmount = _fFill;

        if( !SelectorData.InGameData._bGameTutorial )
        {
            // Stops at the target or at a full bar, whichever comes first, so a ratio above 1
            // stops at 1 and goes on to the level-up check.
            if (_fFill >= _fExpGage || _fFill >= 1.0f)
            {
                // A ratio of 1 or more with a pending level-up calls LevelUp, re-reads the ratio
                // and refills the gauge from zero toward it. This repeats until the ratio falls
                // below 1 or no level-up is pending.
                if (Mathf.Abs(SelectorData.MyData.ExpRatio) >= 1.0f)
                {
                    if (SelectorData.InGameData._NormalResultData._nLvelUp > 0)
                        SelectorData.MyData.LevelUp(SelectorData.InGameData._NormalResultData._nLvelUp, SelectorData.InGameData._NormalResultData._nMaxStamina, SelectorData.InGameData._NormalResultData._nCardSlot);
                    else
                    {
                        sprGage.fillAmount = _fExpGage;
                        // The percentage is truncated: a ratio of 0.376 shows as 37%.
                        float fScore = _fExpGage * 100.0f;
                        _fFill = 0.0f;
                        int tmpScore = (int)fScore;
                        lbEXP.text = tmpScore.ToString() + "%";
                        _nState = (int)eState._END;
                    }
                    _fExpGage = Mathf.Abs(SelectorData.MyData.ExpRatio);
                    _fFill = 0.0f;
                }
                else
                {
                    sprGage.fillAmount = _fExpGage;
                    float fScore = _fExpGage * 100.0f;
                    _fFill = 0.0f;
                    int tmpScore = (int)fScore;
                    lbEXP.text = tmpScore.ToString() + "%";
                    _nState = (int)eState._END;
                }
            }
        }
        else
        {
            // During the tutorial the ratio is ignored; the gauge stops just past half and always
            // shows 50%.
            if( _fFill > 0.5f )
            {
                float fScore = 50.0f;
                _fFill = 0.0f;
                int tmpScore = (int)fScore;
                lbEXP.text = tmpScore.ToString() + "%";
                _nState = (int)eState._END;
            }
        }
	}
	
	public bool getEndEXP()
	{
		if( _nState == (int)eState._END )
			return true;
		else
			return false;
	}
	
	public void setEndEXP()
	{
		_nState = (int)eState._END;
        _Text.text = "プレイヤー経験値";

        // Finishes the typewriter effect on the header at once; the label must carry a
        // TypewriterEffect component.
        TypewriterEffect _RenameText = _Text.gameObject.GetComponent<TypewriterEffect>();
        _RenameText.Finish();
        
        sprLine.fillAmount = 1.0f;

        float fExpRatio = Mathf.Abs(SelectorData.MyData.ExpRatio);

        // The loop ends once ExpRatio drops to 1 or less, or when no level-up is pending; if
        // LevelUp does not lower it, this loop does not end.
        while (true)
        {
            // Compares with > 1 where Gage uses >= 1, so a ratio of exactly 1.0 is shown here as
            // 100% without a LevelUp call.
            if (fExpRatio > 1.0f)
            {
                if (SelectorData.InGameData._NormalResultData._nLvelUp > 0)
                    SelectorData.MyData.LevelUp(SelectorData.InGameData._NormalResultData._nLvelUp, SelectorData.InGameData._NormalResultData._nMaxStamina, SelectorData.InGameData._NormalResultData._nCardSlot);
                else
                {
                    sprGage.fillAmount = fExpRatio;
                    break;
                }

                fExpRatio = Mathf.Abs(SelectorData.MyData.ExpRatio);
            }
            else
            {
                sprGage.fillAmount = fExpRatio;
                break;
            }
        }

        float fScore = fExpRatio * 100.0f;
        int tmpScore = (int)fScore;
        lbEXP.text = tmpScore.ToString() + "%";
    }
}
