/*
 * Shows the cards gained in a normal result. After the underline fills, a coroutine spawns one
 * ResultCardIcon every 0.1 seconds for each id in _GetCardList, and getEndCard turns true once the
 * list is exhausted. Ids below 1300000 are looked up in the unit card table and the rest in the
 * spell card table, and each icon gets that row's cardimg_id. setEndCard builds the rest of the
 * row at once.
 */
using UnityEngine;
using System.Collections;

public class ResultCard : Master {
    
	#region public
	public UILabel 		_Text;
	public UISprite 	sprLine;
	#endregion
	
	#region temp
	enum eState
	{
		_INIT		= 0,
		_LINE		,
		_CARD		,
		_END
	}
	private int 		_nState 		= 0;
	/// <summary>
	/// Index of the card the coroutine is placing; setEndCard continues from this value.
	/// </summary>
	private int			nCardCnt		= 0;
	private float 		_fFill 			= 0;
	/// <summary>
	/// Set while the coroutine runs. Update calls Card every frame during _CARD, so this flag makes
	/// the coroutine start only once.
	/// </summary>
	private bool		_bIsCardItem	= false;
	/// <summary>
	/// Icons sit at y 15 and x = index × 70 + 20, so the first three land at x 20, 90 and 160.
	/// </summary>
	private float		_fCardPosX		= 20;
	private float		_fCardPosY		= 15;
	private float		_fCardDis		= 70.0f;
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
			case (int)eState._LINE: Line();	break;
			case (int)eState._CARD: if( _bIsCardItem == false ) Card();   break;
		}
	}

	#region user function
	private void Init()
	{
		_fFill = 0;
		_Text.text = "獲得カード";
		sprLine.fillAmount = 0;
	}

	private void Line()
	{
		_fFill += 2.0f * Time.deltaTime;
		sprLine.fillAmount = _fFill;
		if( _fFill > 1 )
		{
			_fFill = 0;
			_nState = (int)eState._CARD;
		}
	}

	private void Card()
	{
		_bIsCardItem = true;
		StartCoroutine(CardItem());
	}
	#endregion

	public bool getEndCard()
	{
		if( _nState == (int)eState._END )
		{
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// Sets _END first, which makes the coroutine's while condition fail when it next resumes. It
	/// then instantiates icons under this object for every index from nCardCnt to the end of the
	/// list.
	/// </summary>
	public void setEndCard()
	{
		_nState = (int)eState._END;
		_Text.text = "獲得カード";
		TypewriterEffect Effect = _Text.gameObject.GetComponent<TypewriterEffect>();
		Effect.Finish();
		sprLine.fillAmount = 1;
		
		for( int i=nCardCnt; i<SelectorData.InGameData._NormalResultData._GetCardList.Count; i++ )
		{
			ResultCardIcon _CardObj = Instantiate( Resources.Load( "Prefabs/Result/ResultCardIcon",typeof(ResultCardIcon)) ) as ResultCardIcon;
			_CardObj.transform.parent = this.gameObject.transform;
			_CardObj.transform.localScale = new Vector3(1.0f,1.0f,1.0f);
			_CardObj.transform.localPosition = new Vector3(i*_fCardDis+_fCardPosX,_fCardPosY,0.0f);
			// A missing table row leaves the spawned icon without a card image rather than
			// skipping it.
			if( SelectorData.InGameData._NormalResultData._GetCardList[i] < 1300000 )
			{
				CardUnit_Data_Param _CardUnitData = SelectorDB.Instance.GetParam<CardUnit_Data_Param>( SelectorData.InGameData._NormalResultData._GetCardList[i], 0 );
				if( _CardUnitData != null )
				{
					_CardObj.setCard( _CardUnitData.cardimg_id );
				}
			}
			else
			{
				CardSpell_Data_Param _CardUnitData = SelectorDB.Instance.GetParam<CardSpell_Data_Param>( SelectorData.InGameData._NormalResultData._GetCardList[i], 0 );
				if( _CardUnitData != null )
				{
					_CardObj.setCard( _CardUnitData.cardimg_id );
				}
			}
		}
	}
	
	IEnumerator CardItem()
    {
				nCardCnt = 0;
        while( _nState != (int)eState._END )
        {
			if( nCardCnt < SelectorData.InGameData._NormalResultData._GetCardList.Count )
			{
				ResultCardIcon _CardObj = Instantiate( Resources.Load( "Prefabs/Result/ResultCardIcon",typeof(ResultCardIcon)) ) as ResultCardIcon;
				// Here the parent comes from @var.FindMaster("ResultCard") rather than this
				// object's own transform, as used in setEndCard.
				GameObject MasterObj = @var.FindMaster("ResultCard").gameObject;
				_CardObj.transform.parent = MasterObj.transform;
				_CardObj.transform.localScale = new Vector3(1.0f,1.0f,1.0f);
				_CardObj.transform.localPosition = new Vector3(nCardCnt*_fCardDis+_fCardPosX,_fCardPosY,0.0f);
				if( SelectorData.InGameData._NormalResultData._GetCardList[nCardCnt] < 1300000 )
				{
					CardUnit_Data_Param _CardUnitData = SelectorDB.Instance.GetParam<CardUnit_Data_Param>( SelectorData.InGameData._NormalResultData._GetCardList[nCardCnt], 0 );
					if( _CardUnitData != null )
					{
						_CardObj.setCard( _CardUnitData.cardimg_id );
					}
				}
				else
				{
					CardSpell_Data_Param _CardUnitData = SelectorDB.Instance.GetParam<CardSpell_Data_Param>( SelectorData.InGameData._NormalResultData._GetCardList[nCardCnt], 0 );
					if( _CardUnitData != null )
					{
						_CardObj.setCard( _CardUnitData.cardimg_id );
					}
				}
			}
			else
			{
				// When the list is exhausted, the state becomes _END and the flag clears. With an
				// empty list this happens on the first pass.
				_nState = (int)eState._END;
				_bIsCardItem = false;
				break;
				
			}
			yield return new WaitForSeconds(0.1f);
			// The index advances only after the wait, so for the whole 0.1 seconds nCardCnt still
			// equals the index of the card just placed.
			nCardCnt++;
        }

        yield return null;
    }
}
