using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Runs the battle of InGameScene. The state goes _READYBATTLE (clear the field, once the units
/// are loaded) → _INIT (decks, both main summons, arts cards) → _SETBATTLE (the mains enter, the
/// first hand is dealt) → _BATTLE → _ENDBATTLE (a short pause on the winner) → _RESULT (the Result
/// screen starts and sends the result) → _WAITINGEND. Result sets _READYBATTLE again once it has
/// reloaded the units for the next time attack round, which starts a new battle in place.
/// During _BATTLE it regenerates mana and arts, moves every unit, deals the hand, lets the enemy
/// play its AI deck and checks the main summons: the enemy's death wins, the player's loses. A
/// dungeon loss first offers PopupRetry (continue with medals, then goReTry). Tutorial battles
/// take no input, so both sides play by themselves.
/// </summary>
public class IngameManager : Master
{
	#region public
	public GameObject	_ResultObj;
	public GameObject	_PopupParent;
	public GameObject	_RetryObj;
	public GameObject	_GiveUpObj;

	public UILabel		_lbState;
	public UILabel		_lbMana;
	public UILabel		_lbArts;
	public UILabel		_lbTime;

	/// <summary>
	/// The field runs from x 0 (player) to _fMaxDistance (enemy), in the pixels of MainUICamera.
	/// </summary>
	public float		_fMaxDistance = 1200.0f;
	public float		_fMainX = 60.0f;
	public float		_fMainY = 441.0f;

	public int			_nHandMax = 5;
	public float		_fDrawTime = 1.0f;
	public float		_fReadyTime = 2.0f;
	public float		_fEndTime = 2.5f;
	public float		_fArtsPerSec = 100.0f;
	public float		_fAIThinkTime = 1.5f;
	#endregion

	/// <summary>
	/// A side that plays cards by itself: the enemy always, the player in the tutorial.
	/// </summary>
	class BattleAI
	{
		public eSummonType		Side;
		public List<CardBase>	Deck;
		public List<CardBase>	Hand;
		public float			fThink;
		public int				nOwnIdx;
	}

	#region temp
	private float		_fStateTime = 0.0f;
	private float		_fDrawWait = 0.0f;
	private int			_nHandCount = -1;
	private bool		_bWaitRetry = false;
	private bool		_bWaitGiveUp = false;

	private GameObject	_CardPanel;
	private GameObject	_CardArtsPanel;
	private Vector3		_v3CardPanel;
	private Vector3		_v3CardArtsPanel;

	private BattleAI	_EnemyAI;
	private BattleAI	_PlayerAI;
	#endregion

	void Start ()
	{
		_CardPanel = GameObject.Find("CardPanel");
		_CardArtsPanel = GameObject.Find("CardArtsPanel");
		_v3CardPanel = _CardPanel.transform.localPosition;
		_v3CardArtsPanel = _CardArtsPanel.transform.localPosition;

		// A Buff for the player's side: the fortune buff lowers spell costs.
		GameObject BuffObj = new GameObject("Buff");
		BuffObj.transform.parent = transform;
		SelectorData.InGameData._Buff = BuffObj.AddComponent<Buff>();

		SelectorData.InGameData._GameState = eGameState._READYBATTLE;
	}

	void Update ()
	{
		switch( SelectorData.InGameData._GameState )
		{
		case eGameState._READYBATTLE:
			// The loading screen waits for the units; a time attack round reloads them here.
			if( UnitLoader.Instance.CheckLoader() )
			{
				ReadyBattle();
				SelectorData.InGameData._GameState = eGameState._INIT;
			}
			break;

		case eGameState._INIT:
			// A battle that can't be set up waits for nothing rather than trying again.
			SelectorData.InGameData._GameState = eGameState._WAITINGEND;
			if( InitBattle() )
			{
				_fStateTime = 0.0f;
				SelectorData.InGameData._GameState = eGameState._SETBATTLE;
			}
			break;

		case eGameState._SETBATTLE:
			_fStateTime += Time.deltaTime;
			MoveUnits();
			UpdateCards(0.2f);
			if( _fStateTime >= _fReadyTime )
			{
				SelectorData.InGameData._GameState = eGameState._BATTLE;
			}
			break;

		case eGameState._BATTLE:
			UpdateBattle();
			break;

		case eGameState._ENDBATTLE:
			_fStateTime += Time.deltaTime;
			if( _fStateTime >= _fEndTime )
			{
				SelectorData.InGameData._GameState = eGameState._RESULT;
			}
			break;

		case eGameState._RESULT:
			ShowResult();
			_fStateTime = 0.0f;
			SelectorData.InGameData._GameState = eGameState._WAITINGEND;
			break;

		case eGameState._WAITINGEND:
			WaitTutorialEnd();
			break;
		}

		UpdateHud();
	}

	//////////////////Messages//////////////////

	/// <summary>
	/// From the BaseCard (1) and ArtsCard (2) buttons. The hidden panel moves off the field, so
	/// its cards can't be hit.
	/// </summary>
	public void SwitchCardPanel(int nPanel)
	{
		bool bArts = ( nPanel == 2 );
		SelectorData.InGameData._bArtsPanel = bArts;
		_CardPanel.transform.localPosition = bArts ? _v3CardPanel + new Vector3(0.0f, -2000.0f, 0.0f) : _v3CardPanel;
		_CardArtsPanel.transform.localPosition = bArts ? _v3CardArtsPanel : _v3CardArtsPanel + new Vector3(0.0f, -2000.0f, 0.0f);
	}

	/// <summary>
	/// PopupRetry paid the continue: the player's main summon gets its hp back, the enemy's field
	/// is cleared, and the battle goes on. PopupRetry has put the AI hand back in its deck.
	/// </summary>
	public void goReTry()
	{
		_bWaitRetry = false;
		SelectorData.InGameData._AIFieldList.Clear();

		SummonObj pMain = SelectorData.InGameData._MainSummon;
		float fMaxHp = ( SelectorData.InGameData._Lrig != null ) ? SelectorData.InGameData._Lrig.Hp : 0;
		pMain.Heal((fMaxHp - pMain.getHp()) * 2.0f + 2.0f);
		pMain.Idle();

		foreach( SummonObj pEnemy in SelectorData.InGameData._Enemy )
		{
			pEnemy.Destroy();
		}
		SelectorData.InGameData._Enemy.Clear();
		for( int i = 0; i < SelectorData.InGameData._EnemyArray.Length; i++ )
		{
			SelectorData.InGameData._EnemyArray[i] = false;
		}

		SelectorData.InGameData._bGamePause = false;
		Time.timeScale = 1.0f;
		SelectorData.InGameData._GameState = eGameState._BATTLE;
	}

	/// <summary>
	/// The pause button: asks whether to give up. PopupGiveUp's agree leaves the battle paused,
	/// which ends it as a loss; its disagree goes on.
	/// </summary>
	public void OpenGiveUp()
	{
		if( SelectorData.InGameData._GameState != eGameState._BATTLE || _bWaitRetry || SelectorData.InGameData._bGamePause )
			return;

		_bWaitGiveUp = true;
		SelectorData.InGameData._bGamePause = true;
		Time.timeScale = 0.0f;
		_PopupParent.SetActive(true);
		_GiveUpObj.SetActive(true);
	}

	//////////////////Battle Setup//////////////////

	bool IsTutorial()
	{
		return SelectorData.InGameData._BattleType == BATTLE_TYPE.TUTORIAL_A || SelectorData.InGameData._BattleType == BATTLE_TYPE.TUTORIAL_B;
	}

	/// <summary>
	/// Clears what a previous round left and resets the battle data.
	/// </summary>
	void ReadyBattle()
	{
		InGameData pData = SelectorData.InGameData;
		ClearField();

		pData._bGameTutorial = IsTutorial();
		pData._bGamePause = false;
		Time.timeScale = 1.0f;
		pData._bIsGameWin = false;
		pData._fLocalTime = 0.0f;
		pData._UnitKillList.Clear();

		pData._fMaxDistance = _fMaxDistance;
		pData._fCurrentDistance = 0.0f;
		pData._fCurrentMana = 0.0f;
		pData._fEnemyMana = 0.0f;
		pData._fCurrentArts = 0.0f;
		pData._fEnemyArts = 0.0f;
		for( int i = 0; i < pData._LineArray.Length; i++ )
			pData._LineArray[i] = false;
		for( int i = 0; i < pData._EnemyArray.Length; i++ )
			pData._EnemyArray[i] = false;

		_bWaitRetry = false;
		_bWaitGiveUp = false;
		_nHandCount = -1;
		_fDrawWait = 0.0f;
		_PopupParent.SetActive(false);
		_ResultObj.SetActive(false);
		SwitchCardPanel(1);
	}

	void ClearField()
	{
		InGameData pData = SelectorData.InGameData;
		foreach( SummonObj pUnit in pData._Summon )
			pUnit.Destroy();
		foreach( SummonObj pUnit in pData._Enemy )
			pUnit.Destroy();
		pData._Summon.Clear();
		pData._Enemy.Clear();

		if( pData._MainSummon != null )
			pData._MainSummon.Destroy();
		if( pData._MainEnemy != null )
			pData._MainEnemy.Destroy();
		pData._MainSummon = null;
		pData._MainEnemy = null;

		foreach( CardObj card in pData._Card )
		{
			card.Destroy();
			card.DestroyUnit();
		}
		foreach( CardObj card in pData._ArtsCard )
			card.Destroy();
		pData._Card.Clear();
		pData._ArtsCard.Clear();

		pData._AIFieldList.Clear();
		pData._Buff.ClearBuff();
	}

	/// <summary>
	/// Builds both decks and both main summons. False when a main summon can't be made (its unit
	/// was not loaded); the battle then does not start.
	/// </summary>
	bool InitBattle()
	{
		InGameData pData = SelectorData.InGameData;
		pData._CardList.Clear();
		pData._ArtsCardList.Clear();

		_EnemyAI = new BattleAI();
		_EnemyAI.Side = eSummonType._SUMMON_R;
		_EnemyAI.Deck = pData._AIDeckList;
		_EnemyAI.Hand = pData._AIFieldList;
		_EnemyAI.nOwnIdx = 1000;
		_PlayerAI = null;

		if( pData._bGameTutorial )
		{
			SetTutorialDeck();
		}
		else
		{
			DeckInfo pDeck = SelectorData.MyData.GetCurDeck();
			if( pDeck == null )
			{
				SelectorLog.Instance.DebugErrorLog("IngameManager: no current deck");
				return false;
			}
			pData._Lrig = SelectorData.MyData.GetCard(pDeck._ruliguIdx);
			foreach( DeckInfo.DeckCard card in pDeck.GetCardList(CARD_TYPE.SHIGUNI) )
				pData._CardList.Add(SelectorData.MyData.GetCard(card._dbIdx));
			foreach( DeckInfo.DeckCard card in pDeck.GetCardList(CARD_TYPE.SPELL) )
				pData._CardList.Add(SelectorData.MyData.GetCard(card._dbIdx));
			foreach( DeckInfo.DeckCard card in pDeck.GetCardList(CARD_TYPE.ARTS) )
				pData._ArtsCardList.Add(SelectorData.MyData.GetCard(card._dbIdx));
			pData._CardList.RemoveAll(rhs => rhs == null);
			pData._ArtsCardList.RemoveAll(rhs => rhs == null);
			Shuffle(pData._CardList);
		}

		pData._MainSummon = CreateMain(pData._Lrig, eSummonType._MAIN_L, _fMainX);
		pData._MainEnemy = CreateMain(pData._AILrig, eSummonType._MAIN_R, _fMaxDistance + _fMainX);
		if( pData._MainSummon == null || pData._MainEnemy == null )
		{
			SelectorLog.Instance.DebugErrorLog("IngameManager: a main summon could not be made");
			return false;
		}
		pData._fManaPerSec = 1.0f / pData._MainSummon.getWPRegen();

		if( !pData._bGameTutorial )
		{
			for( int i = 0; i < pData._ArtsCardList.Count && i < _nHandMax; i++ )
			{
				CardObj card = new CardObj();
				card.CreateCard(true, pData._ArtsCardList[i]);
				card.setPosition(false, i);
				pData._ArtsCard.Add(card);
			}
		}

		DrawAI(_EnemyAI);
		SelectorLog.Instance.DebugLog("Battle Init: " + pData._BattleType + " stage " + pData._StageIdx + " deck " + pData._CardList.Count + " AI deck " + pData._AIDeckList.Count);
		return true;
	}

	/// <summary>
	/// A main summon stands at its end of the field and plays its entrance. Its skill is the
	/// lrig's aura.
	/// </summary>
	SummonObj CreateMain(CardBase pLrig, eSummonType SummonType, float fX)
	{
		if( pLrig == null )
			return null;

		SummonObj pMain = new SummonObj();
		pMain.CreateUnit(pLrig, SummonType, 0);
		if( pMain.getObj() == null )
			return null;

		if( SummonType == eSummonType._MAIN_L )
			SelectorData.InGameData._MainSummon = pMain;
		else
			SelectorData.InGameData._MainEnemy = pMain;

		pMain.setLocalPosition(new Vector3(fX, _fMainY, -3500.0f));
		// The left main stops 100 past the x it is sent to.
		pMain.MoveTo(SummonType == eSummonType._MAIN_L ? fX - 100.0f : fX);
		pMain.CreateMapIcon();
		pMain.CreateHpIcon(SummonType);
		pMain.CreateSubSkill(pLrig.SkillIdx, Mathf.Max(1, pLrig.SkillLevel));
		pMain.setLrigWakeUp();
		pMain.Summon();
		return pMain;
	}

	/// <summary>
	/// The tutorial's decks are the AIDecks_Data sheets named after the battle type: "tutorial_a"
	/// for the enemy (when the server sent none) and "tutorial_a_player" for the player.
	/// </summary>
	void SetTutorialDeck()
	{
		InGameData pData = SelectorData.InGameData;
		string strSheet = pData._BattleType.ToString().ToLower();

		_PlayerAI = new BattleAI();
		_PlayerAI.Side = eSummonType._SUMMON_L;
		_PlayerAI.Deck = new List<CardBase>();
		_PlayerAI.Hand = new List<CardBase>();
		_PlayerAI.nOwnIdx = 2000;

		pData._Lrig = ReadDeck(strSheet + "_player", _PlayerAI.Deck);
		if( pData._Lrig == null )
		{
			CardUnit_Data_Param pParam = SelectorDB.Instance.GetParam<CardUnit_Data_Param>(SelectorData.MyData.LrigIdx, 0);
			pData._Lrig = new RuliguCard(0, SelectorData.MyData.LrigIdx, 1, 0, ( pParam != null ) ? pParam.skill_id : 0, 0);
		}
		if( pData._AILrig == null )
		{
			pData._AIDeckList.Clear();
			pData._AILrig = ReadDeck(strSheet, pData._AIDeckList);
		}
		DrawAI(_PlayerAI);
	}

	/// <summary>
	/// Fills Deck from an AIDecks sheet in its order and returns the sheet's lrig.
	/// </summary>
	static CardBase ReadDeck(string strSheet, List<CardBase> Deck)
	{
		AIDecks_Data_Sheet pSheet = SelectorDB.Instance.GetSheet<AIDecks_Data_Sheet>(strSheet);
		if( pSheet == null )
		{
			SelectorLog.Instance.DebugErrorLog("IngameManager: no AIDecks sheet " + strSheet);
			return null;
		}

		CardBase pLrig = null;
		List<AIDecks_Data_Param> Rows = new List<AIDecks_Data_Param>(pSheet.list);
		Rows.Sort((a, b) => a.order.CompareTo(b.order));
		foreach( AIDecks_Data_Param pRow in Rows )
		{
			CardUnit_Data_Param pParam = SelectorDB.Instance.GetParam<CardUnit_Data_Param>(pRow.card_id, 0);
			int nSkill = ( pParam != null ) ? pParam.skill_id : 0;
			switch( pRow.type )
			{
			case "LRIG":	pLrig = new RuliguCard(0, pRow.card_id, pRow.level, 0, nSkill, 0);	break;
			case "SIGN":	Deck.Add(new ShiguniCard(0, pRow.card_id, pRow.level, 0, nSkill, pRow.sublv, 0, 0));	break;
			case "SPELL":
			case "ARTS":	Deck.Add(new SpellCard(0, pRow.card_id, pRow.level, 0));	break;
			}
		}
		return pLrig;
	}

	static void Shuffle(List<CardBase> List)
	{
		for( int i = List.Count - 1; i > 0; i-- )
		{
			int j = Random.Range(0, i + 1);
			CardBase pTemp = List[i];
			List[i] = List[j];
			List[j] = pTemp;
		}
	}

	//////////////////Battle//////////////////

	void UpdateBattle()
	{
		InGameData pData = SelectorData.InGameData;

		if( _bWaitRetry )
		{
			// PopupRetry closed without goReTry: the player declined the continue.
			if( !_RetryObj.activeInHierarchy && !pData._bGamePause )
			{
				_bWaitRetry = false;
				EndBattle(false);
			}
			return;
		}
		if( _bWaitGiveUp )
		{
			if( !_GiveUpObj.activeInHierarchy )
			{
				_bWaitGiveUp = false;
				Time.timeScale = 1.0f;
				// Agreeing to give up leaves the battle paused.
				if( pData._bGamePause )
					EndBattle(false);
			}
			return;
		}

		UpdateCards(_fDrawTime);
		if( pData._bGamePause )
			return;

		float fDeltaTime = Time.deltaTime;
		pData._fLocalTime += fDeltaTime;

		// The lrig's WP regen is the seconds one WP takes.
		pData._fManaPerSec = 1.0f / pData._MainSummon.getWPRegen();
		pData._fCurrentMana = Mathf.Min(pData._nMaxMana, pData._fCurrentMana + pData._fManaPerSec * fDeltaTime);
		pData._fEnemyMana = Mathf.Min(pData._nMaxMana, pData._fEnemyMana + fDeltaTime / pData._MainEnemy.getWPRegen());
		pData._fCurrentArts = Mathf.Min(pData._nMaxArts, pData._fCurrentArts + pData._MainSummon.getArtsRegen(_fArtsPerSec) * fDeltaTime);
		pData._fEnemyArts = Mathf.Min(pData._nMaxArts, pData._fEnemyArts + pData._MainEnemy.getArtsRegen(_fArtsPerSec) * fDeltaTime);
		pData._Buff.BuffUpdate();

		MoveUnits();
		ThinkAI(_EnemyAI, fDeltaTime);
		if( _PlayerAI != null )
			ThinkAI(_PlayerAI, fDeltaTime);

		CheckEnd();
	}

	/// <summary>
	/// Every unit takes its step; a unit removed on the way (a death) is skipped.
	/// </summary>
	void MoveUnits()
	{
		InGameData pData = SelectorData.InGameData;
		if( pData._bGamePause )
			return;

		if( pData._MainSummon.getObj() != null )
			pData._MainSummon.Move();
		if( pData._MainEnemy.getObj() != null )
			pData._MainEnemy.Move();

		foreach( SummonObj pUnit in pData._Summon.ToArray() )
		{
			if( pData._Summon.Contains(pUnit) && pUnit.getObj() != null )
				pUnit.Move();
		}
		foreach( SummonObj pUnit in pData._Enemy.ToArray() )
		{
			if( pData._Enemy.Contains(pUnit) && pUnit.getObj() != null )
				pUnit.Move();
		}
	}

	/// <summary>
	/// A main summon dies once its hp and its life crosses are gone: the enemy's wins the battle,
	/// the player's loses it (after the continue offer in a dungeon).
	/// </summary>
	void CheckEnd()
	{
		InGameData pData = SelectorData.InGameData;
		KillMain(pData._MainEnemy);
		KillMain(pData._MainSummon);

		if( pData._MainEnemy.getState() == eMotion.DIE )
		{
			EndBattle(true);
		}
		else if( pData._MainSummon.getState() == eMotion.DIE )
		{
			bool bDungeon = pData._BattleType == BATTLE_TYPE.STORY || pData._BattleType == BATTLE_TYPE.DAILY || pData._BattleType == BATTLE_TYPE.EVENT;
			if( bDungeon && !pData._bGameTutorial )
			{
				// Paused at once, so the death animation can't end and remove the main summon.
				_bWaitRetry = true;
				pData._bGamePause = true;
				Time.timeScale = 0.0f;
				_PopupParent.SetActive(true);
				_RetryObj.SetActive(true);
			}
			else
			{
				EndBattle(false);
			}
		}
	}

	static void KillMain(SummonObj pMain)
	{
		if( pMain.getState() != eMotion.DIE && pMain.getHp() <= 0 && pMain.getLrigHpCross() == 0 )
			pMain.Die();
	}

	void EndBattle(bool bWin)
	{
		InGameData pData = SelectorData.InGameData;
		pData._bIsGameWin = bWin;
		pData._bGamePause = false;
		Time.timeScale = 1.0f;
		_PopupParent.SetActive(false);
		_fStateTime = 0.0f;
		pData._GameState = eGameState._ENDBATTLE;
		SelectorLog.Instance.DebugLog("Battle End: " + (bWin ? "win" : "lose") + " time " + pData._fLocalTime.ToString("0.0"));
	}

	/// <summary>
	/// Result sends the result from OnEnable and runs its screens for the battle type; the
	/// tutorial's B battle has no result screen.
	/// </summary>
	void ShowResult()
	{
		if( SelectorData.InGameData._BattleType == BATTLE_TYPE.TUTORIAL_B )
		{
			UINotificationCenter.Instance.PostNotification(NOTIFICATION.SCENE_CHANGE, SCENE_TYPE.UITutorialEnd);
			return;
		}
		_ResultObj.SetActive(true);
	}

	/// <summary>
	/// The tutorial's result can't be skipped; once its screens are done the tutorial ends.
	/// </summary>
	void WaitTutorialEnd()
	{
		if( SelectorData.InGameData._BattleType != BATTLE_TYPE.TUTORIAL_A || !_ResultObj.activeSelf )
			return;
		Result pResult = _ResultObj.GetComponent<Result>();
		if( !pResult.IsEndResult() )
			return;

		_fStateTime += Time.deltaTime;
		if( _fStateTime >= 2.0f )
		{
			_ResultObj.SetActive(false);
			UINotificationCenter.Instance.PostNotification(NOTIFICATION.SCENE_CHANGE, SCENE_TYPE.UITutorialEnd);
		}
	}

	//////////////////Cards//////////////////

	/// <summary>
	/// Deals a card every fDrawTime up to a full hand, lays the hand out when it changed, and runs
	/// each card's frame: its deal-in turn, its move to the slot, its active look.
	/// </summary>
	void UpdateCards(float fDrawTime)
	{
		InGameData pData = SelectorData.InGameData;
		if( pData._bGameTutorial )
			return;

		_fDrawWait += Time.deltaTime;
		if( _fDrawWait >= fDrawTime && pData._Card.Count < _nHandMax && pData._CardList.Count > 0 )
		{
			_fDrawWait = 0.0f;
			// The card leaves the deck first, so its unit's own index is the new deck count.
			CardBase pCardBase = pData._CardList[0];
			pData._CardList.RemoveAt(0);
			CardObj card = new CardObj();
			card.CreateCard(false, pCardBase);
			pData._Card.Add(card);
		}

		if( _nHandCount != pData._Card.Count )
		{
			_nHandCount = pData._Card.Count;
			for( int i = 0; i < pData._Card.Count; i++ )
				pData._Card[i].setPosition(false, i);
		}

		foreach( CardObj card in pData._Card )
		{
			card.CardReady();
			card.Move();
			card.CheckActive();
			card.CheckFortune();
		}
		foreach( CardObj card in pData._ArtsCard )
		{
			card.CardReady();
			card.Move();
			card.CheckActive();
		}
	}

	//////////////////AI//////////////////

	void DrawAI(BattleAI pAI)
	{
		while( pAI.Hand.Count < _nHandMax && pAI.Deck.Count > 0 )
		{
			pAI.Hand.Add(pAI.Deck[0]);
			pAI.Deck.RemoveAt(0);
		}
	}

	/// <summary>
	/// Every _fAIThinkTime the side plays the first card of its hand it can pay for and use: a
	/// sign on a free lane, a spell or an arts card on the nearest fitting unit.
	/// </summary>
	void ThinkAI(BattleAI pAI, float fDeltaTime)
	{
		pAI.fThink += fDeltaTime;
		if( pAI.fThink < _fAIThinkTime )
			return;
		pAI.fThink = 0.0f;

		DrawAI(pAI);
		foreach( CardBase card in pAI.Hand )
		{
			bool bPlayed = false;
			if( card._cardType == CARD_TYPE.SHIGUNI )
				bPlayed = PlaySign(pAI, card);
			else if( card._cardType == CARD_TYPE.SPELL || card._cardType == CARD_TYPE.ARTS )
				bPlayed = PlaySpell(pAI, card);

			if( bPlayed )
			{
				pAI.Hand.Remove(card);
				DrawAI(pAI);
				break;
			}
		}
	}

	float getMana(eSummonType Side)
	{
		return ( Side == eSummonType._SUMMON_R ) ? SelectorData.InGameData._fEnemyMana : SelectorData.InGameData._fCurrentMana;
	}

	void setMana(eSummonType Side, float fMana)
	{
		if( Side == eSummonType._SUMMON_R )
			SelectorData.InGameData._fEnemyMana = fMana;
		else
			SelectorData.InGameData._fCurrentMana = fMana;
	}

	float getArts(eSummonType Side)
	{
		return ( Side == eSummonType._SUMMON_R ) ? SelectorData.InGameData._fEnemyArts : SelectorData.InGameData._fCurrentArts;
	}

	void setArts(eSummonType Side, float fArts)
	{
		if( Side == eSummonType._SUMMON_R )
			SelectorData.InGameData._fEnemyArts = fArts;
		else
			SelectorData.InGameData._fCurrentArts = fArts;
	}

	List<SummonObj> getUnits(eSummonType Side)
	{
		return ( Side == eSummonType._SUMMON_R ) ? SelectorData.InGameData._Enemy : SelectorData.InGameData._Summon;
	}

	SummonObj getMain(eSummonType Side)
	{
		return ( Side == eSummonType._SUMMON_R ) ? SelectorData.InGameData._MainEnemy : SelectorData.InGameData._MainSummon;
	}

	bool[] getLines(eSummonType Side)
	{
		return ( Side == eSummonType._SUMMON_R ) ? SelectorData.InGameData._EnemyArray : SelectorData.InGameData._LineArray;
	}

	bool PlaySign(BattleAI pAI, CardBase card)
	{
		SummonObj pMain = getMain(pAI.Side);
		List<SummonObj> Units = getUnits(pAI.Side);
		if( Units.Count >= 5 || getMana(pAI.Side) < pMain.getAuraCost(card.Cost) || !IsUnitLoaded(card) )
			return false;

		List<int> FreeLines = new List<int>();
		bool[] Lines = getLines(pAI.Side);
		for( int i = 0; i < Lines.Length; i++ )
		{
			if( !Lines[i] )
				FreeLines.Add(i);
		}
		if( FreeLines.Count == 0 )
			return false;
		int nLine = FreeLines[Random.Range(0, FreeLines.Count)];

		SummonObj pUnit = new SummonObj();
		pUnit.CreateUnit(card, pAI.Side, pAI.nOwnIdx++);
		if( pUnit.getObj() == null )
			return false;
		setMana(pAI.Side, getMana(pAI.Side) - pMain.getAuraCost(card.Cost));

		// Each side's units enter just in front of their main summon.
		float fX = pMain.getLocalPosition().x;
		if( pAI.Side == eSummonType._SUMMON_R )
		{
			pUnit.setLine(pAI.Side, nLine, -SelectorData.InGameData._fCurrentDistance, new Vector3(fX - 80.0f, 0.0f, 0.0f));
		}
		else
		{
			InputManager pInput = var.FindMaster("InputManager") as InputManager;
			pUnit.setLine(pAI.Side, nLine, -SelectorData.InGameData._fCurrentDistance, new Vector3(pMain.getPosition().x + 80.0f, pInput._LineZone[nLine].transform.position.y, 0.0f));
			pUnit.CreateCharIcon();
		}
		pUnit.CreateMapIcon();
		pUnit.CreateHpIcon(pAI.Side);
		pUnit.MoveTo(pAI.Side == eSummonType._SUMMON_R ? 0.0f : SelectorData.InGameData._fMaxDistance);

		Units.Add(pUnit);
		pUnit.CreateSubSkill(card.SkillIdx, card.SkillLevel);
		Lines[nLine] = true;
		pMain.ActiveAura();
		SelectorLog.Instance.DebugLog("AI " + pAI.Side + " summons " + card._idx + " on line " + nLine);
		return true;
	}

	/// <summary>
	/// Each sign in the deck has one unit loaded for it, so a sign whose unit is gone can't come
	/// again.
	/// </summary>
	static bool IsUnitLoaded(CardBase card)
	{
		Units_Data_Param pUnit = SelectorDB.Instance.GetParam<Units_Data_Param>(card._idx);
		if( pUnit == null )
			return false;
		string strUnit = pUnit.unit_img_id.Contains("sub_") ? "sub_el_00" : pUnit.unit_img_id;
		foreach( UnitObj pObj in UnitLoader._Unitobj )
		{
			if( pObj != null && pObj._strUnitCode == strUnit )
				return true;
		}
		return false;
	}

	bool PlaySpell(BattleAI pAI, CardBase card)
	{
		CardSpell_Data_Param pSpell = SelectorDB.Instance.GetParam<CardSpell_Data_Param>(card._idx, 0);
		// The summoning spell takes a lane by hand only.
		if( pSpell == null || card._idx == 1400028 )
			return false;

		bool bArts = ( card._cardType == CARD_TYPE.ARTS );
		// The fortune buff lowers the player's spell costs only.
		float fCost = ( pAI.Side == eSummonType._SUMMON_L ) ? SelectorData.InGameData._Buff.getConvertFortune(pSpell.cost) : pSpell.cost;
		if( bArts ? (int)getArts(pAI.Side) / 10000 < pSpell.cost : getMana(pAI.Side) < fCost )
			return false;

		// The side the spell lands on, and the unit it is aimed at.
		bool bEnemy = ( pSpell.ally_type == "enemy" );
		eSummonType Target = bEnemy ? ( pAI.Side == eSummonType._SUMMON_R ? eSummonType._SUMMON_L : eSummonType._SUMMON_R ) : pAI.Side;
		List<SummonObj> Units = getUnits(Target);
		if( Units.Count == 0 )
			return false;
		float fFrom = getMain(pAI.Side).getPosition().x;
		SummonObj pAim = Units[0];
		foreach( SummonObj pUnit in Units )
		{
			if( Mathf.Abs(pUnit.getPosition().x - fFrom) < Mathf.Abs(pAim.getPosition().x - fFrom) )
				pAim = pUnit;
		}

		if( bArts )
			setArts(pAI.Side, getArts(pAI.Side) - pSpell.cost * 10000);
		else
			setMana(pAI.Side, getMana(pAI.Side) - fCost);

		Spell_Common pSpellObj = Object.Instantiate(Resources.Load("Prefabs/CardSpell", typeof(Spell_Common))) as Spell_Common;
		pSpellObj.name = pSpell.cardimg_id;
		pSpellObj.transform.parent = GameObject.Find("EffectObj").transform;
		pSpellObj.transform.position = pAim.getPosition();
		pSpellObj.transform.localScale = Vector3.one;

		SelectorData.stSpellData stSpell;
		stSpell.nID = card._idx;
		stSpell.bArts = bArts;
		stSpell.nLevel = card._level;
		stSpell.nMaxLevel = card.MaxLevel;
		stSpell.SummonType = Target;
		stSpell.strAction = pSpell.action_type;
		stSpell.strTarget = pSpell.target_type;
		stSpell.strAlly = pSpell.ally_type;
		stSpell.v3Pos = pAim.getPosition();
		pSpellObj.ActiveSpell(stSpell);

		SelectorLog.Instance.DebugLog("AI " + pAI.Side + " casts " + card._idx);
		return true;
	}

	//////////////////HUD//////////////////

	void UpdateHud()
	{
		InGameData pData = SelectorData.InGameData;
		switch( pData._GameState )
		{
		case eGameState._SETBATTLE:	_lbState.text = "READY";	break;
		case eGameState._BATTLE:	_lbState.text = pData._bGamePause ? "PAUSE" : "BATTLE";	break;
		case eGameState._ENDBATTLE:
		case eGameState._RESULT:
		case eGameState._WAITINGEND:
			_lbState.text = pData._bIsGameWin ? "WIN" : "LOSE";
			break;
		default:	_lbState.text = string.Empty;	break;
		}

		_lbMana.text = "WP " + ((int)pData._fCurrentMana).ToString() + "/" + pData._nMaxMana.ToString();
		_lbArts.text = "ARTS " + (pData._fCurrentArts / 10000.0f).ToString("0.0") + "/" + (pData._nMaxArts / 10000).ToString();
		int nTime = (int)pData._fLocalTime;
		_lbTime.text = (nTime / 60).ToString("00") + ":" + (nTime % 60).ToString("00");
	}
}
