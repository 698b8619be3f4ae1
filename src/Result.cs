/*
 * Runs the post-battle result screen. OnEnable reports the outcome to the server, or injects fixed
 * data for tutorial A. A successful callback opens the _bSendResult gate and resets the state, so
 * Update can slide the background and character in before Clear shows the clear or fail panel for
 * the battle type and win flag. SkipResult handles taps: first it fast-forwards that panel, then
 * it leaves for the lobby, restarts or shows the time-attack summary. A level-up effect is loaded
 * in Init and released by ClearLevelUp.
 */
using System.Collections;
using UnityEngine;

public class Result : Master
{
	/// <summary>
	/// States of the slide-in sequence run by Update, stored as an int in _nState.
	/// </summary>
	private enum eState
	{
		_INIT	 = 0,
		_BACKGROUND,
		_CHARACTER,
		_CHARBACK,
		_CLEAR,
		_END,
	}

	public UIButton		_btnBack;
	public UIButton		_btnBlind;

	public UITexture	_sprChar;
	public UITexture	_sprCharBack;

	public ImageLoader		_ImageLoader;

	// result clear
	public ResultClearObj	_ClearObj;	

	// result fail
	public ResultFailObj	_FailObj;	
	
	//Pre Clear & Fail
	public WinPreInfinite	_PreWinInfinite;
	public LosePreInfinite	_PreLoseInfinite;

	//Final Clear & Fail
	public WinFinalInfinite 	_FinalWinInfinite;
	public LoseFinalInfinite	_FinalLoseInfinite;
	
	//Time Attack Fail & Clear
	public TACResultFailObj	_TimeAttackFail;
	public TACResultClearObj	_TimeAttackClear;
	
	//Time Attack Final
	public UITACResult 	_UITACResult;
	
	public GameObject goLoading;
	public GameObject goTouchScreen;
	
	/// <summary>
	/// Current eState as an int. OnEnable, each successful server callback and the lobby exits
	/// reset it to _INIT.
	/// </summary>
	private int			_nState;
	/// <summary>
	/// Gate for Update: nothing animates until the server accepts the result or tutorial data has
	/// been injected.
	/// </summary>
	private bool		_bSendResult = false;
	/// <summary>
	/// Set once SkipResult has left the screen, so a repeated tap only logs and returns.
	/// </summary>
	private bool		_bResultSkiped = false;

	/// <summary>
	/// Whichever background button Init picked to slide in; MoveBackGround and setResultEnd move
	/// it.
	/// </summary>
	private UIButton	_nowBtnBack;
	
	public	GameObject _LevelUp;
	/// <summary>
	/// Resource handle of the level-up prefab. Nonzero means a load was started and must be
	/// released in ClearLevelUp.
	/// </summary>
	private int levelInstanceID = 0;
	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Every step below waits on this flag, so a failed or pending request leaves the widgets
		// at their off-screen Init positions.
		if (_bSendResult)
		{
			switch (_nState)
			{
			case (int)eState._INIT:
				Init();
				// Time attack never slides the background in and goes straight to the character
				// slide.
				if(SelectorData.InGameData._BattleType == BATTLE_TYPE.TIMEATTACK)
					_nState = (int)eState._CHARACTER;
				else
					_nState = (int)eState._BACKGROUND;
				break;

			case (int)eState._BACKGROUND:
				MoveBackGround();
				break;
				
			case (int)eState._CHARACTER:
				MoveCharacter();
				break;

			case (int)eState._CHARBACK:
				MoveCharBack();
				break;
				
			case (int)eState._CLEAR:
				// State moves to _END before Clear runs, so the panel is shown once. _END has no
				// case, and Update idles from then on.
				_nState = (int)eState._END;
				Clear();
				break;

			default:
				break;
			}
		}
	}
	
	/// <summary>
	/// Two-tap handler. While the panel is still playing, a tap jumps it to its end state; after
	/// IsEndResult returns true, a tap leaves the screen. Tutorial battles ignore taps.
	/// </summary>
	public void SkipResult()
	{
		if (SelectorData.InGameData._bGameTutorial)
			return;
		
		if(!IsEndResult())
		{
			// Each panel's setEnd method jumps its animation to the end. A lost story, daily or
			// event battle gets no fast-forward here.
			switch (SelectorData.InGameData._BattleType)
			{
			case BATTLE_TYPE.STORY:
			case BATTLE_TYPE.DAILY:
			case BATTLE_TYPE.EVENT:
				if (SelectorData.InGameData._bIsGameWin)
				{
					_ClearObj.setEndClearObj();
				}
				break;
				
			case BATTLE_TYPE.PRELIMINARY:
				if (SelectorData.InGameData._bIsGameWin)
					_PreWinInfinite.setEndClearObj();
				else
					_PreLoseInfinite.setEndFailObj();
				break;
				
			case BATTLE_TYPE.FINAL:
				if (SelectorData.InGameData._bIsGameWin)
					_FinalWinInfinite.setEndClearObj();
				else
					_FinalLoseInfinite.setEndFailObj();
				break;
				
			case BATTLE_TYPE.TIMEATTACK:
				if (SelectorData.InGameData._bIsGameWin)
					_TimeAttackClear.setEndClearObj();
				else
					_TimeAttackFail.setEndFailObj();
				break;
			}
		}
		else
		{
			// Prevents a second scene change or restart from a repeated tap.
			if (_bResultSkiped)
			{
				SelectorLog.Instance.DebugLog("Result Skipped!!");
				return;
			}
			
			switch (SelectorData.InGameData._BattleType)
			{
			case BATTLE_TYPE.STORY:
			case BATTLE_TYPE.DAILY:
			case BATTLE_TYPE.EVENT:
				// Only wins leave from here; a lost story, daily or event battle stays on its fail
				// panel.
				if (SelectorData.InGameData._bIsGameWin)
				{
					gameObject.SetActive(false);
					UIUtil.GoLobbyScene(SelectorData.InGameData._bIsGameWin);
					_nState = (int)eState._INIT;
					_bResultSkiped = true;
				}
				break;
				
			case BATTLE_TYPE.PRELIMINARY:
				gameObject.SetActive(false);
				UIUtil.GoLobbyScene(SelectorData.InGameData._bIsGameWin);
				_nState = (int)eState._INIT;
				_bResultSkiped = true;
				break;
				
			case BATTLE_TYPE.FINAL:
				gameObject.SetActive(false);
				//Final은 돌아가지 않고 Win일 때 다시 or Lose일 때 Start 씬으로 감.
				if (SelectorData.InGameData._bIsGameWin)
					SendRestart();
				else
				{
					UIUtil.GoLobbyScene(SelectorData.InGameData._bIsGameWin);
					_nState = (int)eState._INIT;
				}
				_bResultSkiped = true;
				break;
				
			case BATTLE_TYPE.TIMEATTACK:
				// A lost time-attack round only sets the skip flag here.
				if (SelectorData.InGameData._bIsGameWin)
				{
					// From round 3 on, the full-run summary replaces the clear panel. Otherwise
					// the next round number is stored and a new battle requested, e.g. round 2
					// becomes 3.
					if (SelectorData.InGameData._TimeAttackResultData._nRound >= 3)
					{
						_sprChar.gameObject.SetActive(false);
						_TimeAttackClear.gameObject.SetActive(false);
						_UITACResult.gameObject.SetActive(true);
					}
					else
					{
						SelectorData.InGameData._TimeAttackRound = SelectorData.InGameData._TimeAttackResultData._nRound + 1;
						SendRestart();
					}
				}
				_bResultSkiped = true;
				break;
			}
			// Frees the level-up effect on every path that gets past the skip guard, whether or
			// not a scene change happened.
			ClearLevelUp();
		}
	}
	
	/// <summary>
	/// Destroys the instantiated effect, releases its handle by ID and clears both fields so a
	/// later Init can load it again. It is skipped when no load was started.
	/// </summary>
	private void ClearLevelUp()
	{
		if (_LevelUp != null && levelInstanceID != 0)
		{
			DestroyImmediate(_LevelUp.gameObject, true);
			ResourceMng.SafeRelease("prefab_etc", "levelup", levelInstanceID);
			_LevelUp = null;
			levelInstanceID = 0;
			ResourceMng.Clear(true);
		}
	}
	
	/// <summary>
	/// Snaps the background button and character to their final slide positions and shows the
	/// result panel at once.
	/// </summary>
	private void setResultEnd()
	{
		_nowBtnBack.transform.localPosition = new Vector3(0f,0f,0f);
		_sprChar.transform.localPosition = new Vector3(-440f,0f,0f);
		Clear();
	}
		
	/// <summary>
	/// Runs from OnEnable and again in the _INIT state. It loads the illustration of the card at
	/// the current deck's _ruliguIdx, hides the panels, parks the buttons and character off screen
	/// to the left and picks the button to slide.
	/// </summary>
	private void Init()
	{
		if(!SelectorData.InGameData._bGameTutorial)
		{
			//RESULT 캐릭터 이미지
			CardBase rulingu = SelectorData.MyData.GetCard(SelectorData.MyData.GetCurDeck()._ruliguIdx);
			_ImageLoader.LoadTexture("texture_lrigillust", "illust_" + rulingu.ResPath);
		}

		// -1800 and -1500 are the slide start points; MoveBackGround and MoveCharacter bring them
		// to 0 and -440.
		_btnBack.transform.localPosition = new Vector3(-1800f,0f,0f);
		_btnBlind.transform.localPosition = new Vector3(-1800f,0f,0f);
		_sprChar.transform.localPosition = new Vector3(-1500f,0f,0f);

		// clear init
		_ClearObj.gameObject.SetActive(false);
		
		// fail init
		_FailObj.gameObject.SetActive(false);

		// preliminary init
		_PreWinInfinite.gameObject.SetActive(false);
		_PreLoseInfinite.gameObject.SetActive(false);
		
		//final init
		goTouchScreen.gameObject.SetActive(false);
		
		// Every listed battle type uses the blind button; other types leave _nowBtnBack as it was.
		switch (SelectorData.InGameData._BattleType)
		{
		case BATTLE_TYPE.STORY:
		case BATTLE_TYPE.DAILY:
		case BATTLE_TYPE.EVENT:
		case BATTLE_TYPE.PRELIMINARY:
		case BATTLE_TYPE.FINAL:
		case BATTLE_TYPE.TIMEATTACK:
		case BATTLE_TYPE.TUTORIAL_A:
			_nowBtnBack = _btnBlind; 
			break;
		default:
			break;
		}
		
		//레벨업일경우
		if (SelectorData.InGameData._BattleType != BATTLE_TYPE.TUTORIAL_A || SelectorData.InGameData._BattleType != BATTLE_TYPE.TUTORIAL_B)
		{
			// Both checks keep the second Init call from starting another load while one is
			// pending or done. The callback stores the instance.
			if (_LevelUp == null && levelInstanceID == 0)
				levelInstanceID = ResourceMng.Load<GameObject>("prefab_etc", "levelup", _LevelUpLoadEnd);
		}
	}
	
	/// <summary>
	/// Load callback: instantiates the prefab. If a camera tagged TopUIEffectCamera exists, it
	/// parents the instance there at the local origin with no rotation and double scale.
	/// </summary>
	private void _LevelUpLoadEnd (Object obj)
	{
		_LevelUp = Instantiate(obj) as GameObject;
		if( _LevelUp != null )
		{
			GameObject TopMostCamera = GameObject.FindWithTag("TopUIEffectCamera");
			if( TopMostCamera != null )
			{
				_LevelUp.transform.parent = TopMostCamera.transform;
				_LevelUp.transform.localPosition = Vector3.zero;
				_LevelUp.transform.localRotation = Quaternion.identity;
				_LevelUp.transform.localScale = new Vector3( 2, 2, 2 );
			}
		}
	}
	
	private void MoveBackGround()
	{
		// 2500 units per second scaled by frame time. The -1800 to 0 slide takes 0.72 s, about 42
		// units a frame at 60 fps.
		float fSpeed = 2500 * Time.deltaTime;
		
		Vector3 BackStart = new Vector3(0,0,0);
		_nowBtnBack.transform.localPosition = Vector3.MoveTowards(_nowBtnBack.transform.localPosition, BackStart, fSpeed);
		
        // MoveTowards never overshoots, so x lands exactly on 0 and the >= test ends the step.
        if (_nowBtnBack.transform.localPosition.x >= 0)
        {
            _nState = (int)eState._CHARACTER;
        }
	}
	
	private void MoveCharacter()
	{
		// Same speed: the -1500 to -440 slide covers 1060 units in about 0.42 s.
		float fSpeed = 2500 * Time.deltaTime;
		
		Vector3 CharStart = new Vector3(-440,0,0);
		_sprChar.transform.localPosition = Vector3.MoveTowards(_sprChar.transform.localPosition, CharStart, fSpeed);

		if (_sprChar.transform.localPosition.x >= -440)
		{
			_nState = (int)eState._CHARBACK;
		}
	}
	
	private void MoveCharBack()
	{
       // No character-back animation is done; the state passes straight to _CLEAR on the next
       // frame.
       _nState = (int)eState._CLEAR;
	}
	
	/// <summary>
	/// Shows the one panel matching battle type and win flag; final battles also enable
	/// goTouchScreen. Types without a case show nothing.
	/// </summary>
	private void Clear()
	{
		switch (SelectorData.InGameData._BattleType)
		{
		case BATTLE_TYPE.TUTORIAL_A:
			_ClearObj.gameObject.SetActive(true);
			break;

		case BATTLE_TYPE.STORY:
		case BATTLE_TYPE.DAILY:
		case BATTLE_TYPE.EVENT:
			if (SelectorData.InGameData._bIsGameWin)
				_ClearObj.gameObject.SetActive(true);
			else
				_FailObj.gameObject.SetActive(true);
			break;
			
		case BATTLE_TYPE.PRELIMINARY:
			if (SelectorData.InGameData._bIsGameWin)
				_PreWinInfinite.gameObject.SetActive(true);
			else
				_PreLoseInfinite.gameObject.SetActive(true);
			break;
			
		case BATTLE_TYPE.FINAL:
			goTouchScreen.gameObject.SetActive(true);
			if (SelectorData.InGameData._bIsGameWin)
				_FinalWinInfinite.gameObject.SetActive(true);
			else
				_FinalLoseInfinite.gameObject.SetActive(true);
			break;
			
		case BATTLE_TYPE.TIMEATTACK:
			if (SelectorData.InGameData._bIsGameWin)
				_TimeAttackClear.gameObject.SetActive(true);
			else
				_TimeAttackFail.gameObject.SetActive(true);
			break;
		}
	}
	
	/// <summary>
	/// Asks the panel that Clear showed whether it has finished. A lost story, daily or event
	/// battle and any unlisted type give false, so SkipResult never leaves from them.
	/// </summary>
	public bool IsEndResult()
	{
		switch (SelectorData.InGameData._BattleType)
		{
		case BATTLE_TYPE.TUTORIAL_A:
			if (_ClearObj.getEndClearObj())
				return true;
			break;

		case BATTLE_TYPE.STORY:
		case BATTLE_TYPE.DAILY:
		case BATTLE_TYPE.EVENT:
			if (SelectorData.InGameData._bIsGameWin)
			{
				if (_ClearObj.getEndClearObj())
					return true;
			}
			break;
			
		case BATTLE_TYPE.PRELIMINARY:
			if (SelectorData.InGameData._bIsGameWin)
			{
				if (_PreWinInfinite.getEndClearObj())
					return true;
			}
			else
			{
				if (_PreLoseInfinite.getEndClearObj())
					return true;
			}
			break;
			
		case BATTLE_TYPE.FINAL:
			if (SelectorData.InGameData._bIsGameWin)
			{
				if (_FinalWinInfinite.getEndClearObj())
					return true;
			}
			else
			{
				if (_FinalLoseInfinite.getEndClearObj())
					return true;
			}
			break;
			
		case BATTLE_TYPE.TIMEATTACK:
			if (SelectorData.InGameData._bIsGameWin)
			{
				if (_TimeAttackClear.getEndClearObj())
					return true;
			}
			else
			{
				if (_TimeAttackFail.getEndFailObj())
					return true;
			}
			break;
		}
		
		return false;
	}
	/// <summary>
	/// Runs each time the screen is shown and clears both flags. It either sends the result to the
	/// server or, for tutorial A, injects fixed rewards and opens the gate at once. Other tutorial
	/// types leave _bSendResult false.
	/// </summary>
	private void OnEnable()
	{
		_bSendResult = false;
		_bResultSkiped = false;
		if (!SelectorData.InGameData._bGameTutorial)
		{
			SendResult();
		}
		else
		{
			//튜토리얼 전투의 연출을 위해 데이터를 강제로 삽입한다.
			if (SelectorData.InGameData._BattleType == BATTLE_TYPE.TUTORIAL_A)
			{
				setTutorialData();
				_bSendResult = true;
			}
		}
		Init();
		_nState = (int)eState._INIT;
	}
	/// <summary>
	/// Reports the final time-attack outcome and marks the run as a retry. The local time is cast
	/// to long, dropping any fraction (83.7 s is sent as 83). Success goes on to goLobbyScene.
	/// </summary>
	public void SendTACEndResult()
	{
		SelectorData.InGameData._TimeAttackRetry = true;
		NetManager.Instance.Send(eReq.TacResult, _TACEndResult, (int)(SelectorData.InGameData._bIsGameWin ? 1 : 0), (long)(SelectorData.InGameData._fLocalTime));
	}
	
	private void _TACEndResult(int result)
	{
		if (result != 0)
			return;
		goLobbyScene();
	}
	
	/// <summary>
	/// Acts only in time attack. After more than one round the summary panel is shown; after round
	/// 1 the screen closes and the lobby loads.
	/// </summary>
	public void goLobbyScene()
	{
		if (SelectorData.InGameData._BattleType == BATTLE_TYPE.TIMEATTACK)
		{
			if (SelectorData.InGameData._TimeAttackResultData._nRound > 1)
			{
				_TimeAttackFail.gameObject.SetActive(false);
				_sprChar.gameObject.SetActive(false);
				_UITACResult.gameObject.SetActive(true);
			}
			else
			{
				gameObject.SetActive(false);
				_TimeAttackFail.gameObject.SetActive(false);
				UIUtil.GoLobbyScene(SelectorData.InGameData._bIsGameWin);
			}
		}
	}
	
	public void EndTACResult()
	{
		gameObject.SetActive(false);
		UIUtil.GoLobbyScene(SelectorData.InGameData._bIsGameWin);
	}
		
	/// <summary>
	/// Requests a new battle. Final battles send 1, the difficulty and 0; time attack hides its
	/// panels and sends 2 and the difficulty. Other types send nothing.
	/// </summary>
	public void SendRestart()
	{
		switch (SelectorData.InGameData._BattleType)
		{
		case BATTLE_TYPE.FINAL:
			NetManager.Instance.Send(eReq.StartInfiniteBattle, _FnBattleStart, 1, (int)SelectorData.InGameData._Diff, 0);
			break;
		case BATTLE_TYPE.TIMEATTACK:
			_TimeAttackClear.gameObject.SetActive(false);
			_TimeAttackFail.gameObject.SetActive(false);
			NetManager.Instance.Send(eReq.StartInfiniteBattle, _FnBattleStart, 2, (int)SelectorData.InGameData._Diff);
			break;
		}
	}
	
	/// <summary>
	/// On success only, time attack reloads units in place; other types ask for the UIBattleStart
	/// scene.
	/// </summary>
	void _FnBattleStart(int result)
	{
		if (result != 0)
			return;
		if (SelectorData.InGameData._BattleType == BATTLE_TYPE.TIMEATTACK)
		{
			StartCoroutine(TACReloadUnit());
		}
		else
		{
			UINotificationCenter.Instance.PostNotification(NOTIFICATION.SCENE_CHANGE, SCENE_TYPE.UIBattleStart);
		}
	}
	
	/// <summary>
	/// Starts the unit load, shows goLoading and polls CheckLoader once per frame until it reports
	/// done. It then plays the battle sound, hides the result UI and sets the game state to
	/// _READYBATTLE.
	/// </summary>
	IEnumerator TACReloadUnit()
	{
		UnitLoader.Instance.StartUnitLoad();
		NGUITools.SetActive(goLoading, true);
		
		while (!UnitLoader.Instance.CheckLoader())
		{
			yield return null;
		}
		NGUITools.SetActive(goLoading, false);
		UIUtil.PlayBattleSound(SelectorData.InGameData._BattleType);

		_TimeAttackClear.gameObject.SetActive(false);
		gameObject.SetActive(false);
		
		SelectorData.InGameData._GameState = eGameState._READYBATTLE;
	}
	
	/// <summary>
	/// Picks the request from the battle type. Each request sends 1 for a win and 0 for a loss, and
	/// time attack also sends its local time. Tutorial types send nothing.
	/// </summary>
	private void SendResult()
	{
		switch (SelectorData.InGameData._BattleType)
		{
		case BATTLE_TYPE.STORY:
		case BATTLE_TYPE.DAILY:
		case BATTLE_TYPE.EVENT:
			NetManager.Instance.Send(eReq.EndDunjeon, this._ResEndDungeon, (int)(SelectorData.InGameData._bIsGameWin ? 1 : 0));
			break;
		case BATTLE_TYPE.PRELIMINARY:
			NetManager.Instance.Send(eReq.PreliminaryResult, this._PreliminaryResult, (int)(SelectorData.InGameData._bIsGameWin ? 1 : 0));
			break;
		case BATTLE_TYPE.FINAL:
			NetManager.Instance.Send(eReq.FinalResult, this._FinalResult, (int)(SelectorData.InGameData._bIsGameWin ? 1 : 0));
			break;
		case BATTLE_TYPE.TIMEATTACK:
			NetManager.Instance.Send(eReq.TacResult, this._TimeAttackResult, (int)(SelectorData.InGameData._bIsGameWin ? 1 : 0), (long) (SelectorData.InGameData._fLocalTime));
			break;
		}
	}
	
	/// <summary>
	/// Each result callback ignores a non-zero code, so the animation never starts on failure. On
	/// success it updates local player data and opens the Update gate from _INIT.
	/// </summary>
	void _ResEndDungeon(int result)
	{
		if (result != 0)
			return;
		if (SelectorData.InGameData._bIsGameWin)
			SelectorData.MyData.ClearDungeon(SelectorData.InGameData._StageIdx);
		_bSendResult = true;
		_nState = (int)eState._INIT;
	}
	
	void _PreliminaryResult(int result)
	{
		if (result != 0)
			return;
		
		if (SelectorData.InGameData._bIsGameWin)
		{
			// Adds the points reported for this match to the running total.
			SelectorData.MyData.InfiniteBattlPoint += SelectorData.InGameData._PreliminaryResultData._nNowPT;
		}
		_bSendResult = true;
		_nState = (int)eState._INIT;
	}

	void _FinalResult(int result)
	{
		if( result != 0 ) 
			return;
		
		if( SelectorData.InGameData._bIsGameWin )
		{
			SelectorData.MyData.InfiniteBattleNowWinningStreak = SelectorData.InGameData._FinalResultData._nWinCnt;
			SelectorData.MyData.InfiniteBattleRank = SelectorData.InGameData._FinalResultData._nRanking;
		}
		else
		{
			// A lost final clears the entered flag on the player data.
			SelectorData.MyData.IsFinalBattleEntered = false;
		}
		_bSendResult = true;
		_nState = (int)eState._INIT;
	}

	void _TimeAttackResult(int result)
	{
		if (result != 0)
			return;
		
		_bSendResult = true;
		_nState = (int)eState._INIT;
	}
	
	/// <summary>
	/// Builds a NormalResult for tutorial A with fixed cards, items and rewards in place of a
	/// server reply, and adds the cards to the player data.
	/// </summary>
	private void setTutorialData()
	{
		SelectorData.InGameData._BattleType = BATTLE_TYPE.TUTORIAL_A;
		int[]	cardList = {	1200007,
								1200017,
								1200027,
								1200037,
								1200047,};
		int[]	itemList = {	1500004,
								1500009,
								1500014,
								1500019,};
		
		SelectorData.InGameData._NormalResultData = new NormalResult();

		foreach (int cardIdx in cardList)
		{
			CARD_TYPE cardType = UIUtil.GetCardType(cardIdx);
			CardBase newCard = null;
			// Card type comes from the ID. Unknown types are logged and skipped with continue, so
			// they join neither the player's cards nor the reward list.
			switch (cardType)
			{
			case CARD_TYPE.RULIGU:
				newCard = new RuliguCard(0, cardIdx, 1, 0, 1700001, 0);
				break;
			case CARD_TYPE.SHIGUNI:
				newCard = new ShiguniCard(0, cardIdx, 1, 0, 1600001, 1, 0, 0);
				break;
			case CARD_TYPE.ARTS:
			case CARD_TYPE.SPELL: newCard = new SpellCard(0, cardIdx, 1, 0);
				break;
			default:
				SelectorLog.Instance.DebugErrorLog(string.Format("Invalid Card Type : {0} ( {1} )", cardIdx, cardType));
				continue;
			}
			SelectorData.MyData.AddCard(newCard, false, true);
			SelectorData.InGameData._NormalResultData._GetCardList.Add(cardIdx);
		}
		
		int itemCnt = 0;
		// itemCnt counts up, so the four items get quantities 1, 2, 3 and 4 in order.
		foreach (int itemIdx in itemList)
		{
			itemCnt++;
			Repo.EndDunjeon_SC.Get_itemData Item = new Repo.EndDunjeon_SC.Get_itemData();
	        Item.item_idx = itemIdx;
	        Item.item_cnt = itemCnt;
			SelectorData.InGameData._NormalResultData._Item.Add(Item);
		}

		SelectorData.InGameData._NormalResultData._nUserExp = 500;
		SelectorData.InGameData._NormalResultData._nLrigExp = 600;
		SelectorData.InGameData._NormalResultData._nCoinPoint = 1000;
	}
	
	/// <summary>
	/// Turns off every result panel and hides the level-up effect without destroying it;
	/// ClearLevelUp does the release.
	/// </summary>
	public void HideResult() 
	{
		// clear init
		_ClearObj.gameObject.SetActive(false);
		
		// fail init
		_FailObj.gameObject.SetActive(false);
		
		// preliminary init
		_PreWinInfinite.gameObject.SetActive(false);
		_PreLoseInfinite.gameObject.SetActive(false);
		
		// final init
		_FinalWinInfinite.gameObject.SetActive(false);
		_FinalLoseInfinite.gameObject.SetActive(false);

		//time init
		_TimeAttackFail.gameObject.SetActive(false);
		_TimeAttackClear.gameObject.SetActive(false);
		_UITACResult.gameObject.SetActive(false);

		//LevelUp init
		if (_LevelUp != null)
			_LevelUp.gameObject.SetActive(false);
	}
	/// <summary>
	/// Shows the level-up effect and schedules its end 3.5 s later. Nothing happens if the prefab
	/// has not loaded yet.
	/// </summary>
	private void _OnLevelUpEffect()
	{
		if (_LevelUp != null)
		{
			_LevelUp.gameObject.SetActive(true);
			
			// Invoke finds the method by its name string, so renaming OnLevelUpEffectEnd breaks
			// this without a compile error.
			Invoke("OnLevelUpEffectEnd", 3.5f);  // 이펙트 연출 시간.
		}
	}
	
	/// <summary>
	/// Hides the effect and posts LEVEL_UP with arguments 1 and 0 for other listeners.
	/// </summary>
	private void OnLevelUpEffectEnd()
	{
		if (_LevelUp != null)
		{
			_LevelUp.gameObject.SetActive(false);
			UINotificationCenter.Instance.PostNotification(NOTIFICATION.LEVEL_UP, 1, 0);
		}
	}
}
