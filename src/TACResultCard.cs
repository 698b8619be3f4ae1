/*
 * Plays the card section of a time-attack result. A header line fills in, then one icon for each
 * entry of _GetCardList is spawned every 0.1 s along a row, and the state reaches _END after the
 * last icon. Update drives an int state machine, and Card hands the spawning to the CardItem
 * coroutine, which shares nCardCnt and _bIsCardItem with it. setEndCard skips the animation and
 * spawns the remaining icons from nCardCnt at once.
 */
using UnityEngine;
using System.Collections;

public class TACResultCard : Master
{
    public UILabel _Text;

    public UISprite sprLine;

	/// <summary>
	/// Holds an eState value as an int; its default of 0 is _INIT, so the first Update runs Init.
	/// </summary>
	private int _nState;

    /// <summary>
    /// Index into _GetCardList of the icon the coroutine is placing; setEndCard resumes from this
    /// index.
    /// </summary>
    int nCardCnt;

	private float _fFill;
	
	enum eState
	{
		_INIT,
		_LINE,
		_CARD,
		_END,
	}
	
    /// <summary>
    /// True while the coroutine runs, so the _CARD state starts it only once.
    /// </summary>
    bool _bIsCardItem = false;

    /// <summary>
    /// Row layout: icon i sits at x = 145 + i * 70, y = 15 in local space.
    /// </summary>
    float _fCardPosX = 145.0f;
    float _fCardPosY = 15.0f;
    float _fCardDis = 70.0f;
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
		case (int)eState._CARD:
				if( !_bIsCardItem )
					Card();
			break;
		case (int)eState._END:
			break;
		}

	}
	
	private void Init()
	{
		_fFill = 0.0f;

        _Text.text = "カード";
		sprLine.fillAmount = 0;
	}
	
	private void Line()
	{
		// Grows by 2 per second, so the line takes about half a second to fill.
		_fFill += 2.0f * Time.deltaTime;
		sprLine.fillAmount = _fFill;
		
		if( _fFill > 1.0f )
		{
			_fFill = 0.0f;
			_nState = (int)eState._CARD;
		}
	}

    private void Card()
    {
        // Set before starting the coroutine so that the next frame's _CARD case does not start a
        // second one.
        _bIsCardItem = true;
         
        StartCoroutine( CardItem() );
    }

	public bool getEndCard()
	{
		if( _nState == (int)eState._END )
			return true;
		else
			return false;
	}
	
	public void setEndCard()
	{
		_nState = (int)eState._END;
		sprLine.fillAmount = 1.0f;
	    
        for(int i=nCardCnt; i < SelectorData.InGameData._TimeAttackResultData._GetCardList.Count; i++)
	    {
            ResultCardIcon pCardObj = Instantiate( Resources.Load("Prefabs/Result/ResultCardIcon", typeof( ResultCardIcon ) ) ) as ResultCardIcon;
            pCardObj.transform.parent = gameObject.transform;
            pCardObj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            pCardObj.transform.localPosition = new Vector3(((float)i * _fCardDis) + _fCardPosX, _fCardPosY, 0.0f); 

            // IDs below 1300000 are looked up as unit cards and the rest as spell cards; an ID
            // with no row leaves the icon without an image.
            if(SelectorData.InGameData._TimeAttackResultData._GetCardList[i] < 1300000 )
            {
                CardUnit_Data_Param _CardUnitData = (CardUnit_Data_Param)SelectorDB.Instance.GetParam<CardUnit_Data_Param>( SelectorData.InGameData._TimeAttackResultData._GetCardList[i], 0 );
	            if( _CardUnitData != null )
	            {
                    // setCard adds the "thum_" prefix itself, as on the animated path.
                    pCardObj.setCard( _CardUnitData.cardimg_id );
                   
                }
            }
            else
            {
                CardSpell_Data_Param _CardUnitData = (CardSpell_Data_Param)SelectorDB.Instance.GetParam<CardSpell_Data_Param>( SelectorData.InGameData._TimeAttackResultData._GetCardList[i], 0 );
	            if( _CardUnitData != null )
	            {
                    pCardObj.setCard( _CardUnitData.cardimg_id );
                    
                }
            }
	    }
	}

    private IEnumerator CardItem()
    {
        nCardCnt = 0;
        // Stops once setEndCard sets _END; the state is checked after each 0.1 s wait.
        while( _nState != (int)eState._END )
        {           
            if( nCardCnt < SelectorData.InGameData._TimeAttackResultData._GetCardList.Count)
            {
                ResultCardIcon pCardObj = Instantiate( Resources.Load("Prefabs/Result/ResultCardIcon", typeof( ResultCardIcon ) ) ) as ResultCardIcon;
                // Icons are parented to the object found by this name, whereas setEndCard uses
                // gameObject.
                GameObject pObj = FindMaster("TACResultCard").gameObject;
                pCardObj.transform.parent = pObj.transform;
                pCardObj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
                // For the third card (nCardCnt 2), x = 2 * 70 + 145 = 285.
                pCardObj.transform.localPosition = new Vector3(((float)nCardCnt * _fCardDis) + _fCardPosX, _fCardPosY, 0.0f); 

                if(SelectorData.InGameData._TimeAttackResultData._GetCardList[nCardCnt] < 1300000 )
                {
                    CardUnit_Data_Param _CardUnitData = (CardUnit_Data_Param)SelectorDB.Instance.GetParam<CardUnit_Data_Param>( SelectorData.InGameData._TimeAttackResultData._GetCardList[nCardCnt], 0 );
	                if( _CardUnitData != null )
	                {
                        pCardObj.setCard( _CardUnitData.cardimg_id);
                    }
                }
                else
                {
                    CardSpell_Data_Param _CardUnitData = (CardSpell_Data_Param)SelectorDB.Instance.GetParam<CardSpell_Data_Param>( SelectorData.InGameData._TimeAttackResultData._GetCardList[nCardCnt], 0 );
	                if( _CardUnitData != null )
	                {
                        pCardObj.setCard( _CardUnitData.cardimg_id);
                    }
                }
            }
            else
            {
                 // An empty list reaches this branch on the first pass, so the state ends with no
                 // wait.
                 _nState = (int)eState._END;
                  _bIsCardItem = false;
                break;
            }
            yield return new WaitForSeconds(0.1f);
            nCardCnt++;
        }

        yield return null;
    }
}
