/*
 * Builds lists of asset bundle names for a battle from the player's deck and the AI deck, or from
 * a fixed tutorial set, then loads them from local storage one category at a time into static
 * lists that the rest of the game looks up. StartUnitLoad resets six loader states and fills the
 * name sets. Each frame, Update picks the first unfinished state and starts one LoadBundle
 * coroutine per name, or the effect coroutine pair for effects; each coroutine counts finished
 * bundles and flags its state done when the count is reached. A read or download error stops all
 * coroutines and shows a message box, and the box's OK callback clears the flags so Update starts
 * the unfinished category again. LoadUnit hands out pooled units, the Show and Summon methods
 * spawn effect copies, and ClearBattle destroys or unloads everything.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.ComponentModel;

/// <summary>
/// The static lists below hold loaded assets and outlive any one loader instance; only
/// InitLoaderState and ClearBattle empty them.
/// </summary>
public class UnitLoader : Master {
	private static UnitLoader m_instance = null;
	//----------------------------
	// Unit Obj 
	public static Queue<UnitObj> 	_Unitobj 		= new Queue<UnitObj>();
	//----------------------------
	// Arts Skill AssetBundle
	public static List<Spell_Common> 	_ArtsSkillobj 	= new List<Spell_Common>();
	//----------------------------
	// Spell Skill AssetBundle
	public static List<Spell_Common> 	_SpellSkillobj 	= new List<Spell_Common>();
	//----------------------------
	// Spell Sub Skill AssetBundle
	public static List<GameObject> 		_SubSkillobj 	= new List<GameObject> ();
	//----------------------------
	// Skill Select List
	public static List<Skill_Base> 		_objSkill 		= new List<Skill_Base>();
	//----------------------------
	// CommonEffect Skill AssetBundle
	public static List<CommonEffect> 	_objEffect 		= new List<CommonEffect>();
	//----------------------------
	// Card Obj;
	public static List<Sprite> 			_Cardobj 		= new List<Sprite>();
	//----------------------------
	// Lrig Obj;
	public static List<Sprite> 			_Lurigobj		= new List<Sprite>();
	//----------------------------
	// Lrig Icon Obj;
	public static List<Texture2D> 		_LurigIconobj	= new List<Texture2D>();
	//----------------------------
	// Background Obj;
	public static List<Texture2D> 		_Backgroundobj	= new List<Texture2D>();
	//----------------------------
	// Char Object Icon Obj;
	public static List<Sprite> 			_CharIconobj	= new List<Sprite>();

	/// <summary>
	/// Creates the loader on first access by adding it to a new GameObject named UnitLoader. Awake
	/// then keeps it across scene loads, and OnDestroy resets the field so the next access builds a
	/// fresh one.
	/// </summary>
	public static UnitLoader Instance {
		get {
			
			if( m_instance == null ) {
				GameObject obj = new GameObject("UnitLoader");
				m_instance = obj.AddComponent<UnitLoader>();
			}
			return m_instance;
		}
	}
		
	/// <summary>
	/// Units handed out by LoadUnit, kept here so ClearBattle can still destroy them after they
	/// have left the pool.
	/// </summary>
	private List<UnitObj> 				_activeUnitobj 	= new List<UnitObj>();
	private List<SkillFileInfo>			_SkillLoadList	= new List<SkillFileInfo>();
	private List<EffectFileInfo>		_EffectLoadList	= new List<EffectFileInfo>();
	/// <summary>
	/// Unit names are a List, so a repeated name is loaded and instantiated once per entry; the
	/// other name sets are HashSets and drop repeats. The unit completion check compares against
	/// Unitlist.Count, which equals the number of LoadBundle calls, duplicates included.
	/// </summary>
	private List<string> 				Unitlist 		= new List<string>();
	private HashSet<string> 			Cardlist 		= new HashSet<string>();
	private HashSet<string> 			UnitSignilist 	= new HashSet<string>();
	private HashSet<string> 			ArtsCardlist 	= new HashSet<string>();
	private HashSet<string> 			LrigIconlist 	= new HashSet<string>();
	private HashSet<string> 			Backgroundlist 	= new HashSet<string>();
	/// <summary>
	/// Effect bundle names are decimal codes built with int.ToString; a zero fx value means no
	/// effect and is never added.
	/// </summary>
	private HashSet<string>				Effectlist		= new HashSet<string>();

	/// <summary>
	/// One entry per loading category, built so that _LoaderState[(int)x] has _LoadObj == x; the
	/// coroutines rely on this when they index by category.
	/// </summary>
	private List<LoaderState> 			_LoaderState 	= new List<LoaderState>();
	bool 		_bSkillLoading								= false;
	/// <summary>
	/// Lets only one LoadEffectBundle run at a time: LoadEffectAssetBundle sets it on each start
	/// and LoadEffectBundle clears it when done.
	/// </summary>
	bool 		_bEffLoading								= false;
	/// <summary>
	/// True while a category is in progress; Update starts nothing new until it drops back to
	/// false.
	/// </summary>
	private bool		_IsLoading							= false;
	/// <summary>
	/// Counts finished bundles in the current category and is compared with that category's name
	/// count to mark it done; it is reset to 0 on start and on completion.
	/// </summary>
	private int	 		_nLoadCnt 							= 0;
	/// <summary>
	/// Rises by one per bundle read and per finished download, while _totalLoadCount is the sum of
	/// name counts fixed in StartUnitLoad.
	/// </summary>
	private float		_currentLoadCount					= 0.0f;
	private float		_totalLoadCount						= 1.0f;
	/// <summary>
	/// showMsgBox pauses Update while the error box is open, IsError asks Update to open that box,
	/// and InDownload is true while AssetBundleManager fetches a bundle; every loading coroutine
	/// waits on it.
	/// </summary>
	private bool 		showMsgBox							= false;
	private bool 		IsError								= false;
	private bool		InDownload							= false;

	void OnStart() {
		
	}
		

	/// <summary>
	/// Collects names from the player's current deck: the lrig, then each sigil, spell and arts
	/// card. It adds each card's effect codes when its parameter row exists, then appends the AI
	/// side through AIDeckLoad.
	/// </summary>
	void LoadPrefaps() {
		DeckInfo DeckData 		= SelectorData.MyData.GetCurDeck();
		CardBase lrig_db_obj 	= SelectorData.MyData.GetCard(DeckData._ruliguIdx);
		
		// The player's lrig is the first unit name.
		Unitlist.Add(lrig_db_obj.ResPath);

		List<DeckInfo.DeckCard> CardData 		= DeckData.GetCardList(CARD_TYPE.SHIGUNI);
		foreach ( DeckInfo.DeckCard card in CardData ) {
			CardBase DeckCardData = SelectorData.MyData.GetCard(card._dbIdx );
			
			if( DeckCardData.IsWakeUped ) {
				// An awakened sigil loads its unit under the resource path with every "_2"
				// removed, while its card image and icon keep the full path; for example, a path
				// "x_2" gives unit "x".
				string wakeupKey = DeckCardData.ResPath.Replace("_2", string.Empty);
						
				Unitlist.Add(wakeupKey);
			}else {
				Unitlist.Add(DeckCardData.ResPath);
			}
			
			// A sigil also needs its card image and character icon, both named by the unmodified
			// path.
			Cardlist.Add(DeckCardData.ResPath);
			UnitSignilist.Add(DeckCardData.ResPath);

			// Parameters are looked up by card._idx while the card comes from card._dbIdx; a
			// missing row only means no effects are added for that card.
			Units_Data_Param unit_param = SelectorDB.Instance.GetParam<Units_Data_Param>(card._idx, 0);			
			if( unit_param != null ) {
				if( unit_param.atk_fx != 0 ) {
					Effectlist.Add(unit_param.atk_fx.ToString());
				}
				if( unit_param.hit_fx != 0 ) {
					Effectlist.Add(unit_param.hit_fx.ToString());
				}
			}
			
			
		}
		CardData = DeckData.GetCardList(CARD_TYPE.SPELL);
		foreach ( DeckInfo.DeckCard card in CardData ) {
			CardBase DeckCardData = SelectorData.MyData.GetCard(card._dbIdx );
			// Spells need only a card image, with no unit or icon.
			Cardlist.Add( DeckCardData.ResPath );


			CardSpell_Data_Param spell_param = SelectorDB.Instance.GetParam<CardSpell_Data_Param>(card._idx, 0);
			if( spell_param != null ) {
				if( spell_param.cast_fx != 0 ) {
					Effectlist.Add(spell_param.cast_fx.ToString());
				}
				if( spell_param.hit_fx != 0 ) {
					Effectlist.Add(spell_param.hit_fx.ToString());
				}
			}
		}
		CardData = DeckData.GetCardList(CARD_TYPE.ARTS);
		foreach ( DeckInfo.DeckCard card in CardData ) {
			CardBase DeckCardData = SelectorData.MyData.GetCard(card._dbIdx );
			Cardlist.Add( DeckCardData.ResPath );
			// Arts go into Cardlist for their image and are also recorded in ArtsCardlist.
			ArtsCardlist.Add( DeckCardData.ResPath );

			CardSpell_Data_Param arts_param = SelectorDB.Instance.GetParam<CardSpell_Data_Param>(card._idx, 0);
			if( arts_param != null ) {
				if( arts_param.cast_fx != 0 ) {
					Effectlist.Add(arts_param.cast_fx.ToString());
				}
				if( arts_param.hit_fx != 0 ) {
					Effectlist.Add(arts_param.hit_fx.ToString());
				}
			}
		}

		AIDeckLoad();
	}
	/// <summary>
	/// Keeps the loader and its pooled unit children across scene loads; OnLevelWasLoaded decides
	/// when it goes.
	/// </summary>
	void Awake () {
		DontDestroyOnLoad(gameObject);
	}

	/// <summary>
	/// Adds the AI lrig and AI deck to the same name sets the player's deck uses. With no AI lrig,
	/// only the AI deck list is read.
	/// </summary>
	public void AIDeckLoad () {
		if (SelectorData.InGameData._AILrig != null) {
			string lrigPath 	= SelectorData.InGameData._AILrig.ResPath;
			// An AI lrig whose path contains "sub_" is loaded as the fixed unit "sub_el_00"
			// instead of its own path.
			if (lrigPath.Contains("sub_")) {
				Unitlist.Add("sub_el_00");
			}else {
				Unitlist.Add(lrigPath);
			}

			Units_Data_Param lrig_param = SelectorDB.Instance.GetParam<Units_Data_Param>(SelectorData.InGameData._AILrig._idx, 0);
			if( lrig_param != null ) {
				if( lrig_param.atk_fx != 0 ) {
					Effectlist.Add(lrig_param.atk_fx.ToString());
				}
				if( lrig_param.hit_fx != 0 ) {
					Effectlist.Add(lrig_param.hit_fx.ToString());
				}
			}
		}

		foreach (CardBase card in SelectorData.InGameData._AIDeckList) {
			if ( card._cardType == CARD_TYPE.ARTS ) {
				Cardlist.Add( card.ResPath );
				ArtsCardlist.Add( card.ResPath );

				CardSpell_Data_Param arts_param = SelectorDB.Instance.GetParam<CardSpell_Data_Param>(card._idx, 0);
				if( arts_param != null ) {
					if( arts_param.cast_fx != 0 ) {
						Effectlist.Add(arts_param.cast_fx.ToString());
					}
					if( arts_param.hit_fx != 0 ) {
						Effectlist.Add(arts_param.hit_fx.ToString());
					}
				}
			}else if ( card._cardType == CARD_TYPE.SPELL ) {
				Cardlist.Add( card.ResPath );

				CardSpell_Data_Param spell_param = SelectorDB.Instance.GetParam<CardSpell_Data_Param>(card._idx, 0);
				if( spell_param != null ) {
					if( spell_param.cast_fx != 0 ) {
						Effectlist.Add(spell_param.cast_fx.ToString());
					}
					if( spell_param.hit_fx != 0 ) {
						Effectlist.Add(spell_param.hit_fx.ToString());
					}
				}
			}else if( card._cardType == CARD_TYPE.SHIGUNI ) {
				// AI sigils load their unit under the full resource path, with no awakened-name
				// rewrite as the player's sigils get.
				Unitlist.Add(card.ResPath);

				Cardlist.Add( card.ResPath );
				UnitSignilist.Add(card.ResPath);

				Units_Data_Param unit_param = SelectorDB.Instance.GetParam<Units_Data_Param>(card._idx, 0);			
				if( unit_param != null ) {
					if( unit_param.atk_fx != 0 ) {
						Effectlist.Add(unit_param.atk_fx.ToString());
					}
					if( unit_param.hit_fx != 0 ) {
						Effectlist.Add(unit_param.hit_fx.ToString());
					}
				}

			}
		}

		
	}

	/// <summary>
	/// Must run before Update can load anything: it clears the previous battle's state, fills every
	/// name set and fixes the total. Example: 12 unit names, 20 card names, 10 sigil icons, 10 lrig
	/// faces, 5 backgrounds and 18 effect codes give _totalLoadCount 75.
	/// </summary>
	public void StartUnitLoad() {
		InitLoaderState();
		// Tutorial battles use fixed names instead of the player's and AI decks.
		if (SelectorData.InGameData._BattleType == BATTLE_TYPE.TUTORIAL_A || SelectorData.InGameData._BattleType == BATTLE_TYPE.TUTORIAL_B) {
			LoadTutorialUnit();
		}else {
			LoadPrefaps();
		}
		LoadBackground();
		InitLrigIcon();		
		LoadCommonEffect();

		_totalLoadCount = Unitlist.Count + Cardlist.Count + UnitSignilist.Count + LrigIconlist.Count + Backgroundlist.Count + Effectlist.Count;

		_currentLoadCount = 0.0f;
	}
	/// <summary>
	/// Resets the loading flag, empties every name set, the static asset lists and the effect
	/// queue, then rebuilds the loader states as not loaded.
	/// </summary>
	void InitLoaderState() {
		_IsLoading = false;
		Resources.UnloadUnusedAssets();

		Unitlist.Clear();
		Cardlist.Clear();
		ArtsCardlist.Clear();
		UnitSignilist.Clear();
		LrigIconlist.Clear();
		Backgroundlist.Clear();

		_Unitobj.Clear();
		_Cardobj.Clear();
		_Lurigobj.Clear();
		_LurigIconobj.Clear();
		_CharIconobj.Clear();

		_activeUnitobj.Clear();
		_Backgroundobj.Clear();

		_objSkill.Clear();
		_SkillLoadList.Clear();

		Effectlist.Clear();
		_objEffect.Clear();
		_EffectLoadList.Clear();

		_LoaderState.Clear();
		// Six states, one per LOADERSTATE value 0 to 5. Update walks them in list order, so
		// categories load in enum order.
		for (int i = 0; i < 6; i++ )
		{
			LoaderState _LoadState = new LoaderState();
			{
				_LoadState._LoadObj = (LOADERSTATE)i;
				_LoadState._bLoaded = false;
			}
			_LoaderState.Add(_LoadState);
			
		}
	}
	/// <summary>
	/// Adds five face icons for each element held by either lrig, and the HashSet keeps one copy
	/// when both share an element. Blue against red gives ten names, blue against blue gives five,
	/// and elements outside these three add none, so that category then completes at once in
	/// Update.
	/// </summary>
	public void InitLrigIcon() {
		DeckInfo DeckData = SelectorData.MyData.GetCurDeck();
		// Without a current deck no icons are added.
		if ( DeckData == null ) {
			return;
		}
		
		CardBase my_lrig = SelectorData.MyData.GetCard(DeckData._ruliguIdx);
		//	덱리그 속성 반영
		ELEMENTAL my_ELEMENTAL = my_lrig._elemental;

		//	상대리그 속성
		ELEMENTAL enemy_ELEMENTAL = SelectorData.InGameData._AILrig._elemental;

		if (my_ELEMENTAL == ELEMENTAL.BLUE ||
			enemy_ELEMENTAL == ELEMENTAL.BLUE) {
			LrigIconlist.Add("face_lb_000");
			LrigIconlist.Add("face_lb_001");
			LrigIconlist.Add("face_lb_002");
			LrigIconlist.Add("face_lb_003");
			LrigIconlist.Add("face_lb_004");
		}

		if (my_ELEMENTAL == ELEMENTAL.RED ||
			enemy_ELEMENTAL == ELEMENTAL.RED) {
			LrigIconlist.Add("face_lr_000");
			LrigIconlist.Add("face_lr_001");
			LrigIconlist.Add("face_lr_002");
			LrigIconlist.Add("face_lr_003");
			LrigIconlist.Add("face_lr_004");
		}

		if (my_ELEMENTAL == ELEMENTAL.WHITE ||
			enemy_ELEMENTAL == ELEMENTAL.WHITE) {
			LrigIconlist.Add("face_lw_000");
			LrigIconlist.Add("face_lw_001");
			LrigIconlist.Add("face_lw_002");
			LrigIconlist.Add("face_lw_003");
			LrigIconlist.Add("face_lw_004");
		}
	}
	/// <summary>
	/// Chooses background texture names by battle type. A stage whose wixoss field is 1 uses the
	/// tutorial set, as tutorial battles do, and a missing stage row counts as 0. Battle types
	/// outside the switch add nothing, and the background state then finishes with no loads.
	/// </summary>
	void LoadBackground() {
		Stages_Data_Param Data = SelectorDB.Instance.GetParam<Stages_Data_Param>(SelectorData.InGameData._StageIdx, 0);
		int nWixoss = 0;
		if (Data != null) {
			nWixoss = Data.wixoss;
		}
		
		if (SelectorData.InGameData._BattleType == BATTLE_TYPE.TUTORIAL_A || SelectorData.InGameData._BattleType == BATTLE_TYPE.TUTORIAL_B || nWixoss == 1) {
			Backgroundlist.Add("tutorial_battle_wall_left");
			Backgroundlist.Add("tutorial_battle_wall_right");
			Backgroundlist.Add("tutorial_center");
			Backgroundlist.Add("tutorial_battle_earth_left");
			Backgroundlist.Add("tutorial_battle_earth_right");
		}else {
			switch (SelectorData.InGameData._BattleType) {
			case BATTLE_TYPE.STORY:
			case BATTLE_TYPE.DAILY:
			case BATTLE_TYPE.EVENT:
				Backgroundlist.Add("b_center_line");
				Backgroundlist.Add("base_city");
				Backgroundlist.Add("base_front");
				Backgroundlist.Add("base_center");

					// Story, daily and event battles add one back layer per element present on
					// either side, chosen the same way as the lrig icons.
					DeckInfo DeckData = SelectorData.MyData.GetCurDeck();
					
					CardBase my_lrig = SelectorData.MyData.GetCard(DeckData._ruliguIdx);
					//	덱리그 속성 반영
					ELEMENTAL my_ELEMENTAL = my_lrig._elemental;
			
					//	상대리그 속성
					ELEMENTAL enemy_ELEMENTAL = SelectorData.InGameData._AILrig._elemental;

					if (my_ELEMENTAL == ELEMENTAL.BLUE ||
						enemy_ELEMENTAL == ELEMENTAL.BLUE) {
						Backgroundlist.Add("base_back_b");
					}
								    
					if (my_ELEMENTAL == ELEMENTAL.RED ||
						enemy_ELEMENTAL == ELEMENTAL.RED) {
						Backgroundlist.Add("base_back_r");
					}
								    
					if (my_ELEMENTAL == ELEMENTAL.WHITE ||
						enemy_ELEMENTAL == ELEMENTAL.WHITE) {
						Backgroundlist.Add("base_back_w");
					}
				break;
			case BATTLE_TYPE.PRELIMINARY:
			case BATTLE_TYPE.FINAL:
				Backgroundlist.Add("mugenbattle_back_left");
				Backgroundlist.Add("mugenbattle_back_right");
				Backgroundlist.Add("mugenbattle_center");
				Backgroundlist.Add("mugenbattle_front_left");
				Backgroundlist.Add("mugenbattle_front_right");
				break;
			case BATTLE_TYPE.TIMEATTACK:
				Backgroundlist.Add("timeattack_back_left");
				Backgroundlist.Add("timeattack_back_right");
				Backgroundlist.Add("timeattack_center");
				Backgroundlist.Add("timeattack_front_left");
				Backgroundlist.Add("timeattack_front_right");
				break;
			}
		}
	}

	void LoadCommonEffect() {
		// Effect codes loaded in every battle whatever the decks hold; because Effectlist is a
		// HashSet, a deck effect with the same code is loaded only once.
		Effectlist.Add("50003");
		Effectlist.Add("50004");
		Effectlist.Add("50005");
		Effectlist.Add("50006");
		Effectlist.Add("50007");
		Effectlist.Add("50008");
		Effectlist.Add("50014");
		Effectlist.Add("50015");
		Effectlist.Add("50016");
		Effectlist.Add("50017");
		Effectlist.Add("50018");
		Effectlist.Add("50019");
	}

	/// <summary>
	/// Fixed names for tutorial battles. Unit names repeat (sb_004, sb_005, sb_025, sb_029, sr_010,
	/// sr_019 and sr_020 each appear twice), so those units are instantiated twice and 30 loads
	/// run; repeats in the card and icon HashSets collapse.
	/// </summary>
	void LoadTutorialUnit() {
		Unitlist.Add("etc_el_01");
		Unitlist.Add("etc_el_06");
		Unitlist.Add("sb_004");
		Unitlist.Add("sr_016");
		Unitlist.Add("sb_004");
		Unitlist.Add("sr_005");
		Unitlist.Add("sr_015");
		Unitlist.Add("sr_023");
		Unitlist.Add("sb_005");
		Unitlist.Add("sb_025");
		Unitlist.Add("sb_029");
		Unitlist.Add("sw_026");
		Unitlist.Add("sw_033");
		Unitlist.Add("sr_010");
		Unitlist.Add("sr_019");
		Unitlist.Add("sr_020");
		Unitlist.Add("sr_022");
		Unitlist.Add("sr_024");
		Unitlist.Add("sr_017");
		
		Unitlist.Add("sw_040");
		Unitlist.Add("sb_008");
		Unitlist.Add("sb_027");
		Unitlist.Add("sw_022");
		Unitlist.Add("sw_012");
		Unitlist.Add("sb_005");
		Unitlist.Add("sb_025");
		Unitlist.Add("sb_029");
		Unitlist.Add("sr_010");
		Unitlist.Add("sr_019");
		Unitlist.Add("sr_020");

		Cardlist.Add("sb_004");
		Cardlist.Add("sr_016");
		Cardlist.Add("sb_005");
		Cardlist.Add("sb_025");
		Cardlist.Add("sb_029");
		Cardlist.Add("sw_040");
		Cardlist.Add("sb_008");
		Cardlist.Add("sb_027");
		Cardlist.Add("sw_022");
		Cardlist.Add("sw_012");
		Cardlist.Add("sb_005");
		Cardlist.Add("sw_026");
		Cardlist.Add("sw_033");

	
		UnitSignilist.Add("sb_004");
		UnitSignilist.Add("sr_016");
		UnitSignilist.Add("sr_005");
		UnitSignilist.Add("sr_015");
		UnitSignilist.Add("sr_023");
		UnitSignilist.Add("sw_026");
		UnitSignilist.Add("sw_033");
		UnitSignilist.Add("sb_005");
		UnitSignilist.Add("sb_025");
		UnitSignilist.Add("sb_029");
		UnitSignilist.Add("sw_040");
		UnitSignilist.Add("sb_008");
		UnitSignilist.Add("sb_027");
		UnitSignilist.Add("sw_022");
		UnitSignilist.Add("sw_012");
		
		Cardlist.Add("spell_b008");
		Cardlist.Add("arts_w003");
		Cardlist.Add("arts_r002");

		ArtsCardlist.Add("arts_w003");
		ArtsCardlist.Add("arts_r002");

		// Spell and arts parameter ids whose effect codes are added; an id with no parameter row
		// is skipped.
		int[] itemInfo = new int[3] {
			1400009,1300014,1300008
		};
		
		for (int i = 0; i < 3; i++) {
			CardSpell_Data_Param spell_param = SelectorDB.Instance.GetParam<CardSpell_Data_Param>(itemInfo[i], 0);
			if( spell_param != null ) {
				if( spell_param.cast_fx != 0 ) {
					Effectlist.Add(spell_param.cast_fx.ToString());
				}
				if( spell_param.hit_fx != 0 ) {
					Effectlist.Add(spell_param.hit_fx.ToString());
				}
			}
		}

		// Unit parameter ids for the tutorial's effect codes; 1200005 appears twice, and the
		// HashSet makes the second pass add nothing new.
		int[] unitInfo = new int[20] {
			1200005,1200025,1200029,1200045,1200055
		   ,1200063,1200005,1200106,1200113,1200050
		   ,1200060,1200059,1200062,1200064,1200057
		   ,1200120,1200008,1200027,1200102,1200092
		};

		for (int i = 0; i < 20; i++) {
			Units_Data_Param unit_param = SelectorDB.Instance.GetParam<Units_Data_Param>(unitInfo[i], 0);
			if( unit_param != null ) {
				if( unit_param.atk_fx != 0 ) {
					Effectlist.Add(unit_param.atk_fx.ToString());
				}
				if( unit_param.hit_fx != 0 ) {
					Effectlist.Add(unit_param.hit_fx.ToString());
				}
			}
		}
	}

	/// <summary>
	/// True only when states exist and every one is flagged loaded; before StartUnitLoad the list
	/// is empty and the answer is false.
	/// </summary>
	public bool CheckLoader() {
		bool b = true;
		if(_LoaderState.Count > 0) {
			foreach(LoaderState _Loadstate in _LoaderState ){
				if(_Loadstate._bLoaded == false ) {
					b = false;
				}
			}
		}else {
			b = false;
		}

		return b;
	}

	/// <summary>
	/// Returns the fraction of finished categories halved, so the value runs from 0 to 0.5; with 3
	/// of 6 states done it returns 3 / 6 / 2 = 0.25. Progress inside a category is not counted.
	/// </summary>
	public float getLoaderGage() {
		float fgage = 0.0f;

		if( _LoaderState.Count > 0) {
			int nCnt = 0;
			foreach(LoaderState _Loadstate in _LoaderState ){
				if(_Loadstate._bLoaded ) {
					nCnt++;
				}
			}
			fgage = (float)nCnt / (float)_LoaderState.Count;
		} 

		return fgage/2.0f;
	}

	/// <summary>
	/// Callback of the error box. On OK it clears the error, download and loading flags, so the
	/// next Update starts the first unfinished category again from its first name; other answers
	/// leave showMsgBox set and loading paused.
	/// </summary>
	public void _FnPatchFail( MSG_BOX_RETURN ret)
	{
		if( ret == MSG_BOX_RETURN.OK)
		{
			showMsgBox = false;
			IsError = false;
			InDownload 	= false;
			_IsLoading = false;
		}
	}
	/// <summary>
	/// Drives loading one category at a time: it does nothing while the box is open, opens the box
	/// on error, waits out downloads, then works on the first state not yet loaded.
	/// </summary>
	void Update() {
		if( showMsgBox ) {
			return;
		}
		if( IsError ) {
			// Stops every running load coroutine before asking the player, so no load keeps
			// counting while the box is shown.
			StopAllCoroutines();
			showMsgBox = true;
			UIManager.Instance.Message("エラー", "ネットワークの状態が不安です...", MSG_BOX_TYPE.OK, _FnPatchFail ); 	
			return;
		}
		if( InDownload ) {
			return;
		}

		// Sets the in-game flag once every category is done, and sets it again on each later
		// frame.
		if (CheckLoader()) {
			SelectorData.InGameData._bAssetLoaded = true;
		}

		foreach (LoaderState _Asset in _LoaderState) {
			if (_Asset._bLoaded == false) {
				// Only the first unfinished state is handled per frame because of the break below;
				// if it is already loading, nothing happens this frame.
				if (_IsLoading == false) {
					SelectorLog.Instance.DebugLog("Load AssetBundle: " + _Asset._LoadObj.ToString());
					_nLoadCnt = 0;
					if (_Asset._LoadObj == LOADERSTATE.UNIT) {
						// Each LoadAssetBundle starts a LoadBundle coroutine, which sets
						// _IsLoading in its first step before it yields, so this category is not
						// started again on the next frame.
						foreach (string strUnit in Unitlist ) {
							LoadAssetBundle(LOADERSTATE.UNIT, strUnit);
						}
						// An empty name set starts no coroutine that could finish it, so the state
						// is marked done here.
						if (Unitlist.Count == 0) {
							_LoaderState[(int)LOADERSTATE.UNIT]._bLoaded = true;
							_IsLoading = false;
							_nLoadCnt = 0;
						}
					} else if (_Asset._LoadObj == LOADERSTATE.CARD) {
						foreach (string strCard in Cardlist) {
							LoadAssetBundle(LOADERSTATE.CARD, strCard);
						}
						if (Cardlist.Count == 0) {
							_LoaderState[(int)LOADERSTATE.CARD]._bLoaded = true;
							_IsLoading = false;
							_nLoadCnt = 0;
						}
					} else if( _Asset._LoadObj == LOADERSTATE.CHARICON) {
						foreach (string strCharIcon in UnitSignilist) {
							LoadAssetBundle(LOADERSTATE.CHARICON, strCharIcon);
						}
						if (UnitSignilist.Count == 0) {
							_LoaderState[(int)LOADERSTATE.CHARICON]._bLoaded = true;
							_IsLoading = false;
							_nLoadCnt = 0;
						}
					} else if (_Asset._LoadObj == LOADERSTATE.LURIGICON) {
						foreach (string strLurigIcon in LrigIconlist) {
							LoadAssetBundle(LOADERSTATE.LURIGICON, strLurigIcon);
						}
						if (LrigIconlist.Count == 0) {
							_LoaderState[(int)LOADERSTATE.LURIGICON]._bLoaded = true;
							_IsLoading = false;
							_nLoadCnt = 0;
						}
					} else if (_Asset._LoadObj == LOADERSTATE.BACKGROUND) {
						foreach (string strBackground in Backgroundlist) {
							LoadAssetBundle(LOADERSTATE.BACKGROUND, strBackground);
						}
						if (Backgroundlist.Count == 0) {
							_LoaderState[(int)LOADERSTATE.BACKGROUND]._bLoaded = true;
							_IsLoading = false;
							_nLoadCnt = 0;
						}
					} else if (_Asset._LoadObj == LOADERSTATE.EFFECT) {
						// Effects load through their own coroutine, which sets _IsLoading itself.
						StartCoroutine(LoadEffectAssetBundle() );
					}
				}
				break;
			}
		}
	}
		
	/// <summary>
	/// Searches the pool by rotating it: each unit that doesn't match is deactivated and put back
	/// at the end, and the first match is activated and moved to _activeUnitobj without being
	/// queued again, so a pooled unit is handed out once. For example, asking for B from pool A,B,C
	/// moves A to the back, returns B and leaves C,A. Returns null when nothing matches.
	/// </summary>
	public UnitObj LoadUnit(string strName)
	{
		UnitObj pUnit = null;
		for(int i=0;i<_Unitobj.Count;i++) {
			pUnit = _Unitobj.Dequeue();
			if( pUnit._strUnitCode == strName ) {
				pUnit.gameObject.SetActive(true);
				_activeUnitobj.Add(pUnit);

				return pUnit;
			}else {
				pUnit.gameObject.SetActive(false);
				_Unitobj.Enqueue(pUnit);
			}
		}

		// pUnit is still null only when the pool was empty, so this logs only that case; a pool
		// with units but no match returns null without a log.
		if( pUnit == null ) {
			SelectorLog.Instance.DebugErrorLog("Unit Object load fail: " + strName );
		}

		return null;
	}
	public void DestroyUnitObject() {
		// Includes inactive children, so units parked in the pool by LoadBundle are reached too.
		UnitObj[] childUnits  = gameObject.GetComponentsInChildren<UnitObj>(true);
		for( int i = childUnits.Length-1 ; i >= 0 ; i-- ) {
			childUnits[i].DestroyObject();
		}
	}
	/// <summary>
	/// Returns the shared sprite found by name, not a copy, or null when that name was never
	/// loaded. The icon and background lookups below work the same way on their own lists.
	/// </summary>
	public Sprite LoadCardImage ( string strName ) {
		int nIdx = _Cardobj.FindIndex(delegate(Sprite item) { return item.name == strName; } );
		
		if (nIdx == -1) {
			return null;
		}
		
		Sprite objSpell = _Cardobj[nIdx];
		
		if(objSpell != null)
		{
			return objSpell;
		}
		return null;
	}
	public Texture2D LoadLrigIcon ( string strName ) {
		int nIdx = _LurigIconobj.FindIndex(delegate(Texture2D item) { return item.name == strName; } );
		
		if (nIdx == -1) {
			return null;
		}
		
		Texture2D objSpell = _LurigIconobj[nIdx];
		
		if(objSpell != null)
		{
			return objSpell;
		}
		return null;
	}
	public Texture2D LoadBackground ( string strName ) {
		int nIdx = _Backgroundobj.FindIndex(delegate(Texture2D item) { return item.name == strName; } );
		
		if (nIdx == -1) {
			return null;
		}

		Texture2D objSpell = _Backgroundobj[nIdx];
		
		if(objSpell != null)
		{
			return objSpell;
		}
		return null;
	}
	public Sprite LoadCharIcon ( string strName ) {
		int nIdx = _CharIconobj.FindIndex(delegate(Sprite item) { return item.name == strName; } );
		
		if (nIdx == -1) {
			return null;
		}
		
		Sprite objSpell = _CharIconobj[nIdx];
		
		if(objSpell != null)
		{
			return objSpell;
		}
		return null;
	}

	/// <summary>
	/// Returns a new instance of the stored spell object, so callers get their own copy and the
	/// stored entry stays unchanged; the arts and skill lookups below do the same.
	/// </summary>
	public Spell_Common LoadSpellObj ( string strName ) {
		int nIdx = _SpellSkillobj.FindIndex(delegate(Spell_Common item) { return item.name == strName; } );

		if (nIdx == -1) {
			return null;
		}

		Spell_Common objSkill = Instantiate(_SpellSkillobj[nIdx]) as Spell_Common;

		if(objSkill != null)
		{
			return objSkill;
		}
		return null;
	}

	public Spell_Common LoadArtsObj ( string strName ) {
		int nIdx = _ArtsSkillobj.FindIndex(delegate(Spell_Common item) { return item.name == strName; } );

		if (nIdx == -1) {
			return null;
		}

		Spell_Common objSkill = Instantiate(_ArtsSkillobj[nIdx]) as Spell_Common;

		if(objSkill != null)
		{
			return objSkill;
		}
		return null;
	}

	public Skill_Base LoadSkillObj ( string strName ) {
		int nIdx = _objSkill.FindIndex(delegate(Skill_Base item) { return item.name == strName; } );

		if (nIdx == -1) {
			return null;
		}

		Skill_Base objSkill = Instantiate(_objSkill[nIdx]) as Skill_Base;

		if(objSkill != null)
		{
			return objSkill;
		}
		return null;
	}


	void LoadAssetBundle(LOADERSTATE TYPE, string bundleName) {
		string strPath 		= string.Empty;
		string platform		= string.Empty;
		string inner 		= string.Empty;
		string extentName	= ".unity3d";
		string filename		= string.Empty;

		switch(TYPE) {
		case LOADERSTATE.UNIT:
			inner = "prefab_unit";
			break;
		case LOADERSTATE.CARD:
			inner = "texture_card";
			break;
		case LOADERSTATE.CHARICON:
			inner = "texture_charicon";
			break;
		case LOADERSTATE.LURIGICON:
			inner = "texture_lrigicon";
			break;
		case LOADERSTATE.BACKGROUND:
			inner = "texture_background";
			break;
		}
		strPath = "file:///" + Application.persistentDataPath + "/Resources/Bundle/android/" + inner + "/";
		platform = "android";
		filename = platform + "_" + inner + "_" + bundleName + extentName;

		StartCoroutine(LoadBundle(strPath+filename.ToLower(), bundleName, TYPE));
	}

	/// <summary>
	/// Completion callback for AssetBundleManager downloads: any error raises IsError for Update,
	/// and in every case it releases the coroutines waiting on InDownload.
	/// </summary>
	void DownloadFileCompleted( System.Object sender, AsyncCompletedEventArgs e) { 
		if( e.Error != null ) {
			IsError = true;
		}
		InDownload 		= false;
		_currentLoadCount += 1.0f;
	}

	/// <summary>
	/// Loads one bundle. It waits for the cache and for any running download, downloads the bundle
	/// first when CheckAssetBundle reports it, then reads the local file URL and stores the asset
	/// named bundleName in the category's list.
	/// </summary>
	IEnumerator LoadBundle(string docPath, string bundleName, LOADERSTATE TYPE) {
		AssetBundle _AssetBundle = new AssetBundle();
		_IsLoading = true;
		while(!Caching.ready) {
			yield return 0;
		}
		while(InDownload) {
			yield return 0;
		}

		// CheckAssetBundle and the download take the bundle file name without folder or extension.
		if( AssetBundleManager.Instance.CheckAssetBundle(Path.GetFileNameWithoutExtension(docPath)) ) {
			InDownload 	= true;
			AssetBundleManager.Instance.DownloadAssetBundleAsync( Path.GetFileNameWithoutExtension(docPath) , DownloadFileCompleted );
		}

		while(InDownload) {
			yield return 0;
		}

		using (WWW www = new WWW(docPath)) {
			yield return www;
			if (www.error != null) {
				// A failed read sets the error flag and ends this coroutine with an exception.
				// Update then opens the retry box, and the state is not flagged done.
				IsError = true;
				throw new System.Exception("AssetUnit Object - WWW download:" + www.error + TYPE.ToString() );
			}
			if(www.isDone)
			{
				_AssetBundle = www.assetBundle;
				_currentLoadCount += 1.0f;
				switch(TYPE) {
				case LOADERSTATE.UNIT:
					Object units = _AssetBundle.Load ( bundleName, typeof(UnitObj));

					if( units == null ) {
						SelectorLog.Instance.DebugErrorLog("Load AssetBundle Failed - " + TYPE.ToString() + " :" + bundleName );
					}
					UnitObj pUnit = (units != null) ? Instantiate(units) as UnitObj : null;
					units = null;
					if( pUnit != null ) {
						// Parented to the loader so it survives scene loads with it and
						// DestroyUnitObject can find it; it stays inactive until LoadUnit hands it
						// out.
						pUnit.transform.parent = gameObject.transform;
						pUnit.gameObject.SetActive(false);
						_Unitobj.Enqueue(pUnit);
					}

					// The count advances even when the asset was missing, so a bad name cannot
					// hold the category open and only leaves that asset out. Reaching the name
					// count marks the state done and lets Update move on.
					_nLoadCnt++;
					if( _nLoadCnt >= Unitlist.Count ) {
						SelectorLog.Instance.DebugLog("Load Complete AssetBundle: " + TYPE.ToString() + " :" + Unitlist.Count.ToString());
						_LoaderState[(int)TYPE]._bLoaded = true;
						_IsLoading = false;
						_nLoadCnt = 0;
					}
					break;
				case LOADERSTATE.CARD:
					Object cardimg = _AssetBundle.Load ( bundleName, typeof(Sprite));
					if( cardimg == null ) {
						SelectorLog.Instance.DebugLog("Load AssetBundle Failed - " + TYPE.ToString() + " :" + bundleName );
					}
					if( cardimg != null )
						_Cardobj.Add( (Sprite)cardimg );

					cardimg = null;
					// Card images count against Cardlist.Count, which already has repeated names
					// removed.
					_nLoadCnt++;
					if( _nLoadCnt >= Cardlist.Count ) {
						SelectorLog.Instance.DebugLog("Load Complete AssetBundle: " + TYPE.ToString() + " :" + Cardlist.Count.ToString());
						_LoaderState[(int)TYPE]._bLoaded = true;
						_IsLoading = false;
						_nLoadCnt = 0;
					}
					break;
				case LOADERSTATE.LURIGICON:
					Object texIcon = _AssetBundle.Load ( bundleName, typeof(Texture2D));
					if( texIcon == null ) {
						SelectorLog.Instance.DebugErrorLog("Load AssetBundle Failed - " + TYPE.ToString() + " :" + bundleName );
					}
					if( texIcon != null )
						_LurigIconobj.Add( (Texture2D)texIcon );
					texIcon = null;
					_nLoadCnt++;
					if( _nLoadCnt >= LrigIconlist.Count ) {
						SelectorLog.Instance.DebugLog("Load Complete AssetBundle: " + TYPE.ToString() + " :" + LrigIconlist.Count.ToString());
						_LoaderState[(int)TYPE]._bLoaded = true;
						_IsLoading = false;
						_nLoadCnt = 0;
					}
					break;
				case LOADERSTATE.BACKGROUND:
					Object backgroundimg = _AssetBundle.Load ( bundleName, typeof(Texture2D));
					if( backgroundimg == null ) {
						SelectorLog.Instance.DebugErrorLog("Load AssetBundle Failed - " + TYPE.ToString() + " :" + bundleName );
					}
					if( backgroundimg != null )
						_Backgroundobj.Add((Texture2D)backgroundimg );
					backgroundimg = null;
					_nLoadCnt++;
					if( _nLoadCnt >= Backgroundlist.Count ) {
						SelectorLog.Instance.DebugLog("Load Complete AssetBundle: " + TYPE.ToString() + " :" + Backgroundlist.Count.ToString());
						_LoaderState[(int)TYPE]._bLoaded = true;
						_IsLoading = false;
						_nLoadCnt = 0;
					}
					break;
				case LOADERSTATE.CHARICON:
					Object chariconimg = _AssetBundle.Load ( bundleName, typeof(Sprite));
					if( chariconimg == null ) {
						SelectorLog.Instance.DebugErrorLog("Load AssetBundle Failed - " + TYPE.ToString() + " :" + bundleName );
					}
					if( chariconimg != null )
						_CharIconobj.Add( (Sprite)chariconimg );
					chariconimg = null;
					_nLoadCnt++;
					if( _nLoadCnt >= UnitSignilist.Count ) {
						SelectorLog.Instance.DebugLog("Load Complete AssetBundle: " + TYPE.ToString() + " :" + UnitSignilist.Count.ToString());
						_LoaderState[(int)TYPE]._bLoaded = true;
						_IsLoading = false;
						_nLoadCnt = 0;
					}
					break;
				}
				_AssetBundle = null;
				// Unload(false) frees the bundle but keeps the objects already taken from it.
				www.assetBundle.Unload (false);
				www.Dispose();
			}
		}
	}


	/// <summary>
	/// Reads one effect bundle the same way LoadBundle does, but keeps every CommonEffect it holds,
	/// then clears _bEffLoading so the next effect bundle can start.
	/// </summary>
	IEnumerator LoadEffectBundle(string docPath) {
		AssetBundle _AssetBundle 		= null;

		while(!Caching.ready) {
			yield return 0;
		}

		while(InDownload) {
			yield return 0;
		}

		if( AssetBundleManager.Instance.CheckAssetBundle(Path.GetFileNameWithoutExtension(docPath)) ) {
			InDownload 	= true;
			AssetBundleManager.Instance.DownloadAssetBundleAsync( Path.GetFileNameWithoutExtension(docPath) , DownloadFileCompleted );
		}
		while(InDownload) {
			yield return 0;
		}

		using (WWW www = new WWW(docPath)) {
			yield return www;

			if (www.error != null) {
				IsError = true;
				_bEffLoading = false;
				throw new System.Exception("AssetUnit Object - WWW download:" + www.error);
			}
			if(www.isDone)
			{
				_AssetBundle = www.assetBundle;
				Object[] itmes = _AssetBundle.LoadAll(typeof(CommonEffect) );
				foreach(CommonEffect pObj in itmes) {
					_objEffect.Add( pObj);
				}
				itmes = null;
				_bEffLoading = false;
				_nLoadCnt++;
				// The category is done when finished bundles reach the number of names queued by
				// LoadEffectAssetBundle.
				if( _nLoadCnt >= _EffectLoadList.Count ) {
					SelectorLog.Instance.DebugLog("Load Complete AssetBundle: " + LOADERSTATE.EFFECT.ToString() + " :" + _EffectLoadList.Count.ToString());
					_LoaderState[(int)LOADERSTATE.EFFECT]._bLoaded = true;
					_IsLoading = false;
					_nLoadCnt = 0;
				}
				www.assetBundle.Unload (false);
				www.Dispose();
			}
		}
	}


	/// <summary>
	/// Turns each effect code into a file name, for example 50003 into
	/// android_prefab_effect_50003.unity3d, then starts the bundles one at a time, checking once
	/// per frame.
	/// </summary>
	IEnumerator LoadEffectAssetBundle () {
		string docPath 		= string.Empty;
		string platform		= string.Empty;
		string extentName	= ".unity3d";

		_IsLoading = true;

		docPath = "file:///" + Application.persistentDataPath + "/Resources/Bundle/android/prefab_effect/";
		platform = "android";

		foreach (string name in Effectlist)
		{
			EffectFileInfo Pinfo = new EffectFileInfo();
			Pinfo.bLoaded = false;
			Pinfo.bundleName = platform + "_prefab_effect_" + name + extentName;
			_EffectLoadList.Add(Pinfo);
		}

		int nCnt = 0;

		_bEffLoading = false;
		while(!CheckEffectLoaded()) {
			if(nCnt < _EffectLoadList.Count ) {
				if( _EffectLoadList[nCnt].bLoaded == false ) {
					if(!_bEffLoading) {
						// nCnt advances only after a start, so bundles go strictly in list order
						// with at most one in flight.
						StartCoroutine(LoadEffectBundle(docPath + _EffectLoadList[nCnt].bundleName.ToLower() )  );
						_bEffLoading = true;
						nCnt++;
					}
				}
			}
			yield return 0;
		}
	}

	/// <summary>
	/// True when every queued entry is flagged loaded, and also for an empty list.
	/// </summary>
	bool CheckEffectLoaded () {
		bool bLoaded = true;
		foreach(EffectFileInfo Info in _EffectLoadList) {
			if(Info.bLoaded == false ) {
				bLoaded = false;
			}
		}

		return bLoaded;
	}


	/// <summary>
	/// Spawns a copy of the effect whose code matches nEff at world position v3, under pObj when
	/// given, turns it 180 degrees about Y when bRevers is set, and destroys it after fDuration
	/// seconds. An unknown code does nothing.
	/// </summary>
	public void ShowEffect(int nEff, GameObject pObj, Vector3 v3, bool bRevers, float fDuration = 3.0f, float fScale = 1.0f) {

		// The stored string code is compared with nEff.ToString(), so 50003 finds the effect coded
		// "50003".
		int nIdx = _objEffect.FindIndex(delegate(CommonEffect item) { return item._strEffectCode == nEff.ToString(); } );

		if (nIdx == -1) {
			return;
		}

		CommonEffect objEff = Instantiate(_objEffect[nIdx]) as CommonEffect;

		if(pObj != null)
		{
			objEff.transform.parent = pObj.transform;
		}

		objEff.transform.position = v3;
		objEff.transform.localScale = Vector3.one;

		if( bRevers ) {
			objEff.transform.localEulerAngles = new Vector3(0, 180.0f, 0);
		}

		objEff.Play();
		DestroyObject(objEff.gameObject, fDuration );

	}

	/// <summary>
	/// Works like ShowEffect, but v3 is in pObj's local space, the effect is never turned, and it
	/// is always destroyed after 4 seconds.
	/// </summary>
	public void SummonEffect(int nEff, GameObject pObj, Vector3 v3) {
		
		int nIdx = _objEffect.FindIndex(delegate(CommonEffect item) { return item._strEffectCode == nEff.ToString(); } );

		if (nIdx == -1) {
			return;
		}

		CommonEffect objEff = Instantiate(_objEffect[nIdx]) as CommonEffect;

		if(pObj != null)
		{
			objEff.transform.parent = pObj.transform;
		}
		objEff.transform.localPosition = v3;
		objEff.transform.localScale = Vector3.one;
		objEff.Play();
		DestroyObject(objEff.gameObject, 4.0f);
	}

	public void ShowCommonEff(int nEff, GameObject pObj,  eSummonType eType, Vector3 v3, float fDuration = 2.0f ) {
		
		int nIdx = _objEffect.FindIndex(delegate(CommonEffect item) { return item._strEffectCode == nEff.ToString(); } );

		if (nIdx == -1) {
			return;
		}

		CommonEffect objEff = Instantiate(_objEffect[nIdx]) as CommonEffect;
		if(pObj != null)
		{
			objEff.transform.parent = pObj.transform;
		}
		objEff.transform.localPosition = v3;
		// Mirrors the effect on X with scale -1 for every summon type except _SUMMON_L.
		if( eType == eSummonType._SUMMON_L ) {
			objEff.transform.localScale 	= Vector3.one;
		}else {
			objEff.transform.localScale 	= new Vector3(-1.0f,1.0f, 1.0f);
		}
		
		objEff.Play();
		DestroyObject(objEff.gameObject, fDuration);
	}

	/// <summary>
	/// Scales the effect through SetScale and schedules no destruction, so the copy lasts until
	/// something else removes it.
	/// </summary>
	public void SpellDurEff(int nEff, GameObject pObj, Vector3 v3, float fDuration, float fScale) {
		
		int nIdx = _objEffect.FindIndex(delegate(CommonEffect item) { return item._strEffectCode == nEff.ToString(); } );
		
		if (nIdx == -1) {
			return;
		}
		
		CommonEffect objEff = Instantiate(_objEffect[nIdx]) as CommonEffect;
		if(pObj != null)
		{
			objEff.transform.parent = pObj.transform;
		}
		objEff.transform.localPosition = v3;
		objEff.transform.localScale = Vector3.one;
		objEff.SetScale ( fScale );
		objEff.Play();
	}

	/// <summary>
	/// Frees everything the battle loaded: pooled and handed-out units, skill and effect objects,
	/// and every texture and sprite list. It then calls DestroyUnitObj on both sides and clears
	/// ResourceMng.
	/// </summary>
	public void ClearBattle () {
		int nCnt = 0;
		while(_Unitobj.Count>0) {
			GameObject gUnit = _Unitobj.Dequeue().gameObject;
			Destroy(gUnit);
			gUnit = null;
		}
		_Unitobj.Clear();

		nCnt = 0;
		for (nCnt = 0; nCnt < _activeUnitobj.Count; nCnt++ ) {
			if (_activeUnitobj[nCnt] != null) {
				GameObject gAct = _activeUnitobj[nCnt].gameObject;
				if (gAct != null) {
					// The true argument lets DestroyImmediate remove assets, not only scene
					// objects.
					DestroyImmediate(gAct, true);
					gAct = null;
					_activeUnitobj[nCnt] = null;
				}
			}
		}
		_activeUnitobj.Clear ();

		_ArtsSkillobj.Clear();
		_SpellSkillobj.Clear();
		_SubSkillobj.Clear ();
		_objSkill.Clear();

		for (nCnt = 0; nCnt < _objEffect.Count; nCnt++) {
			if (_objEffect [nCnt] != null) {
				GameObject gAnim = _objEffect [nCnt].gameObject;
				DestroyImmediate (gAnim, true);
				gAnim = null;
				_objEffect [nCnt] = null;
			}
		}
		_objEffect.Clear();

		for(nCnt=0;nCnt<_Cardobj.Count;nCnt++) {
			// Resources.UnloadAsset releases the texture data held by each sprite or texture;
			// entries are nulled first, then the list is cleared.
			Resources.UnloadAsset(_Cardobj[nCnt]);
			_Cardobj[nCnt] = null;
		}
		_Cardobj.Clear();

		for(nCnt=0;nCnt<_Lurigobj.Count;nCnt++) {
			Resources.UnloadAsset(_Lurigobj[nCnt]);
			_Lurigobj[nCnt] = null;
		}
		_Lurigobj.Clear();

		for(nCnt=0;nCnt<_LurigIconobj.Count;nCnt++) {
			Resources.UnloadAsset(_LurigIconobj[nCnt]);
			_LurigIconobj[nCnt] = null;
		}
		_LurigIconobj.Clear();

		for(nCnt=0;nCnt<_Backgroundobj.Count;nCnt++) {
			Resources.UnloadAsset(_Backgroundobj[nCnt]);
			_Backgroundobj[nCnt] = null;
		}
		_Backgroundobj.Clear();

		for(nCnt=0;nCnt<_CharIconobj.Count;nCnt++) {
			Resources.UnloadAsset(_CharIconobj[nCnt]);
			_CharIconobj[nCnt] = null;
		}
		_CharIconobj.Clear();

		SelectorData.InGameData._MainSummon.DestroyUnitObj();
		SelectorData.InGameData._MainEnemy.DestroyUnitObj();
		ResourceMng.Clear(true);
	}
	
	void OnLevelWasLoaded(int level) {
		// The loader survives only into scene index 3; loading any other scene destroys it
		// together with its pooled children.
		if (level != 3) {
			Destroy (gameObject);
		}
	}

	/// <summary>
	/// Clears the singleton so Instance builds a new loader on next access; the static asset lists
	/// are left as they are.
	/// </summary>
	void OnDestroy () {
		m_instance = null;
	}
}
