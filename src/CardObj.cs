/*
 * Represents one card in hand by pairing a CardUnit prefab with an invisible target GameObject
 * that the card chases on each Move call. CreateCard fills the data fields through setCardData and
 * then builds either an arts card or a base card, so it must run before any method that touches
 * _CardObj, _TargetObj or _SummonObj. Once built, the caller drives it frame by frame: CardReady
 * plays the grow-and-flip intro, CheckActive tints it by mana or arts, CheckFortune toggles the
 * effect, and Move ends in CheckImage, which swaps a sign card for its summoned unit. ActiveSpell
 * and ActiveArts spawn the cast effect.
 */
using UnityEngine;

public class CardObj
{
	/// <summary>
	/// Slot values 0 to 4, matching the cases handled by setPosition.
	/// </summary>
	public enum eCardPosition
	{
		_1 = 0,
		_2,
		_3,
		_4,
		_5
	}

	//Card Obj
	private CardUnit _CardObj;
	/// <summary>
	/// Created empty for every card; only base cards of type sign get a unit created in it.
	/// </summary>
	private SummonObj _SummonObj;
	/// <summary>
	/// Resting local position of the target, written by setPosition and setOverPosition and read by
	/// InitPositon and CheckInitPosition.
	/// </summary>
	private Vector3 _v3CurrentPos;
	/// <summary>
	/// Empty GameObject under the same panel as the card; Move pulls the card toward its world
	/// position.
	/// </summary>
	private GameObject _TargetObj;

	/// <summary>
	/// Stays true while the CardReady intro is still playing.
	/// </summary>
	private bool _bIsReady = true;
	/// <summary>
	/// First intro phase: grow to full scale before flipping.
	/// </summary>
	private bool _bScale = true;

	private int _nTouchState;
	/// <summary>
	/// World units per second that Move passes to MoveTowards after scaling by deltaTime.
	/// </summary>
	private float _fCardSpeed;

	private int _nPosition;
	private bool _bIsSelected;

	private bool _bIsActive;
	/// <summary>
	/// True while a sign card is hidden above the y threshold and its unit is shown instead.
	/// </summary>
	private bool _bIsCharImage;

	/// <summary>
	/// Created only for base cards, so CheckFortune returns early for arts cards.
	/// </summary>
	private GameObject _FortuneEff;
	
	//Card Data
	private bool _bChanged = false;

	private CardBase _CardBase;
	
	private int _nIndex;
	private string _strResName;
	private string _strType;
	private int _nCost;
	private int _nCardLevel;
	private string _strCardName;
	private int _nSkillIdx;
	private int _nSkillLevel;
	private float _fRange;

	//Spell Data
	private string _Elemental;
	private int _WpCharge;
	private string _strTargetType;
	private string _strAllyType;
	private string _strActionType;

	//UI Objects
	public UISprite _sprCard;
	public UILabel _lbCost;
	public UILabel _lbLevel;
	public UILabel _lbName;
	public UISprite[] _sprLevel = new UISprite[5];
	public GameObject _LevelObj;

	void Awake()
	{
	}

	void Start () {	
	}
	
	void Update () {

	}


	//////////////////Interface//////////////////

	public int getCardCost() { return _nCost; }
	public int getPosition() { return _nPosition; }
	public int getSkillIdx() { return _nSkillIdx; }
	public int getSkillLevel() { return _nSkillLevel; }
	public float getCardRange() { return _fRange; }
	/// <summary>
	/// Returns the resource name (ResPath or cardimg_id), not _strCardName.
	/// </summary>
	public string getCardName() { return _strResName; }
	public string getCardElemental() { return _Elemental; }
	public int getCardCharge() { return _WpCharge; }
	public string getCardType() { return _strType; }
	public string getTargetType() { return _strTargetType; }
	public string getAllyType() { return _strAllyType; }
	public string getActionType() { return _strActionType; }

	public SummonObj getSummonObj()
	{
		return _SummonObj;
	}

	/// <summary>
	/// Throws if no card has been created, because _SummonObj is only set in CreateArtsCard or
	/// CreateBaseCard.
	/// </summary>
	public UnitObj getUnitObj()
	{
		return _SummonObj.getUnitObj();
	}

	/// <summary>
	/// Snaps the card, its unit and the target back to the stored resting position at once, with no
	/// movement.
	/// </summary>
	public void InitPositon()
	{
		_CardObj.transform.localPosition = _v3CurrentPos;
		_SummonObj.setLocalPosition(_v3CurrentPos);
		_TargetObj.transform.localPosition = _v3CurrentPos;
	}

	/// <summary>
	/// The slot x is -270 + 180 * nPosition with y at -20; for example, slot 2 active gives (90,
	/// -20, -20), and inactive gives z 0. Any other value still updates _nPosition but leaves the
	/// target where it was.
	/// </summary>
	public void setPosition(bool bActive,int nPosition)
	{
		_nPosition = nPosition;

		float fAddZ = 0.0f;
		if( bActive == true )
		{
			fAddZ = -20.0f;
		}

		switch(nPosition)
		{
		case 0:
			_TargetObj.transform.localPosition = new Vector3(-270,-20,fAddZ);
			break;
		case 1:
			_TargetObj.transform.localPosition = new Vector3(-90,-20,fAddZ);
			break;
		case 2:
			_TargetObj.transform.localPosition = new Vector3(90,-20,fAddZ);
			break;
		case 3:
			_TargetObj.transform.localPosition = new Vector3(270,-20,fAddZ);
			break;
		case 4:
			_TargetObj.transform.localPosition = new Vector3(450,-20,fAddZ);
			break;
		}

		// Records whatever the target now holds as the resting spot, including the unchanged spot
		// after an out-of-range slot.
		_v3CurrentPos = _TargetObj.transform.localPosition;
	}

	/// <summary>
	/// Keeps the resting x and y and only switches z between -20 and 0, then stores the result as
	/// the new resting spot.
	/// </summary>
	public void setOverPosition(bool bOver)
	{
		if( bOver == true )
		{
			_TargetObj.transform.localPosition = new Vector3(_v3CurrentPos.x,_v3CurrentPos.y,-20.0f);
		}
		else
		{
			_TargetObj.transform.localPosition = new Vector3(_v3CurrentPos.x,_v3CurrentPos.y,0.0f);	
		}
		_v3CurrentPos = _TargetObj.transform.localPosition;
	}

	public GameObject getTargetObj()
	{
		return _TargetObj;
	}

	public int getTouchState()
	{
		return _nTouchState;
	}

	public void setTouchState(int nState)
	{
		_nTouchState = nState;
	}

	public void setSpeed(float fSpeed)
	{
		_fCardSpeed = fSpeed;
	}

	public int getIndex()
	{
		return _nIndex;
	}

	public void setIndex(int nIdx)
	{
		_nIndex = nIdx;
	}

	/// <summary>
	/// The collider belongs to the moving card, not to the target.
	/// </summary>
	public Collider2D getCollider2D()
	{
		return _CardObj.collider2D;
	}

	public bool IsActive()
	{
		return _bIsActive;
	}

	public bool IsSelected()
	{
		return _bIsSelected;
	}

	public void Show()
	{
		_CardObj.gameObject.SetActive(true);
	}

	public void Hide()
	{
		_CardObj.gameObject.SetActive(false);
	}

	/// <summary>
	/// Card and target both move to z -5, so Move keeps them level; _v3CurrentPos is not updated,
	/// so CheckInitPosition reads false while the card is selected.
	/// </summary>
	public void Selected()
	{
		_bIsSelected = true;

		_CardObj.transform.localPosition = new Vector3(_CardObj.transform.localPosition.x,_CardObj.transform.localPosition.y ,-5.0f);
		_TargetObj.transform.localPosition = new Vector3(_TargetObj.transform.localPosition.x,_TargetObj.transform.localPosition.y ,-5.0f);

		_CardObj.setSelected(true);
	}

	public void Deselected()
	{
		_bIsSelected = false;

		_CardObj.transform.localPosition = new Vector3(_CardObj.transform.localPosition.x,_CardObj.transform.localPosition.y ,0.0f);
		_TargetObj.transform.localPosition = new Vector3(_TargetObj.transform.localPosition.x,_TargetObj.transform.localPosition.y ,0.0f);

		_CardObj.setSelected(false);
	}

	/// <summary>
	/// Moves only the target, keeping its z; the card catches up over later Move calls.
	/// </summary>
	public void MoveTo( Vector2 v2Pos)
	{
		_TargetObj.transform.position = new Vector3( v2Pos.x,v2Pos.y,_TargetObj.transform.position.z );
	}

	/// <summary>
	/// Arts cards compare the current arts value in whole units of 10000 to the cost; other cards
	/// compare mana. Active cards are white and inactive cards 0.4 grey, and a selected card drops
	/// to 0.3 alpha.
	/// </summary>
	public void CheckActive()
	{
		if( getCardType() == "arts" )
		{
			// The cast applies before the division, so this is integer division: 25000 gives 2,
			// which activates a cost 2 card but not a cost 3 card.
			int nArtsValue = (int)SelectorData.InGameData._fCurrentArts/10000;
			if( nArtsValue >= _nCost )
			{
				_bIsActive = true;
			}
			else
			{
				_bIsActive = false;
			}

			// Even an affordable arts card stays inactive while the arts panel is off.
			if( SelectorData.InGameData._bArtsPanel == false )
			{
				_bIsActive = false;
			}
		}
		else
		{
			if( SelectorData.InGameData._fCurrentMana >= _nCost )
			{
				_bIsActive = true;
			}
			else
			{
				_bIsActive = false;
			}
		}

		if( _bIsActive == true )
		{
			// Glow is not switched on while the unit stands in for the card, and it is not
			// switched off there either.
			if( _bIsCharImage == false )
			{
				_CardObj.setGlow( true );
			}
			
			Color color = new Color(1.0f,1.0f,1.0f,1.0f);
			if( _bIsSelected == true )
			{
				color = new Color(1.0f,1.0f,1.0f,0.3f);
			}
			setColor(color);
		}
		else
		{
			_CardObj.setGlow( false );

			Color color = new Color(0.4f,0.4f,0.4f,1.0f);
			if( _bIsSelected == true )
			{
				color = new Color(0.4f,0.4f,0.4f,0.3f);
			}
			setColor(color);
		}
	}

	/// <summary>
	/// The effect shows only for an unselected spell card while the fortune buff is active and the
	/// arts panel is off. Non-spell cards leave the effect as it is while the arts panel is off.
	/// </summary>
	public void CheckFortune()
	{
		if( _FortuneEff == null )
		{
			return;
		}

		if( SelectorData.InGameData._bArtsPanel == false  )
		{
			if( _CardBase._cardType == CARD_TYPE.SPELL )
			{
				if( SelectorData.InGameData._Buff.IsFortune() == true )
				{
					if( _bIsSelected == false )
					{
						_FortuneEff.gameObject.SetActive(true);
					}
					else
					{
						_FortuneEff.gameObject.SetActive(false);
					}
				}
				else
				{
					_FortuneEff.gameObject.SetActive(false);
				}
			}
		}
		else
		{
			_FortuneEff.gameObject.SetActive(false);
		}



	}

	/// <summary>
	/// Above local y 100 the card counts as lifted. A sign card hides itself and shows its unit at
	/// 0.8 alpha, an arts card fades to 0.3, and other cards fade only when their target type is
	/// target. Below the threshold each case is reversed.
	/// </summary>
	public void CheckImage()
	{
		if( _CardObj.transform.localPosition.y > 100.0f )
		{
			if( getCardType() == "sign" )
			{
				// The flag makes the swap happen once per crossing instead of on every Move.
				if( _bIsCharImage == false )
				{
					Hide();

					setUnitAlpha(0.8f);

					_bIsCharImage = true;
				}
			}
			else if( getCardType() == "arts")
			{
				_CardObj.setSpellSelected(false);
				_CardObj.setSpellAlpha(0.3f);

			}
			else
			{
				_CardObj.setSpellSelected(false);

				if( getTargetType() == "target" )
				{
					_CardObj.setSpellAlpha(0.3f);
				}
			}
		}
		else
		{
			if( getCardType() == "sign" )
			{
				if( _bIsCharImage == true )
				{

					Show();

					setUnitAlpha(0.0f);

					_bIsCharImage = false;
				}
			}
			else if( getCardType() == "arts" )
			{
				_CardObj.setSpellSelected(true);
				_CardObj.setSpellAlpha(1.0f);
			}
			else
			{
				_CardObj.setSpellSelected(true);

				if( getTargetType() == "target" )
				{
					_CardObj.setSpellAlpha(1.0f);
				}
			}
		}
	}

	/// <summary>
	/// Steps the card toward the target, places the unit one further step along from the card's new
	/// position, then reruns the lifted-image check.
	/// </summary>
	public void Move()
	{
		float fMoveSpeed = _fCardSpeed * Time.deltaTime;
		_CardObj.transform.position = Vector3.MoveTowards(_CardObj.transform.position, _TargetObj.transform.position , fMoveSpeed );
		_SummonObj.setPosition( Vector3.MoveTowards(_CardObj.transform.position, _TargetObj.transform.position , fMoveSpeed) );
		
		// After arrival the speed rises to 50 for later moves unless setSpeed overrides it.
		if( CheckMove() == false )
		{
			_fCardSpeed = 50.0f;
		}

		CheckImage();
	}

	/// <summary>
	/// Plays one step per call through three phases: scale up to 1, rotate to 90 degrees and reveal
	/// the texture, then rotate back through 270 to 0 and show the effect. It clears _bIsReady at
	/// the end, so later calls do nothing.
	/// </summary>
	public void CardReady()
	{
		if( _CardObj != null && _bIsReady == true)
		{
			if( _bScale == true )
			{

				// Base cards start at 0.7 scale, so at 10 units per second this takes about 0.03
				// seconds; arts cards start at 1 and skip this phase on the first call.
				float fScaleSpeed = 10.0f * Time.deltaTime;
				Vector3 v3Scale = new Vector3(1.0f,1.0f,1.0f);
				_CardObj.transform.localScale = Vector3.MoveTowards( _CardObj.transform.localScale, v3Scale, fScaleSpeed );
				
				if( _CardObj.transform.localScale.x >= 1.0f )
				{
					_bScale = false;
				}
			}
			else if( _bChanged == false)
			{
				// Rotation steps are a fixed 10 degrees per call, not scaled by time, so reaching
				// 90 takes about nine calls.
				_CardObj.transform.Rotate(0,10.0f,0.0f);

				if( _CardObj.transform.localEulerAngles.y >=  90 )
				{
					_CardObj.setTexture(_strResName);
					_CardObj.setVisible(true);

					_bChanged = true;

					// Jumping to -90 lets the second half turn the revealed face in from the other
					// side.
					_CardObj.transform.localEulerAngles = new Vector3(0.0f,-90.0f,0.0f);
				}
			}
			else
			{
				_CardObj.transform.Rotate(0,10.0f,0.0f);

				// Euler angles are read back in 0..360, so -90 reads as 270 and the turn ends
				// once the angle wraps past 360 back below 90.
				if( _CardObj.transform.localEulerAngles.y < 90  )
				{
					_bIsReady = false;

					_CardObj.transform.localEulerAngles = new Vector3(0.0f,0.0f,0.0f);

					_CardObj.ShowEffect();
				}
			}
		}
	}

	/// <summary>
	/// Refreshes cost, level and name on the card from the skill row for _nSkillIdx.
	/// </summary>
	public void setImageData()
	{
		Skill_Data_Param pSkill =  SelectorDB.Instance.GetParam<Skill_Data_Param>(_nSkillIdx, 0);
		if( pSkill == null )
		{
			SelectorLog.Instance.DebugErrorLog("Skill Data Load Fail: " + _nSkillIdx.ToString());
		}
		
		_CardObj.setCost(_nCost);
		
		_CardObj.setLevel(_strType, _nCardLevel);
		_CardObj.setCardName( pSkill.name );

	}

	public bool CheckReady()
	{
		return _bIsReady;
	}

	public void setCardReady(bool bReady)
	{
		_bIsReady = bReady;
	}

	public bool CheckMove()
	{
		// Uses Unity's approximate Vector3 equality, so tiny float differences still count as
		// arrived.
		if( _TargetObj.transform.position == _CardObj.transform.position )
		{
			return false;
		}
		return true;
	}

	public bool CheckInitPosition()
	{
		if( _TargetObj.transform.localPosition == _v3CurrentPos )
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// setCardData must run before the card is built, because the build reads _strResName, _nCost,
	/// _strType and the card level.
	/// </summary>
	public void CreateCard(bool bArts,CardBase pCardBase)
	{	
		_CardBase = pCardBase;
		
		setCardData(pCardBase);
		
		if( bArts == true )
		{
			CreateArtsCard(_strResName);
		}
		else
		{
			CreateBaseCard(_strResName);
		}

	}

	public void CreateSubSkill()
	{
		_SummonObj.CreateSubSkill( getSkillIdx(),_nSkillLevel);
	}
	
	public CardBase getCardData()
	{
		return _CardBase;
	}

	/// <summary>
	/// Card indices below 1300000 read the unit table, and the rest read the spell table; for
	/// example, 1299999 is treated as a unit card.
	/// </summary>
	public void setCardData( CardBase pCardBase)
	{
		CardUnit_Data_Param pParam = new CardUnit_Data_Param();
		CardSpell_Data_Param pSpell = new CardSpell_Data_Param();
		
		if( pCardBase._idx < 1300000 )
		{
			pParam = SelectorDB.Instance.GetParam<CardUnit_Data_Param>(pCardBase._idx, 0);

			_nIndex = pParam.card_id;
			_nCost = pParam.cost;
			_strType = pParam.card_type;
			// Unit cards take their image from the CardBase resource path and clear every spell
			// field.
			_strResName = pCardBase.ResPath;

			_strTargetType = string.Empty;
			_strAllyType = string.Empty;
			_strActionType = string.Empty;
			_strCardName = string.Empty;
			_fRange = 0;
			
			_Elemental = string.Empty;
			_WpCharge = (int)pParam.wp_charge;
			
			// A unit card's level comes from its skill level.
			_nCardLevel = pCardBase.SkillLevel;
			_nSkillIdx = pCardBase.SkillIdx;
			_nSkillLevel = pCardBase.SkillLevel;
		}
		else
		{
			pSpell = SelectorDB.Instance.GetParam<CardSpell_Data_Param>(pCardBase._idx, 0);
			
			if( pSpell == null )
			{
				SelectorLog.Instance.DebugErrorLog("Invaild Card Index - " + pCardBase._idx.ToString());
			}
			
			_nIndex = pSpell.card_id;
			_nCost = pSpell.cost;
			_strType = pSpell.card_type;
			_strResName = pSpell.cardimg_id;
			
			_strTargetType = pSpell.target_type;
			_strAllyType = pSpell.ally_type;
			_strActionType = pSpell.action_type;
			_strCardName = pSpell.name_jp;
			_fRange = pSpell.range;
			
			_Elemental = pSpell.elemetal;
			_WpCharge = pSpell.wp_charge;
			
			// A spell card's level comes from the CardBase level, not its skill level.
			_nCardLevel = pCardBase._level;
			_nSkillIdx = pCardBase.SkillIdx;
			_nSkillLevel = pCardBase.SkillLevel;

		}
	}
	
	/// <summary>
	/// Builds a full-size, visible card under CardArtsPanel. Card and target both start at local
	/// (620, 0, 0), and the card then moves to whatever slot setPosition assigns. No unit or
	/// fortune effect is created.
	/// </summary>
	void CreateArtsCard(string strName)
	{
		_CardObj = Object.Instantiate( Resources.Load("Prefabs/Card/CardUnit",typeof(CardUnit)) ) as CardUnit;
		
		_CardObj.setCost(_nCost);
		_CardObj.setLevel(_strType, _nCardLevel);
		_CardObj.setCardName(_strCardName);
		
		_CardObj.setVisible(true);
		
		GameObject parentObj = GameObject.Find("CardArtsPanel");
		
		_CardObj.transform.parent = parentObj.transform;
		_CardObj.transform.localPosition = new Vector3(620,0,0);
		_CardObj.transform.localScale = new Vector3(1.0f,1.0f,1.0f);
		
		_TargetObj = new GameObject();
		
		_TargetObj.transform.parent = parentObj.transform;
		_TargetObj.transform.localPosition = new Vector3(620,0,0);
		
		_v3CurrentPos = new Vector3(620,0,0);
		
		_fCardSpeed = 10.0f;
		_nTouchState = 0;
		
		_CardObj.CreateIllust(_CardBase);
		
		
		_SummonObj = new SummonObj();
		
		SelectorLog.Instance.DebugLog("Sub Card Prefabs Load Success!!");
	}

	/// <summary>
	/// Builds a hidden card at 0.7 scale under CardPanel, which CardReady later grows and flips to
	/// reveal.
	/// </summary>
	void CreateBaseCard(string strName)
	{
		_CardObj = Object.Instantiate( Resources.Load("Prefabs/Card/CardUnit",typeof(CardUnit)) ) as CardUnit;

		_CardObj.setCost(_nCost);
		_CardObj.setLevel(_strType, _nCardLevel);

		// Sign cards take their shown name from the skill table rather than the card data.
		if( getCardType() == "sign" )
		{
			
			Skill_Data_Param pSkill =  SelectorDB.Instance.GetParam<Skill_Data_Param>(_nSkillIdx, 0);
		
			_CardObj.setCardName( pSkill.name );
			SelectorLog.Instance.DebugLog("Skill Data Loaded - " + _nSkillIdx.ToString() + " - name: " + pSkill.name);
		}
		else
		{
		
			_CardObj.setCardName(_strCardName);
		}


		//////////////////////////////////////////////
		_CardObj.setVisible(false);

		// GameObject.Find looks up the panel by name.
		GameObject parentObj = GameObject.Find("CardPanel");

		_CardObj.transform.parent = parentObj.transform;
		_CardObj.transform.localPosition = new Vector3(620,0,0);
		_CardObj.transform.localScale = new Vector3(0.7f,0.7f,1.0f);
		
		_TargetObj = new GameObject();

		_TargetObj.transform.parent = parentObj.transform;
		_TargetObj.transform.localPosition = new Vector3(620,0,0);
		
		_v3CurrentPos = new Vector3(620,0,0);

		_fCardSpeed = 10;
		_nTouchState = 0;

		_CardObj.CreateIllust(_CardBase);

		
		_SummonObj = new SummonObj();

		if( getCardType() == "sign" )
		{
			// The last argument is the card index during the tutorial and the current card list
			// count otherwise.
			if( SelectorData.InGameData._bGameTutorial == true )
			{
				_SummonObj.CreateUnit(getCardData(),eSummonType._SUMMON_L,_CardBase._idx);
			}
			else
			{
				_SummonObj.CreateUnit(getCardData(), eSummonType._SUMMON_L,SelectorData.InGameData._CardList.Count);
			}
			
			// The unit starts invisible, and CheckImage raises it to 0.8 when the card is lifted.
			setUnitAlpha(0.0f);
		}
		
		
		// Attached as a child of the card so it follows the card's movement and scale, and hidden
		// until CheckFortune turns it on.
		_FortuneEff = Object.Instantiate( Resources.Load("Prefabs/Card/FortuneEffect",typeof(GameObject)) ) as GameObject;
		
		_FortuneEff.transform.parent = _CardObj.transform;
		_FortuneEff.transform.localPosition = Vector3.zero;
		_FortuneEff.transform.localScale = Vector3.one;
		
		_FortuneEff.gameObject.SetActive(false);

		SelectorLog.Instance.DebugLog("Card Prefabs Load Success!!");

	}

	/// <summary>
	/// Looks up the spell row for nSkill, spawns the spell prefab under EffectObj at the given x
	/// and y with z 0, and starts it with the CardBase level and bArts false.
	/// </summary>
	public void ActiveSpell(int nSkill,eSummonType SummonType,Vector3 v3Pos)
	{
		CardSpell_Data_Param pSpell = SelectorDB.Instance.GetParam<CardSpell_Data_Param>(nSkill, 0);
		string strRes = pSpell.cardimg_id;

		if( strRes.Length > 0 )
		{
			SelectorLog.Instance.DebugLog("Spell Data Load Success: " + strRes);
		}
		
		Spell_Common pSpellObj = Object.Instantiate( Resources.Load("Prefabs/CardSpell",typeof(Spell_Common)) ) as Spell_Common;
		pSpellObj.name = strRes;
		
		GameObject parentObj = GameObject.Find("EffectObj");
		
		pSpellObj.transform.parent = parentObj.transform;
		pSpellObj.transform.localPosition = new Vector3(v3Pos.x,v3Pos.y,0);
		pSpellObj.transform.localScale = new Vector3(1.0f,1.0f,1.0f);

		SelectorData.stSpellData stTemp;
		
		stTemp.nID = nSkill;
		stTemp.bArts = false;
		stTemp.nLevel = _CardBase._level;
		stTemp.nMaxLevel = _CardBase.MaxLevel;

		stTemp.SummonType = SummonType;

		stTemp.strAction = pSpell.action_type;
		stTemp.strTarget = pSpell.target_type;
		stTemp.strAlly = pSpell.ally_type;
		
		stTemp.v3Pos = v3Pos;
		
		pSpellObj.ActiveSpell( stTemp );
	}

	/// <summary>
	/// Works the same as ActiveSpell but with bArts true and a level that depends on the summon
	/// type.
	/// </summary>
	public void ActiveArts(int nSkill,eSummonType SummonType,Vector3 v3Pos)
	{
		CardSpell_Data_Param pSpell = SelectorDB.Instance.GetParam<CardSpell_Data_Param>(nSkill, 0);
		string strRes = pSpell.cardimg_id;
		
		if( strRes.Length > 0 )
		{
			SelectorLog.Instance.DebugLog("Arts Data Load Success: " + strRes);
		}
		
		Spell_Common pSpellObj = Object.Instantiate( Resources.Load("Prefabs/CardSpell",typeof(Spell_Common)) ) as Spell_Common;
		pSpellObj.name = strRes;

		GameObject parentObj = GameObject.Find("EffectObj");


		pSpellObj.transform.parent = parentObj.transform;
		pSpellObj.transform.localPosition = new Vector3(v3Pos.x,v3Pos.y,0);
		pSpellObj.transform.localScale = new Vector3(1.0f,1.0f,1.0f);

		SelectorData.stSpellData pSpellData;

		// Summon types other than _SUMMON_L cast at level 0.
		int nLevel = 0;

		// For example, level 3 plus aura level 2 gives 5, which is capped to 4 when MaxLevel is 4.
		if( SummonType == eSummonType._SUMMON_L )
		{
			nLevel = _CardBase._level + SelectorData.InGameData._MainSummon.getAuraLevel();

			if(_CardBase.MaxLevel < nLevel )
			{
				nLevel = _CardBase.MaxLevel;
			}
		}

		pSpellData.nID = nSkill;
		pSpellData.bArts = true;
		pSpellData.nLevel = nLevel;
		pSpellData.nMaxLevel = _CardBase.MaxLevel;
		pSpellData.SummonType = SummonType;

		pSpellData.strAction = pSpell.action_type;
		pSpellData.strTarget = pSpell.target_type;
		pSpellData.strAlly = pSpell.ally_type;
		
		pSpellData.v3Pos = v3Pos;
		
		pSpellObj.ActiveSpell( pSpellData );
		
	}

	public void setChargedEff(bool bCharge)
	{
		_CardObj.setChargedEff(bCharge);
	}

	public void setWpOvered(bool bOver)
	{
		_CardObj.setWpOvered(bOver);
	}

	public void setColor(Color color)
	{
		_CardObj.setColor(color);
	}

	public void setUnitAlpha(float fAlpha)
	{
		_SummonObj.setAlpha(fAlpha);
	}

	/// <summary>
	/// Removes the card and target objects only; the unit is removed separately through
	/// DestroyUnit.
	/// </summary>
	public void Destroy()
	{
		if( _CardObj != null  )
		{
			Object.DestroyObject(_CardObj.gameObject);
		}
		if( _TargetObj != null )
		{
			Object.DestroyObject(_TargetObj.gameObject);
		}	
	}

	public void DestroyUnit()
	{
		if( _SummonObj != null )
		{
			_SummonObj.Destroy();
		}
	}
	
}
