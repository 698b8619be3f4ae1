/*
 * Plain container for the state of one battle and its results, with fields only and no methods. It
 * holds the battle setup (type, difficulty, stage), the player's and enemy's summons and cards,
 * the AI opponent's lrig and card lists, the distance, mana and arts gauges, kill records, flags,
 * and one result record per mode. SelectorData creates one in _Init and exposes it through its
 * static InGameData property, so every reader shares that object until the property is reassigned.
 * Lists and result records are built with the object, so they can be filled without null checks.
 */
using System.Collections.Generic;
using UnityEngine;

public class InGameData
{
    /// <summary>
    /// These start values stand until a battle is set up; a stage index of -1 matches no list
    /// position.
    /// </summary>
    public BATTLE_TYPE _BattleType = BATTLE_TYPE.UNKNOWN;
    public DIFFICULT _Diff = DIFFICULT.NUM;
    public int _StageIdx = -1;

    public SummonObj    _MainSummon = null;
	public SummonObj    _MainEnemy = null;
    //汎用
	public List<SummonObj> _Summon = new List<SummonObj>();
	public List<SummonObj> _Enemy = new List<SummonObj>();

    public List<CardObj> _Card = new List<CardObj>();
    public List<CardObj> _ArtsCard = new List<CardObj>();
    public List<CardBase> _CardList = new List<CardBase>();
    public List<CardBase> _ArtsCardList = new List<CardBase>();

    public CardBase _Lrig = null;
    public Buff _Buff = null;
    
    public int _AILrigIdx = 0;
    public CardBase _AILrig = null;
    public string _AILrigName = string.Empty;
    public AI_Data_Param _AIData;
    public List<CardBase> _AIDeckList = new List<CardBase>();
    public List<CardBase> _AIFieldList = new List<CardBase>();

    public eGameState _GameState = eGameState.None;

    public float _fMaxDistance;
    public float _fCurrentDistance = 0f;

    /// <summary>
    /// The mana and arts caps are ints while the running amounts are floats; _fManaPerSec and
    /// _fMaxDistance have no initializer, so they start at 0.
    /// </summary>
    public int  _nMaxMana = 1000;
    public float _fCurrentMana = 0f;
    public float _fEnemyMana = 0f;
    public float _fManaPerSec;

    public int _nMaxArts = 30000;
    public float _fCurrentArts = 0f;
    public float _fEnemyArts = 0f;
    public float _fRemainArts = 0f;
    public float _fArtsCutTime = 1.6f;
    public bool  _bArtsPanel = false;

    public List<KilledUnitData> _UnitKillList = new List<KilledUnitData>();

    public bool _TimeAttackRetry = false;
    /// <summary>
    /// Round counting starts at 1 here, whereas TimeAttackResult._nRound starts at 0.
    /// </summary>
    public int  _TimeAttackRound = 1;
    public float _fLocalTime;

    public bool _bGamePause = false;
    public bool _bGameTutorial = false;

    public bool[] _LineArray = new bool[7];
    public bool[] _EnemyArray = new bool[7]; //false:緑エリア　true:赤エリア

    public bool _bIsGameWin = false;

    public NormalResult              _NormalResultData = new NormalResult();
    public PreliminaryResult         _PreliminaryResultData = new PreliminaryResult();
    public FinalResult               _FinalResultData = new FinalResult();
    public TimeAttackResult          _TimeAttackResultData = new TimeAttackResult();

    public bool _bAssetLoaded = false;
}


public class NormalResult
{
    public int                _nLvelUp = 0;
    public int                _nUserExp = 0;
    public int                _nCardSlot = 0;
    public int                _nMaxStamina = 0;
    public int                _nLrigExp = 0;
    public int                _nCoinPoint = 0;
    public List<int>          _GetCardList = new List<int>();
    public List<Repo.EndDunjeon_SC.Get_itemData> _Item = new List<Repo.EndDunjeon_SC.Get_itemData>();
}


public class PreliminaryResult
{
    public int _nNowItemIdx = 0;
    public int _nNowItemCnt = 0;
    public int _nNowPT = 0;
    public int _nNextItemIdx = 0;
    public int _nNextItemCnt = 0;
    public int _nNextPT = 0;
}


public class TimeAttackResult
{
    public int                 _nUserExp = 0;
    public int                 _nLrigExp = 0;
    public int                 _nGamePoint = 0;
    public int                 _nRound = 0;
    public List<int>           _GetCardList = new List<int>();
    public List<Repo.TacResult_SC.TimeData> _TimeRecord = new List<Repo.TacResult_SC.TimeData>();
}
