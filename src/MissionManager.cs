/*
 * Keeps a single active mission for the player and a FIFO queue of missions that have just been
 * cleared. Server mission data loads the list and picks the current mission from a table row. Game
 * events reach UpdateMission, which forwards to the active MissionData. When that mission first
 * reaches its target, a Mission request is sent to the server. ClearMission then marks the list
 * entry cleared, queues the finished mission and advances to the next index. UI code reads the
 * queue through CheckMission and GetCompleteMissions.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// One mission's progress: a counter cur moved toward target, filtered by a sub-id and updated by
/// adding or by replacing, as chosen by progressType.
/// </summary>
public class MissionData
{
    private MISSION_TYPE missionType;
    private int idx;
    private int subIdx;
    private long cur;
    private long target;
    /// <summary>
    /// Stays UNKNOWN only if the constructor is handed UNKNOWN; in that case Progress never changes
    /// cur.
    /// </summary>
    private MISSION_PROGRESS_TYPE progressType = MISSION_PROGRESS_TYPE.UNKNOWN;

    public MissionData(MISSION_TYPE _missionType, int _idx, int _subIdx, long _cur, long _target, MISSION_PROGRESS_TYPE _progressType)
    {
        missionType = _missionType;
        idx = _idx;
        subIdx = _subIdx;
        cur = _cur;
        target = _target;
        progressType = _progressType;
    }

    public MISSION_TYPE MissionType { get { return missionType; } }
    public int ID { get { return idx; } }

    public long Cur { get { return cur; } }
    public long Target { get { return target; } }

    /// <summary>
    /// Cleared as soon as cur reaches target, so a target of 0 or less counts as cleared from
    /// construction.
    /// </summary>
    public bool IsCleared { get { return cur >= target; } }

    /// <summary>
    /// Returns true only on the call that moves the mission from not cleared to cleared. Example:
    /// target 10, cur 8, ADD with 3 gives cur 11 and returns true; a later ADD of 1 returns false
    /// because the mission was already cleared. An update whose sub-id does not match is ignored
    /// and returns false.
    /// </summary>
    public bool Progress(int _subId, long curValue)
    {
        if (_subId != subIdx)
            return false;

        // Cleared state is captured before the update so the return value can detect the
        // transition.
        var isCleared = IsCleared;

        switch (progressType)
        {
            case MISSION_PROGRESS_TYPE.ADD:
                cur += curValue;
                break;
            case MISSION_PROGRESS_TYPE.CHANGE:
                // CHANGE overwrites, so a smaller value can move cur back below target.
                cur = curValue;
                break;

            default:
                break;
        }

        return (!isCleared && IsCleared);
    }
}

public sealed class MissionManager : MonoBehaviour
{
    //---------------------------------------------------------------------------------------------
    #region // Singleton

    private static MissionManager s_instance = null;
    /// <summary>
    /// Lazily resolves the singleton: first an existing component in the scene, otherwise a new
    /// GameObject that is made persistent by _Init.
    /// </summary>
    public static MissionManager Instance
    {
        get {
            if (null == s_instance) { s_instance = FindObjectOfType(typeof(MissionManager)) as MissionManager; }
            if (null == s_instance) 
            {
                GameObject go       = new GameObject( "[Mission Manager]");
                s_instance          = go.AddComponent<MissionManager>();
                s_instance._Init();
            }
            return s_instance;
        }
    }
    #endregion

    /// <summary>
    /// Server-side mission list; the state field of each entry marks whether it is still open
    /// (NONE) or CLEARED.
    /// </summary>
    List<Repo.Mission_SC.Mission_listData> m_missions = new List<Repo.Mission_SC.Mission_listData>();
    /// <summary>
    /// Cleared missions waiting to be picked up by the mission popup through GetCompleteMissions,
    /// oldest first.
    /// </summary>
    Queue<MissionData> m_cleared = new Queue<MissionData>();
    int m_curMission;
    MissionData m_progressMission;

    public static MissionData CurMission() 
    {
        return Instance.m_progressMission;
    }

    /// <summary>
    /// With no active mission this returns the list size. For example, 5 missions give 5, an index
    /// one past a zero-based list.
    /// </summary>
    public static int CurMissionIdx() 
    {
        if(Instance.m_progressMission == null )
            return MissionManager.MissionCount();

        return Instance.m_progressMission.ID;
    }

    public static int MissionCount()
    {
        return Instance.m_missions.Count;
    }

    /// <summary>
    /// True only when no list entry is still NONE and the cleared queue has been drained, so queued
    /// popups still count as unfinished.
    /// </summary>
    public static bool AllCleared()
    {
        return Instance.m_missions.FindAll(rhs => rhs.state == (int)MISSION_STATE.NONE).Count == 0 && Instance.m_cleared.Count <= 0;
    }
    
    public static void InitializeMissionDatas()
    {
    }

    public static void SetMissionDatas(Repo.Mission_SC data) 
    {
        Instance.InitializeMissionDatas(data);
    }

    /// <summary>
    /// The current MissionData is queued before _SetMission runs, because _SetMission replaces
    /// m_progressMission. The next mission is idx + 1, looked up in the table and not in the server
    /// list.
    /// </summary>
    public static void ClearMission(int idx)
    {
        var cleared = Instance.m_missions.Find(rhs => rhs.idx == idx);
        cleared.state = (int)MISSION_STATE.CLEARED;

        Instance.m_cleared.Enqueue(Instance.m_progressMission);  
        Instance._SetMission(++idx);
    }  

    /// <summary>
    /// Drops the active mission and pending cleared missions but leaves m_missions and their states
    /// untouched.
    /// </summary>
    public static void Clear() 
    {
        Instance.m_progressMission = null;
        Instance.m_cleared.Clear();
    }

    /// <summary>
    /// Replaces all mission state with the server payload and activates the mission the server
    /// reports as current.
    /// </summary>
    public void InitializeMissionDatas(Repo.Mission_SC data)
    {
        m_missions.Clear();
        m_missions.AddRange(data.mission_list);
        m_cleared.Clear();

        _SetMission(data.now_mission);
    }

    /// <summary>
    /// Opens the mission popup only when at least one cleared mission is waiting in the queue.
    /// </summary>
    public static void CheckMission() 
    {
        if(Instance.m_cleared.Count > 0) 
        {
            UIManager.Instance.OpenPopupUI<UIPopupMission>();
        }
    }

    /// <summary>
    /// Type and sub-id must both match the active mission for progress to count. Pass showPopup
    /// false to send the reward request without opening the popup on reply.
    /// </summary>
    public static void UpdateMission(MISSION_TYPE _type, int _subId, long progress, bool showPopup = true) 
    {
        Instance._UpdateMission(_type, _subId, progress, showPopup);
    }

    /// <summary>
    /// Returns null on an empty queue rather than throwing.
    /// </summary>
    public static MissionData GetCompleteMissions() 
    {
        if(Instance.m_cleared.Count <= 0)
            return null;

        return Instance.m_cleared.Dequeue();
    }

    /// <summary>
    /// Builds the active mission from table row idx. The row's mission_param0 becomes the sub-id
    /// filter and mission_param1 the target. A missing row leaves no active mission, and then
    /// CurMissionIdx falls back to MissionCount.
    /// </summary>
    private void _SetMission(int idx) 
    {
        var data = SelectorDB.Instance.GetParam<Mission_Data_Param>(idx, 0);

        if(data == null) 
        {
            Instance.m_progressMission = null;
            return;
        }

        MISSION_TYPE missionType = (MISSION_TYPE)data.mission_type;
        // Recorded only when the table row exists.
        m_curMission = idx;

        MissionData _mission = null;

        switch(missionType) 
        {
            case MISSION_TYPE.BATTLE_WIN:                   // 상대 Block, idx는 상대방 블록 정보
            case MISSION_TYPE.CLEAR_STORY:                  // 스토리 Block, idx는 스토리 Block 정보
                _mission = new MissionData(missionType, data.mission_idx, data.mission_param0, 0, data.mission_param1, MISSION_PROGRESS_TYPE.ADD);    
                break;
            case MISSION_TYPE.CLEAR_STORY_CLEARED:          // idx 등록된 스토리 클리어 
                _mission = new MissionData(missionType, data.mission_idx, data.mission_param0, 0, data.mission_param1, MISSION_PROGRESS_TYPE.CHANGE);
                break;
            case MISSION_TYPE.CLEAR_DAILY_DUNGEON:          // 저주받은 낭떠러지 클리어, 0: 스토리, 1: 무한
            case MISSION_TYPE.MUGEN_BATTLE_WIN:             // 무한 대전 승리            
            case MISSION_TYPE.GET_CARD:                     // 카드 획득 (혼연일체)
            case MISSION_TYPE.BUY_CARD:                     // 카드 획득 (상점 가챠)
                _mission = new MissionData(missionType, data.mission_idx, data.mission_param0, 0, data.mission_param1, MISSION_PROGRESS_TYPE.ADD);    
                break;
            case MISSION_TYPE.LEVEL_UP:                     // 계정 레벨업, 0: 총합, 1: 랭킹
                // For the TOTAL variant, progress starts from the current account level, so a
                // target already met is cleared at creation. Both branches register the sub-id as
                // TOTAL; only the starting value differs.
                if(data.mission_param0 == (int)MISSION_LEVEL_UP_TYPE.TOTAL)  // Account Level                    
                    _mission = new MissionData(missionType, data.mission_idx, (int)MISSION_LEVEL_UP_TYPE.TOTAL, SelectorData.MyData.AccountLevel, data.mission_param1, MISSION_PROGRESS_TYPE.ADD);    
                else          
                    _mission = new MissionData(missionType, data.mission_idx, (int)MISSION_LEVEL_UP_TYPE.TOTAL, 0, data.mission_param1, MISSION_PROGRESS_TYPE.ADD);    
                break;
            case MISSION_TYPE.COLLECT_CURRENCY:             // idx 등록된 재화 획득
                // No MissionData is built for this type, so m_progressMission becomes null and no
                // progress is tracked.
                break;
            case MISSION_TYPE.COLLECT_SELECTOR_POINT:       // 하토르 포인트 획득, 0: 총합, 1: 누적
                // The TOTAL variant seeds cur with the SP currently held. Example: target 10 and 7
                // held gives cur 7, and later ADD updates need 3 more.
                if(data.mission_param0 == (int)MISSION_COLLECT_TYPE.TOTAL)
                    _mission = new MissionData(missionType, data.mission_idx, (int)MISSION_COLLECT_TYPE.TOTAL, SelectorData.MyData.GetCurrency(CURRENCY.SP), data.mission_param1, MISSION_PROGRESS_TYPE.ADD);    
                else
                    _mission = new MissionData(missionType, data.mission_idx, (int)MISSION_COLLECT_TYPE.TOTAL, 0, data.mission_param1, MISSION_PROGRESS_TYPE.ADD);    
                break;
            case MISSION_TYPE.COLLECT_WIXOS_MEDAL:          // 위코스 메달 획득, 0: 총합, 1: 누적
                 if(data.mission_param0 == (int)MISSION_COLLECT_TYPE.TOTAL)
                    _mission = new MissionData(missionType, data.mission_idx, (int)MISSION_COLLECT_TYPE.TOTAL, SelectorData.MyData.GetCurrency(CURRENCY.WM), data.mission_param1, MISSION_PROGRESS_TYPE.ADD);    
                else
                    _mission = new MissionData(missionType, data.mission_idx, (int)MISSION_COLLECT_TYPE.TOTAL, 0, data.mission_param1, MISSION_PROGRESS_TYPE.ADD);    
                break;
            case MISSION_TYPE.CARD_ENCHANT:                 // 카드 강화
                // No MissionData is built here, so the active mission becomes null.
                break;
            case MISSION_TYPE.LRIG_UPGRADE:                 // 루리그 강화
            case MISSION_TYPE.LRIG_EVOLUTION:               // 루리구 진화                
                _mission = new MissionData(missionType, data.mission_idx, (int)MISSION_COLLECT_TYPE.TOTAL, 0, data.mission_param1, MISSION_PROGRESS_TYPE.ADD);    
                break;
            case MISSION_TYPE.SIGN_UPGRADE:                 // 시구니 강화
            case MISSION_TYPE.SIGN_UPGRADE_SP:              // SP 스킬 강화
                _mission = new MissionData(missionType, data.mission_idx, data.mission_param0, 0, data.mission_param1, MISSION_PROGRESS_TYPE.ADD);    
                break;
            case MISSION_TYPE.SIGN_REBIRTH:                 // 시구니 환생
            case MISSION_TYPE.ARTS_UPGRADE:                 // 아츠 강화
            case MISSION_TYPE.SPELL_UPGRADE:                // 스펠 강화
                _mission = new MissionData(missionType, data.mission_idx, (int)MISSION_COLLECT_TYPE.TOTAL, 0, data.mission_param1, MISSION_PROGRESS_TYPE.ADD);    
                break;
            case MISSION_TYPE.EXTEND_SLOT:                  // 카드 보관함 확장
                // No MissionData is built here, so the active mission becomes null.
                break;
            case MISSION_TYPE.EXTEND_DECK_SLOT:             // 덱 슬롯 확장 0: 총합 1: 누적
                 // The TOTAL variant starts from the current deck count; otherwise counting starts
                 // at zero.
                 if(data.mission_param0 == (int)MISSION_COLLECT_TYPE.TOTAL)
                    _mission = new MissionData(missionType, data.mission_idx, (int)MISSION_COLLECT_TYPE.TOTAL, SelectorData.MyData.DeckCount, data.mission_param1, MISSION_PROGRESS_TYPE.ADD);    
                else
                    _mission = new MissionData(missionType, data.mission_idx, (int)MISSION_COLLECT_TYPE.TOTAL, 0, data.mission_param1, MISSION_PROGRESS_TYPE.ADD);    
                break;
            case MISSION_TYPE.NEW_DECK:                     // 덱 구축
                _mission = new MissionData(missionType, data.mission_idx, (int)MISSION_COLLECT_TYPE.TOTAL, 0, data.mission_param1, MISSION_PROGRESS_TYPE.ADD);    
                break;
            case MISSION_TYPE.GET_LOGIN_BONUS:               // Login Bonus
                _mission = new MissionData(missionType, data.mission_idx, (int)MISSION_COLLECT_TYPE.TOTAL, 0, data.mission_param1, MISSION_PROGRESS_TYPE.ADD);    
                break;
            }

        // Also stores null for types that built no mission, which ends tracking until the next
        // _SetMission.
        m_progressMission = _mission;
    }

    private void _UpdateMission(MISSION_TYPE _type, int _subId, long progress, bool showPopup) 
    {
        if(m_progressMission == null)
            return;

        if(m_progressMission.MissionType != _type)        
            return;

        // Only the transition into cleared triggers the server request, so repeated updates after
        // clearing send nothing.
        if(m_progressMission.Progress(_subId, progress) == true) 
        {
            _CheckMission(showPopup);
        }
    }

    /// <summary>
    /// The reply callback is attached only when showPopup is true; otherwise the request is sent
    /// without a callback.
    /// </summary>
    private void _CheckMission(bool showPopup) 
    {
        if(m_progressMission.IsCleared == true) 
        {
            if(showPopup == true) 
            {
                NetManager.Instance.Send(eReq.Mission, _ResGetReward, m_progressMission.ID);
            }
            else 
            {   
                NetManager.Instance.Send(eReq.Mission, null, m_progressMission.ID);
            }
        }
    }

    /// <summary>
    /// The popup opens only on a success result code; any other result leaves the UI unchanged.
    /// </summary>
    private void _ResGetReward(int result) 
    {
        if(result != (int)NETWORK_ERROR_CODE.SUCESS)        
            return;

        UIManager.Instance.OpenPopupUI<UIPopupMission>();
    }

    //-----------------------------------------------------------------------------------------
    #region // Unity Override
    private void _Init() { DontDestroyOnLoad(s_instance.gameObject); }

    /// <summary>
    /// Clearing the static reference lets the next Instance access find or create a new manager.
    /// </summary>
    private void OnDestroy() { s_instance = null; }
    #endregion
}
