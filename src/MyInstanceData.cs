/*
 * Holds the player's client-side state: account profile, currencies, items, decks, card inventory
 * and card book, story and daily dungeon progress, mail, infinite-battle ranking and
 * limited-purchase counts. Server response objects fill each area through Set* methods, which
 * replace its contents. Add, Increase, Clear and Take methods then update it as play goes on.
 * Account ID, password, UUID, first-run data and the finished first-in list live in PlayerPrefs;
 * everything else is in memory only. Every date check reads ServerTime, so the clock offset should
 * be set before free gacha, event or SNS reward checks are trusted.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Repo;

public class MyInstanceData
{
    public bool IsFirstLogin;
    public bool IsNewbie;
    public bool IsShowNotice;
    public int AccAttendance;

    /// <summary>
    /// First-run profile data. It stays null until LoadFirstData runs, and NickName, LrigName and
    /// LrigIdx fall back to it when no live data exists.
    /// </summary>
    public FirstData firstData;

    /// <summary>
    /// Ids of finished first-in steps, stored as a JSON int array under the PlayerPrefs key
    /// "FirstInData". It stays null until loaded.
    /// </summary>
    public List<int> endedFirstIn;
    public void LoadFirstData()
    {
        // A missing key yields an empty string, and parse failure is caught. Either way firstData
        // is a fresh FirstData, so it is never null after this call.
        string json = PlayerPrefs.GetString("FirstData", string.Empty);
        if (0 < json.Length)
        {
            try
            {
                firstData = LitJson.JsonMapper.ToObject<FirstData>(json);
            }
            catch
            {
                firstData = new FirstData();
            }
        }
        else
            firstData = new FirstData();
    }

    public void LoadFirstInData()
    {
        // Unlike LoadFirstData, this parses without a try block, so stored text that is not an int
        // array surfaces as an exception from JsonMapper.
        string json = PlayerPrefs.GetString("FirstInData", string.Empty);
        if (0 < json.Length)
            endedFirstIn = LitJson.JsonMapper.ToObject<List<int>>(json);
        else
            endedFirstIn = new List<int>();
    }

    public bool IsClearFirstIn(int firstInIdx)
    {
        // Loads lazily, so callers need not call LoadFirstInData first.
        if (endedFirstIn == null)
            LoadFirstInData();
        // Linear scan; returns true if the id appears anywhere in the list.
        return endedFirstIn.FindIndex(
                delegate(int rhs)
                {
                    return rhs == firstInIdx;
                }) != -1;
    }

    public void ClearFirstIn(int firstInIdx)
    {
        // Call IsClearFirstIn or LoadFirstInData before this. Otherwise a null list starts empty,
        // and the write below replaces the whole stored list with just this one id.
        if (endedFirstIn == null)
            endedFirstIn = new List<int>();
        // No duplicate check is made. The full list is written back to PlayerPrefs right away, so
        // each clear is persisted on its own.
        endedFirstIn.Add(firstInIdx);

        PlayerPrefs.SetString("FirstInData", LitJson.JsonMapper.ToJson(endedFirstIn));
    }

    public void SaveFirstData()
    {
        // Writes the whole firstData object as JSON under "FirstData", the same key LoadFirstData
        // reads.
        PlayerPrefs.SetString("FirstData", LitJson.JsonMapper.ToJson(firstData));
    }
    //--------------------------------------------------------------------------
    // My Property 
    //
    // 나의 계정정보
    //--------------------------------------------------------------------------
    string _nickName;
    string _comment;
    int _accountLevel;
    long _accountExpCur;
    long _accountExpPreLv;
    long _accountExpMax;
    int _staminaCur;
    int _staminaMax;
    float _stpCargeRemainTime;
    string _csCode;
    string _loginKey;
    long _uid;
    string _pushID;
    /// <summary>
    /// Offset between server time and the local clock; see ServerTime.
    /// </summary>
    System.TimeSpan m_csTimeGap;

    /// <summary>
    /// A default DateTime is year 1, so the SNS rewards below read as enabled until these are
    /// assigned.
    /// </summary>
    public DateTime _faceBookRewardTime;
    public DateTime _twitterRewardTime;

    //--------------------------------------------------------------------------
    // 화폐
    long _selectorPoint;
    long _wixrossMedal;
    long _goldTicket;
    long _ena;

    //--------------------------------------------------------------------------
    // デッキ정보
    int m_curDeckIdx;
    public CURRENCY gatChaType;
    /// <summary>
    /// Cards that _TakeMailCards shows in its popups. This list has to hold the mailed cards before
    /// TakeMessage is called for a card mail.
    /// </summary>
    public List<CardBase> gatChaCards = new List<CardBase>();

    //--------------------------------------------------------------------------
    // ガチャ
    DateTime m_lastCPGachaTime = new DateTime();
    /// <summary>
    /// Date of the last free SP draw; the field above holds the last free WM draw. EnableFreeGacha
    /// compares only their calendar day with ServerTime.
    /// </summary>
    DateTime m_lastFreeGachaTime = new DateTime();
    /// <summary>
    /// Gacha event windows keyed by EVENT_CODE. SetGachaEvent rebuilds the whole map.
    /// </summary>
    public Dictionary<EVENT_CODE, GachaFreeInfo_SC.Gacha_eventData> eventDatas = new Dictionary<EVENT_CODE, GachaFreeInfo_SC.Gacha_eventData>();

    //--------------------------------------------------------------------------
    // 아이템
    List<ItemInven_SC.ItemData> m_itemLists = new List<ItemInven_SC.ItemData>();

    //--------------------------------------------------------------------------
    // 덱
    List<DeckInfo> m_deckInfos = new List<DeckInfo>();

    //--------------------------------------------------------------------------
    // 스토리
    bool[] m_dailyCleared = new bool[3];
    /// <summary>
    /// m_clearedStory holds every cleared non-daily stage id, whatever the difficulty. The
    /// three-slot array above holds daily clears indexed by difficulty 0 to 2 and is kept apart
    /// from it.
    /// </summary>
    HashSet<int> m_clearedStory = new HashSet<int>();
    /// <summary>
    /// Next story stage to play. SetDunjeonInfos recomputes it from scratch and ClearDungeon
    /// advances it.
    /// </summary>
    int m_progressStoryChapter = 1;
    int m_progressStoryEpisode = 1;
    /// <summary>
    /// -1 means no chapter or part has been selected.
    /// </summary>
    int m_selectStoryChapter = -1;
    int m_selectStoryPart = -1;
    /// <summary>
    /// Reward ids appended by ClearDungeon: 1000+chapter for a chapter passed, 2000+chapter for a
    /// chapter cleared on every difficulty, 3000+chapter*10+episode for an episode cleared on every
    /// difficulty. Nothing in this class removes entries.
    /// </summary>
    public List<int> ClrearReward = new List<int>();
    //--------------------------------------------------------------------------
    // 배틀
    BATTLE_TYPE m_currentBattle = BATTLE_TYPE.UNKNOWN;
    public int IncreasedLevel;
    public int IncreasedExp;
    public int UpgradeResult;
    public int IncreasedSkillLevel;
    public bool Evolution;
    public bool Rebirth;
    public int Sales;
    public int RewardItemCount;
    public long SelectedCardDBIdx = -1;
    public int SelectedSkillIdx = -1;
    public List<long> MaterialCards = new List<long>();
    public int RewardItemId = -1;

    //--------------------------------------------------------------------------
    // 우편함
    List<MessageBox_SC.Message_listData> m_messageList = new List<MessageBox_SC.Message_listData>();

    /// <summary>
    /// Pairs a reward kind with an amount.
    /// </summary>
    public class MBattleReward
    {
        bool isTaked;

        public int kind;
        public int amount;

        public MBattleReward(int _kind, int _amount, bool _isTaked)
        {
            kind = _kind;
            amount = _amount;
            isTaked = _isTaked;
        }
    }
    //--------------------------------------------------------------------------
    // 카드
    int m_cardSlot = 80;
    /// <summary>
    /// Card book: every card type index the player has registered. It is separate from the
    /// inventory, so removing a card does not remove its entry here.
    /// </summary>
    HashSet<int> m_cardCollections = new HashSet<int>();
    /// <summary>
    /// Card inventory keyed by the card's database id, which is unique per owned copy.
    /// </summary>
    Dictionary<long, CardBase> m_cardList = new Dictionary<long, CardBase>();

    //--------------------------------------------------------------------------
    // SetBattleData
    SCENE_TYPE m_comeBackScene = SCENE_TYPE.UNKNOWN;
    bool m_isFinalBattleEntered;
    /// <summary>
    /// End time of the current battle in server time; BattleRemainTime counts down to it.
    /// </summary>
    DateTime m_battleEnd;

    public DateTime ServerTime
    {
        // The setter stores the gap between the server time given and the local clock, and the
        // getter re-applies it. Setting 12:00:05 while the local clock reads 12:00:00 stores 5 s,
        // so a later local 12:10:00 reads as 12:10:05.
        get { return DateTime.Now + m_csTimeGap; }
        set { m_csTimeGap = value - DateTime.Now; }
    }

    
    
    #region 末端계정

    //--------------------------------------------------------------------------
    #region 고유 계정정보
    public string AccountID
    {
        // Kept in PlayerPrefs under "Account ID", so it survives restarts. A missing key reads as
        // an empty string.
        get { return PlayerPrefs.GetString("Account ID", string.Empty); }
        set { PlayerPrefs.SetString("Account ID", value); }
    }

    public string AccountPass
    {
        get { return PlayerPrefs.GetString("Account Pass", string.Empty); }
        set { PlayerPrefs.SetString("Account Pass", value); }
    }

    public bool HasUUID
    {
        // True only when the key exists and holds a non-empty string.
        get { return PlayerPrefs.HasKey("UUID") && !String.IsNullOrEmpty(PlayerPrefs.GetString("UUID")); }
    }

    public bool HasIDPass
    {
        // Only the ID is checked; the stored password is not consulted.
        get { return !String.IsNullOrEmpty(AccountID); }
    }
    #endregion

    public string UUID
    {
        // Unlike AccountID, no default is passed; Unity returns an empty string for a missing key.
        get { return PlayerPrefs.GetString("UUID"); }
        set { PlayerPrefs.SetString("UUID", value); }
    }

    #endregion

    public bool IsNeedJoin
    {
        // Join is needed when no account ID is stored and the level has reached at least
        // ACCOUNT_JOIN_LV.
        get { return string.IsNullOrEmpty(AccountID) && !(AccountLevel < SelectorData.GC.ACCOUNT_JOIN_LV); }
    }

    public string NickName
    {
        // A server-set nickname wins. Otherwise the first-run nickname is used, or an empty string
        // when firstData was never loaded.
        get { return string.IsNullOrEmpty(_nickName) ? (null != firstData ? firstData.nickName : string.Empty) : _nickName; }
        set { _nickName = value; }
    }

    public string Comment
    {
        get { return _comment; }
        set { _comment = value; }
    }

    /// <summary>
    /// Uses the leader card of the current deck when a deck exists. GetCard returns null for an
    /// unknown id, so a deck with no leader (-1) falls back to the first-run data.
    /// </summary>
    public string LrigName
    {
        get 
        {
            DeckInfo curDeck = GetCurDeck();
            if (null != curDeck)
            {
                CardBase cardBase = GetCard(curDeck._ruliguIdx);
                if (null != cardBase)
                    return cardBase.Name;
            }

            if (null == firstData)
                return string.Empty;

            // Falls back to the table name of the first-run card index; an unknown index yields an
            // empty string.
            CardUnit_Data_Param tbl = SelectorDB.Instance.GetParam<CardUnit_Data_Param>(firstData.lrigIdx);
            return (null != tbl) ? tbl.name : string.Empty;
        }
    }

    public int LrigIdx
    {
        get 
        {
            DeckInfo curDeck = GetCurDeck();
            if (null != curDeck)
            {
                CardBase cardBase = GetCard(curDeck._ruliguIdx);
                if (null != cardBase)
                    return cardBase._idx;
            }

            // Default card index used when there is neither a deck leader nor local first-run data.
            if (null == firstData)
                return 1100001;

            return firstData.lrigIdx; 
        }
    }

    public int AccountLevel
    {
        get { return _accountLevel; }
        set 
        { 
            _accountLevel = value;
            // At max level the cap becomes long.MaxValue and the lower bound is left as it was, so
            // the experience tables are not read.
            if (SelectorData.GC.ACCOUNT_MAX_LV == _accountLevel)
            {
                _accountExpMax = long.MaxValue;
                return;
            }

            // The cap is the USER-category needexp of the next level, and the lower bound is the
            // needexp row of the current level. For level 5 the range runs from needexp(5) to
            // needexp(6).
            Exp_Data_Param curExpData = SelectorDB.Instance.GetParam<Exp_Data_Param>(value + 1, Exp_Data_Param.Categories.USER.ToString());
            _accountExpMax = curExpData.needexp;
            curExpData = SelectorDB.Instance.GetParam<Exp_Data_Param>(value);
            _accountExpPreLv = curExpData.needexp;
        }
    }

    public float ExpRatio
    {
        // Progress inside the current level. With lower bound 100, cap 300 and current 200 this
        // gives (200-100)/(300-100) = 0.5.
        get { return (float)(_accountExpCur - _accountExpPreLv) / (float)(_accountExpMax - _accountExpPreLv); }
    }

    public long AccountExpCur
    {
        get { return _accountExpCur; }
        set { _accountExpCur = value; }
    }

    public long AccountExpMax
    {
        get { return _accountExpMax; }
        set { _accountExpMax = value; }
    }

    public string CSCode
    {
        get { return _csCode; }
        set { _csCode = value; }
    }

    public int StaminaCur
    {
        get { return _staminaCur; }
        set { _staminaCur = value; }
    }

    public int StaminaMax
    {
        get { return _staminaMax; }
        set { _staminaMax = value; }
    }
    
    public float StpCargeRemainTime 
    {
        // The setter turns seconds-remaining into a deadline on the realtime clock, and the getter
        // turns it back. Set 60 at 100 s, so 160 is stored; read at 130 s, giving 30. It goes
        // negative once the deadline passes.
        get { return _stpCargeRemainTime - Time.realtimeSinceStartup; }
        set { _stpCargeRemainTime = value + Time.realtimeSinceStartup; }
    }
    
    public string LoginKey
    {
        get { return _loginKey; }
        set { _loginKey = value; }
    }

    public long UID
    {
        get { return _uid; }
        set { _uid = value; }
    }

    public string PushID
    {
        get { return _pushID; }
        set { _pushID = value; }
    }

    public void LevelUp(int increasedLv, int stamina, int slot)
    {
        // Goes through the AccountLevel setter so the experience bounds are reloaded. Slots and
        // stamina cap grow by the given deltas, stamina is refilled to the new cap, and only then
        // are the UI notifications posted.
        AccountLevel += increasedLv;
        m_cardSlot += slot;
        _staminaMax += stamina;
        _staminaCur = _staminaMax;

        UINotificationCenter.Instance.PostNotification(NOTIFICATION.UPDATE_PROPERTY);
        UINotificationCenter.Instance.PostNotification(NOTIFICATION.LEVEL_UP_EFFECT);
    }

    public bool EnableFreeGacha(CURRENCY currency)
    {
        // ServerTime is read once so both branches compare against the same instant.
        DateTime curTime = ServerTime;

        if (CURRENCY.WM == currency &&
            IsEventStarted(EVENT_CODE.GACHA_FREE_WM))
        {
            // A free draw is open when its event is running and the last free draw was not on
            // today's server calendar date. Time of day is ignored, so the reset happens at date
            // change.
            return !(m_lastCPGachaTime.Year == curTime.Year &&
                    m_lastCPGachaTime.Month == curTime.Month &&
                    m_lastCPGachaTime.Day == curTime.Day);
        }
        else if(CURRENCY.SP == currency &&
                IsEventStarted(EVENT_CODE.GACHA_FREE_SP))
        {
            return !(m_lastFreeGachaTime.Year == curTime.Year &&
                    m_lastFreeGachaTime.Month == curTime.Month &&
                    m_lastFreeGachaTime.Day == curTime.Day);
        }

        // Currencies without an active free event, and every currency other than WM and SP, never
        // get a free draw.
        return false;
    }

    public void SetFreeGaChaDate(CURRENCY currency, DateTime dateTime)
    {
        // Only WM and SP have stored dates; other currencies are ignored.
        if (CURRENCY.WM == currency)
            m_lastCPGachaTime = dateTime;
        if (CURRENCY.SP == currency)
            m_lastFreeGachaTime = dateTime;
    }

    public void SetGachaEvent(GachaFreeInfo_SC _data)
    {
        // Replaces every event. Dictionary.Add throws if one response carries the same gacha_kind
        // twice.
        eventDatas.Clear();
        foreach(GachaFreeInfo_SC.Gacha_eventData data in _data.gacha_event)
        {
            eventDatas.Add((EVENT_CODE)data.gacha_kind, data);
        }
    }

    public GachaFreeInfo_SC.Gacha_eventData GetEventData(EVENT_CODE eventCode)
    {
        GachaFreeInfo_SC.Gacha_eventData gacha_eventData = null;
        // Returns null when no event with that code was loaded.
        if(eventDatas.TryGetValue(eventCode, out gacha_eventData))
        {
            return gacha_eventData;
        }
        return null;
    }

    public bool IsEventStarted(EVENT_CODE eventCode)
    {
        GachaFreeInfo_SC.Gacha_eventData gacha_eventData = GetEventData(eventCode);
        if (null == gacha_eventData)
            return false;

        // Both ends are inclusive, so the event counts as running at exactly its start and its
        // end.
        return (ServerTime >= gacha_eventData.gacha_start && 
                ServerTime <= gacha_eventData.gacha_end);
    }

    public bool IsFacebookRewardEnable
    {
        get 
        { 
            // Enabled unless the last reward falls on the current server calendar date.
            return !(ServerTime.Year == _faceBookRewardTime.Year &&
                    ServerTime.Month == _faceBookRewardTime.Month &&
                    ServerTime.Day == _faceBookRewardTime.Day);
        }
    }

    public bool IsTwitterRewardEnable
    {
        get
        {
            return !(ServerTime.Year == _twitterRewardTime.Year &&
                    ServerTime.Month == _twitterRewardTime.Month &&
                    ServerTime.Day == _twitterRewardTime.Day);
        }
    }
    //--------------------------------------------------------------------------
    #region 화폐
    public void SetCurrency(CURRENCY currency, long amount)
    {
        // STAMINA and any other value fall to the default case. They change nothing, yet the
        // UPDATE_PROPERTY notification below is still posted.
        switch (currency)
        {
            case CURRENCY.SP:
                _selectorPoint = amount;
                break;

            case CURRENCY.WM:
                _wixrossMedal = amount;
                break;

            case CURRENCY.TICKET:
                _goldTicket = amount;
                // Gold tickets are mirrored into the item list as item 1500019, so the item
                // inventory and this balance stay equal. The long is cast to int for that item
                // count.
                SetItem(1500019, (int)_goldTicket);
                break;

            case CURRENCY.ENA:
                _ena = amount;
                break;

            default:
                UnityEngine.Debug.LogWarning("Invalid Currency Type : " + currency);
                break;
        }
        

        UINotificationCenter.Instance.PostNotification(NOTIFICATION.UPDATE_PROPERTY);
    }

    public long GetCurrency(CURRENCY currency)
    {
        // STAMINA can be read here but cannot be set through SetCurrency or IncreaseCurrency. An
        // unknown type logs a warning and reads as 0.
        switch (currency)
        {
            case CURRENCY.SP:
                return _selectorPoint;

            case CURRENCY.WM:
                return _wixrossMedal;

            case CURRENCY.TICKET:
                return _goldTicket;

            case CURRENCY.ENA:
                return _ena;

            case CURRENCY.STAMINA:
                return _staminaCur;
        }

        UnityEngine.Debug.LogWarning("Invalid Currency Type : " + currency);
        return 0;
    }

    public void IncreaseCurrency(CURRENCY currency, long added)
    {
        // added may be negative to spend. The balance is not range-checked here.
        switch (currency)
        {
            case CURRENCY.SP:
                _selectorPoint += added;
                break;

            case CURRENCY.WM:
                _wixrossMedal += added;
                break;

            case CURRENCY.TICKET:
                _goldTicket += added;
                SetItem(1500019, (int)_goldTicket);
                break;

            case CURRENCY.ENA:
                _ena += added;
                break;

            default:
                UnityEngine.Debug.LogWarning("Invalid Currency Type : " + currency);
                break;
        }

        UINotificationCenter.Instance.PostNotification(NOTIFICATION.UPDATE_PROPERTY);
    }

    public bool IsEnoughCurrency(CURRENCY currency, long enough, bool isShowPopup = false)
    {
        bool result = false;
        fnMessageBoxReturn fnMessageBox = null;
        string strMsg = string.Empty;
        switch (currency)
        {
            case CURRENCY.SP:
                result = _selectorPoint >= enough;
                // The currency name is picked by offsetting from CURRENCY_SP by the currency's
                // enum value, so the SYSTEM_STRING currency entries must follow the CURRENCY
                // order.
                strMsg = UIUtil.GetText2(SYSTEM_STRING.NOT_ENOUGH_CURRENCY, (SYSTEM_STRING)((int)SYSTEM_STRING.CURRENCY_SP + (int)currency));
                break;

            case CURRENCY.WM:
                result = _wixrossMedal >= enough;
                strMsg = UIUtil.GetText(SYSTEM_STRING.WM_RECHARGE);
                // WM and STAMINA attach a callback, so their popup is OK/CANCEL and can lead to
                // recharging. Other currencies show a plain OK notice.
                fnMessageBox = _FnWMCharge;
                break;

            case CURRENCY.TICKET:
                result = _goldTicket >= enough;
                strMsg = UIUtil.GetText2(SYSTEM_STRING.NOT_ENOUGH_CURRENCY, (SYSTEM_STRING)((int)SYSTEM_STRING.CURRENCY_SP + (int)currency));
                break;

            case CURRENCY.ENA:
                result = _ena >= enough;
                strMsg = UIUtil.GetText2(SYSTEM_STRING.NOT_ENOUGH_CURRENCY, (SYSTEM_STRING)((int)SYSTEM_STRING.CURRENCY_SP + (int)currency));
                break;

            case CURRENCY.STAMINA:
                result = _staminaCur >= enough;
                fnMessageBox = _FnStaminaCharge;
                strMsg = UIUtil.GetText(SYSTEM_STRING.RECHARGE_STAMINA);
                break;

            default:
                UnityEngine.Debug.LogWarning("Invalid Currency Type : " + currency);
                return false;
        }

        // No popup appears unless the balance is short and the caller asked for one; the check
        // itself never has side effects.
        if (!result && isShowPopup)
        {
            string strTitle = UIUtil.GetText(SYSTEM_STRING.ERROR);
            if (null == fnMessageBox)
                UIManager.Instance.MessageQue(strTitle, strMsg, MSG_BOX_TYPE.OK);
            else
                UIManager.Instance.MessageQue(strTitle, strMsg, MSG_BOX_TYPE.OKCANCEL, fnMessageBox);
        }

        return result;
    }

    void _FnWMCharge(MSG_BOX_RETURN ret)
    {
        // Any answer but OK just closes. OK posts GO_MEDAL_SHOP for whatever listens to it.
        if (ret != MSG_BOX_RETURN.OK)
            return;

        UINotificationCenter.Instance.PostNotification(NOTIFICATION.GO_MEDAL_SHOP);
    }

    void _FnStaminaCharge(MSG_BOX_RETURN ret)
    {
        if (ret != MSG_BOX_RETURN.OK)
            return;

        // Buying is refused with a notice when stamina is already at or above the cap.
        if (SelectorData.MyData.GetCurrency(CURRENCY.STAMINA) >= SelectorData.MyData.StaminaMax)
        {
            UIManager.Instance.MessageQue(SYSTEM_STRING.NOTICE, SYSTEM_STRING.STAMINA_IS_FULL, MSG_BOX_TYPE.OK);
            return;
        }

        // Store row 10 supplies the price, and its bill_type text names a CURRENCY member;
        // Enum.Parse throws if it names none. A short balance shows its own popup and stops here.
        Store_Data_Param store_Data_Param = SelectorDB.Instance.GetParam<Store_Data_Param>(10);
        CURRENCY currency = (CURRENCY)System.Enum.Parse(typeof(CURRENCY), store_Data_Param.bill_type);

        if (!SelectorData.MyData.IsEnoughCurrency(currency, store_Data_Param.price, true))
            return;

        // The purchase is only requested here; the stamina change arrives with the server's reply,
        // not in this method.
        NetManager.Instance.Send(eReq.ItemStore, null, 2);
    }
    #endregion
    #region 아이템
    public List<ItemInven_SC.ItemData> GetItemList()
    {
        // Returns the live list, not a copy, so callers' changes affect this inventory.
        return m_itemLists;
    }

    public void SetItem(ItemInven_SC.ItemData[] items)
    {
        // Replaces the whole inventory with the server's array.
        m_itemLists.Clear();
        m_itemLists.AddRange(items);
    }

    public ItemInven_SC.ItemData GetItem(int _idx)
    {
        // An unknown id gets a new entry with count 0 added to the list, so this always returns a
        // usable item and lookups can grow the list.
        ItemInven_SC.ItemData item = m_itemLists.Find(
           delegate(ItemInven_SC.ItemData rhs)
           {
               return rhs.item_idx == _idx;
           });

        if (item == null)
        {
            item = new ItemInven_SC.ItemData();
            item.item_idx = _idx;
            m_itemLists.Add(item);
        }

        return item;
    }

    public int GetItemCount(int _idx)
    {
        ItemInven_SC.ItemData item = GetItem(_idx);
        // An id never seen reads as 0, but the count-0 entry created by GetItem stays in the list.
        return (item == null) ? 0 : item.item_cnt;
    }

    public void AddItem(int _idx, int _count)
    {
        // Ids 1500029, 1500031 and 1500033 are routed to the SP, ENA and WM balances. 1500030 and
        // 1500032 are dropped, and none of these five ever reaches the item list.
        switch (_idx)
        {
            case 1500029:
                IncreaseCurrency(CURRENCY.SP, _count);
                return;

            case 1500030:
                return;

            case 1500031:
                IncreaseCurrency(CURRENCY.ENA, _count);
                return;

            case 1500033:
                IncreaseCurrency(CURRENCY.WM, _count);
                return;

            case 1500032:
                return;
        }

        ItemInven_SC.ItemData item = GetItem(_idx);
        if (null == item)
        {
            item = new ItemInven_SC.ItemData();
            item.item_idx = _idx;
            item.item_cnt = 0;

            m_itemLists.Add(item);
        }
        // _count may be negative to consume. Once the count reaches 0 or below the entry is
        // removed, so spent items vanish from the list.
        item.item_cnt += _count;

        if (item.item_cnt <= 0)
        {
            m_itemLists.Remove(item);
        }
    }

    public void SetItem(int _idx, int _count)
    {
        // The entry is created if missing and then removed again when the new count is 0 or below,
        // so the list holds no zero entries after this call.
        ItemInven_SC.ItemData item = GetItem(_idx);
        item.item_cnt = _count;

        if (_count <= 0)
        {
            m_itemLists.Remove(item);
            return;
        }
    }

    public bool IsEnoughItem(int _idx, int _count, bool showPopup = false)
    {
        // The item table is read on the shortage path even when no popup is wanted, since only the
        // popup uses its name.
        if (GetItemCount(_idx) >= _count)
            return true;

        Item_Data_Param param = SelectorDB.Instance.GetParam<Item_Data_Param>(_idx);
        if(showPopup)
            UIManager.Instance.Message(UIUtil.GetText(SYSTEM_STRING.ERROR), UIUtil.GetText(SYSTEM_STRING.NOT_ENOUGH_ITEM, param.name), MSG_BOX_TYPE.OK);
        return false;
    }
    #endregion

    //--------------------------------------------------------------------------
    #region 덱 추가
    public void SetDeckInfo(DeckInfo_SC data)
    {
        // Rebuilds every deck from the server list, sorting each card by the type
        // UIUtil.GetCardType derives from its card index. A RULIGU card becomes the deck leader,
        // SHIGUNI, ARTS and SPELL cards are added, and other types are skipped.
        m_deckInfos.Clear();
        if (null != data.deck_list)
        {
            foreach (DeckInfo_SC.Deck_listData _deckInfo in data.deck_list)
            {
                DeckInfo _deck = new DeckInfo();
                _deck._deckUIdx = _deckInfo.deck_uidx;

                foreach (DeckInfo_SC.Deck_SetData _cardData in _deckInfo.deck_set)
                {
                    CARD_TYPE eCardType = UIUtil.GetCardType(_cardData.card_idx);
                    switch (eCardType)
                    {
                        case CARD_TYPE.RULIGU:
                            _deck._ruliguIdx = _cardData.card_uidx;
                            break;
                        case CARD_TYPE.SHIGUNI:
                        case CARD_TYPE.ARTS:
                        case CARD_TYPE.SPELL:
                            _deck.AddCard(eCardType, _cardData.card_uidx, _cardData.card_idx);
                            break;
                    }
                }

                m_deckInfos.Add(_deck);
            }
        }

        int deckListCount = (null != data.deck_list) ? data.deck_list.Length : 0;
        // Pads with empty decks up to the server's maximum. Two decks with deck_max_cnt 5 adds
        // three placeholders, so list positions line up with deck slots.
        for(int i = deckListCount; i < data.deck_max_cnt; ++i)
        {
            AddNewDeck(-1);
        }

        // The selection always restarts at the first deck after a rebuild.
        m_curDeckIdx = 0;
        if (m_curDeckIdx >= m_deckInfos.Count ||
            m_curDeckIdx < 0)
            m_curDeckIdx = 0;
    }

    public void AddNewDeck(long dbIdx)
    {
        DeckInfo _deck = new DeckInfo();
        _deck._deckUIdx = dbIdx;
        // A database id of -1 marks a placeholder not yet saved on the server, and a leader of -1
        // means no leader.
        _deck._ruliguIdx = -1;

        m_deckInfos.Add(_deck);
    }

    public void SetNewDeck(Repo.FormDeck_SC data)
    {
        // Fills the currently selected slot, so m_curDeckIdx must point at a valid position. A
        // slot that already has a positive database id is treated as created and left alone.
        DeckInfo _deck = m_deckInfos[m_curDeckIdx];
        if (0 < _deck._deckUIdx)
        {
            Debug.LogError(string.Format("Already New Deck : DBIdx({0}) - Order({1})", _deck._deckUIdx, m_curDeckIdx));
            return;
        }

        _deck._deckUIdx = data.deck_uidx;
        foreach (FormDeck_SC.Card_listData _cardInfo in data.card_list)
        {
            CARD_TYPE eCardType = UIUtil.GetCardType(_cardInfo.card_idx);
            switch (eCardType)
            {
                case CARD_TYPE.RULIGU:
                    _deck._ruliguIdx = _cardInfo.card_uidx;
                    break;
                case CARD_TYPE.SHIGUNI:
                case CARD_TYPE.ARTS:
                case CARD_TYPE.SPELL:
                    _deck.AddCard(eCardType, _cardInfo.card_uidx, _cardInfo.card_idx);
                    break;
            }
        }
    }

    public void ChangeDeckInfo(FormDeck_SC data)
    {
        // Finds the deck by server id rather than position, so the current selection does not
        // matter here.
        DeckInfo _deck = m_deckInfos.Find(
          delegate(DeckInfo rhs)
          {
              return rhs._deckUIdx == data.deck_uidx;
          });
        if (null == _deck)
        {
            Debug.LogError("Invalid Deck : " + data.deck_uidx);
            return;
        }

        _deck._deckUIdx = data.deck_uidx;
        // Emptied before refilling so the new card list fully replaces the old one.
        _deck.Clear();

        foreach (FormDeck_SC.Card_listData _cardInfo in data.card_list)
        {
            CARD_TYPE eCardType = UIUtil.GetCardType(_cardInfo.card_idx);
            switch (eCardType)
            {
                case CARD_TYPE.RULIGU:
                    _deck._ruliguIdx = _cardInfo.card_uidx;
                    break;
                case CARD_TYPE.SHIGUNI:
                case CARD_TYPE.ARTS:
                case CARD_TYPE.SPELL:
                    _deck.AddCard(eCardType, _cardInfo.card_uidx, _cardInfo.card_idx);
                    break;
            }
        }
    }
    #endregion

    //--------------------------------------------------------------------------
    #region 덱 속성계
    public DeckInfo GetCurDeck()
    {
        // Returns null instead of throwing when decks are not loaded or the index is out of range.
        if (null == m_deckInfos ||
            m_curDeckIdx >= m_deckInfos.Count ||
            m_curDeckIdx < 0)
            return null;

        return m_deckInfos[m_curDeckIdx];
    }

    public DeckInfo GetValidDeck()
    {
        // First deck whose IsValid holds, or null if none.
        return m_deckInfos.Find(
            delegate(DeckInfo rhs)
            {
                return rhs.IsValid;
            });
    }

    public int DeckCount
    {
        // Counts placeholder decks too, like MaxDeckCount below.
        get { return m_deckInfos.Count; }
    }

    public int CurDeckIndex
    {
        get { return m_curDeckIdx; }
        set { m_curDeckIdx = value; }
    }

    public int ValidDeckCount
    {
        get 
        { 
            return m_deckInfos.FindAll(
                delegate(DeckInfo rhs)
                {
                    return rhs.IsValid;
                }).Count; 
        }
    }

    public int MaxDeckCount
    {
        get { return m_deckInfos.Count; }
    }

    public DeckInfo GetDeckInfo(int idx)
    {
        // Only the upper bound yields null; idx must be non-negative.
        if (m_deckInfos.Count <= idx)
            return null;
        return m_deckInfos[idx];
    }

    public bool IsCardInDeck(long dbIdx)
    {
        // True if any deck, placeholders included, holds the card with this database id.
        foreach (DeckInfo _deckInfo in m_deckInfos)
        {
            if (_deckInfo.IsCardInDeck(dbIdx))
                return true;
        }

        return false;
    }
    #endregion

    //--------------------------------------------------------------------------
    #region 카드
    public int CardCount
    {
        get { return m_cardList.Count; }
    }

    public int CardSlotCount
    {
        get { return m_cardSlot; }
        set { m_cardSlot = value; }
    }

    public bool HasedCard(int _idx)
    {
        // Checks the card book by card type index, not inventory ownership.
        return m_cardCollections.Contains(_idx);
    }

    public Dictionary<long, CardBase>.Enumerator GetCardEnumerator()
    {
        // Enumerates the live dictionary, so the inventory must not change while it is in use.
        return m_cardList.GetEnumerator();
    }

    public CardBase GetCard(long dbIdx)
    {
        CardBase _card = null;
        // An unknown id is logged as an error and returns null, so callers have to handle null.
        if (!m_cardList.TryGetValue(dbIdx, out _card))
            Debug.LogError("Invalid Card DBIdx : " + dbIdx);
        return _card; 
    }

    public List<CardBase> GetCardLists(CARD_TYPE cardType)
    {
        List<CardBase> _cardList = new List<CardBase>();

        // Builds a new list on each call by scanning the whole inventory.
        foreach(KeyValuePair<long, CardBase> tmpCard in m_cardList)
        {
            if(tmpCard.Value._cardType == cardType)
            {
                _cardList.Add(tmpCard.Value);
            }
        }

        return _cardList;
    }

    public void SetCard(CardInven_SC data)
    {
        // The slot cap comes from the server on every full inventory refresh, overriding any local
        // increments.
        m_cardSlot = data.card_max_cnt;

        m_cardList.Clear();

        foreach (CardInven_SC.Card_invenData _cardInfo in data.card_inven)
        {
            CARD_TYPE cardType = UIUtil.GetCardType(_cardInfo.c_idx);
            CardBase card = null;
            switch (cardType)
            {
                case CARD_TYPE.RULIGU:
                    card = new RuliguCard(_cardInfo.c_uidx, _cardInfo.c_idx, _cardInfo.c_lv, _cardInfo.c_exp, _cardInfo.c_skl_kind, _cardInfo.c_lock);
                    break;
                case CARD_TYPE.SHIGUNI:
                    card = new ShiguniCard(_cardInfo.c_uidx, _cardInfo.c_idx, _cardInfo.c_lv, _cardInfo.c_exp, _cardInfo.c_skl_kind, _cardInfo.c_skl_lv, _cardInfo.c_limit_cnt, _cardInfo.c_lock);
                    break;
                case CARD_TYPE.ARTS:
                case CARD_TYPE.SPELL:
                    card = new SpellCard(_cardInfo.c_uidx, _cardInfo.c_idx, _cardInfo.c_lv, _cardInfo.c_lock);
                    break;
                default:
                    Debug.LogError(string.Format("Invalid Card Type : {0} ( {1} )", _cardInfo.c_idx, cardType));
                    // Unrecognised types are logged and skipped instead of stored.
                    continue;
            }

            // Dictionary.Add throws if the server sends the same database id twice.
            m_cardList.Add(card._dbIdx, card);
        }
    }

    public CardBase CardLockToggle(long idx)
    {
        // The flip is local only; no server request is made here.
        CardBase card = GetCard(idx);
        card._Lock = !card._Lock;
        return card;
    }

    public void AddCard(CardBase _cardInfo, bool isNew = false, bool insertCollection = true)
    {
        CardBase card = null;
        // A card already present keeps its object, which copies the incoming values. Its new flag
        // and the card book are then left untouched.
        if (m_cardList.TryGetValue(_cardInfo._dbIdx, out card))
        {
            card.Copy(_cardInfo);
            return;
        }
        m_cardList.Add(_cardInfo._dbIdx, _cardInfo);

        _cardInfo._IsNew = isNew;

        if (!insertCollection)
            return;

        // Adding to the card book is a no-op for a type already registered.
        m_cardCollections.Add(_cardInfo._idx);
    }

    public void RemoveCard(long dbIdx)
    {
        // Only the inventory changes; decks and the card book still refer to the card.
        if (!m_cardList.ContainsKey(dbIdx))
            return;
        m_cardList.Remove(dbIdx);
    }

    public void SetCardCollection(Repo.CardBook_SC data)
    {
        // Replaces the whole card book from the server list.
        m_cardCollections.Clear();

        foreach (CardBook_SC.Book_listData bookInfo in data.book_list)
        {
            m_cardCollections.Add(bookInfo.card_idx);
        }
    }

    public void AddCardCollection(int cardIdx)
    {
        if (m_cardCollections.Contains(cardIdx))
            return;
        m_cardCollections.Add(cardIdx);
    }

    public void ReLoadCardTable()
    {
        // Asks every owned card to reload its table data, for use after the tables change.
        foreach(KeyValuePair<long, CardBase> _card in m_cardList)
        {
            _card.Value.LoadTable();
        }
    }
    #endregion

    // Battle
    public int SelectChapter
    {
        get { return m_selectStoryChapter; }
        set { m_selectStoryChapter = value; }
    }
    public int SelectPart
    {
        get { return m_selectStoryPart; }
        set { m_selectStoryPart = value; }
    }

    public int CurChapter { get { return m_progressStoryChapter; } }
    public int CurEpisode { get { return m_progressStoryEpisode; } }

    public void SetDunjeonInfos(Dunjeon_SC _data)
    {
        // dunjeon_day is read as '/'-separated flags, one per daily difficulty. Only "1" marks a
        // cleared slot, and at least three entries are expected.
        string[] dayDunjeons = _data.dunjeon_day.Split(new char[] { '/' });
        for (int i = 0; i < 3; ++i)
        {
            m_dailyCleared[i] = int.Parse(dayDunjeons[i])==1;
        }

        m_clearedStory.Clear();
        m_progressStoryChapter = 1;
        // Episode starts at 0 so that the final step below advances it to 1 when nothing is
        // cleared.
        m_progressStoryEpisode = 0;

        int chapter = 0;
        int episode = 0;
        if (null != _data.dunjeon_defalut)
        {
            foreach (Dunjeon_SC.Dunjeon_defalutData _dungeonData in _data.dunjeon_defalut)
            {
                m_clearedStory.Add(_dungeonData.d_idx);

                // The stage type is taken from the millions place of the stage id.
                if (_dungeonData.d_idx / 1000000 == (int)BATTLE_TYPE.STORY)
                {
                    UIUtil.GetChapterNEpIdx(_dungeonData.d_idx, out chapter, out episode);
                    // Only the highest chapter counts, and within it the highest episode, whatever
                    // the difficulty. Clears 1-3, 2-1 and 2-2 end at chapter 2 episode 2.
                    if (m_progressStoryChapter > chapter)
                        continue;

                    if (m_progressStoryChapter < chapter)
                    {
                        m_progressStoryChapter = chapter;
                        m_progressStoryEpisode = episode;
                    }

                    if (m_progressStoryEpisode < episode)
                        m_progressStoryEpisode = episode;
                }
            }
        }

        // Progress points at the stage after the furthest clear. 2-2 becomes 2-3, and a chapter's
        // last episode rolls over to the next chapter's episode 1.
        if ((int)DEFINE.EPISODE_COUNT == m_progressStoryEpisode)
        {
            m_progressStoryChapter++;
            m_progressStoryEpisode = 1;
        }
        else
            m_progressStoryEpisode++;

    }

    public bool IsCleared(int idx)
    {
        // Checks any non-daily stage id exactly, difficulty included; daily clears are kept in the
        // separate array.
        bool rv = m_clearedStory.Contains(idx);
        return rv;
    }

    public DIFFICULT GetCurTACDiff() 
    {
        DIFFICULT result = DIFFICULT.EASY;
        // Looks for the highest cleared time-attack stage id. If none matched, max keeps
        // int.MinValue, which the same type check below is then given.
        int max = int.MinValue;
        foreach(int elem in m_clearedStory)
        {
            if (UIUtil.GetStageType(elem) != BATTLE_TYPE.TIMEATTACK)
                continue;

            if (max < elem)
                max = elem;
        }

        if (UIUtil.GetStageType(max) != BATTLE_TYPE.TIMEATTACK)
            return DIFFICULT.EASY;

        // The difficulty one step above the hardest cleared time-attack stage, so clearing EASY
        // makes the next difficulty current.
        result = UIUtil.GetStaDiff(max) + 1;
        return result; 
    }

    public void ClearDungeon(int idx)
    {
        // 일일 던전
        if (idx / 1000000 == (int)BATTLE_TYPE.DAILY)
        {
            // Daily stages hold their difficulty in the thousands digit: a stage with 2 there sets
            // slot 2. Daily clears never enter the cleared-stage set or touch story progress.
            int diff = (idx / 1000) % 10;
            m_dailyCleared[diff] = true;
            MissionManager.UpdateMission(MISSION_TYPE.CLEAR_DAILY_DUNGEON , 0, 1);
            return;
        }

        // A stage already in the set returns here, so repeat clears give no rewards or mission
        // updates.
        if (!m_clearedStory.Add(idx))
            return;

        // 스토리 진척
        if (idx / 1000000 == (int)BATTLE_TYPE.STORY)
        {
            int chapter = 0;
            int episode = 0;
            // The chapter before this clear, used to detect moving to a new chapter.
            int old = m_progressStoryChapter;
            UIUtil.GetChapterNEpIdx(idx, out chapter, out episode);
            // Clears in chapters behind the progress point change nothing. Clearing the current
            // episode on any difficulty moves progress one episode forward, for example 1-3 to
            // 1-4, and the last episode moves to the next chapter.
            if (m_progressStoryChapter <= chapter)
            {
                if (m_progressStoryChapter < chapter)
                    m_progressStoryChapter = chapter;

                if ((int)DEFINE.EPISODE_COUNT == episode)
                {
                    m_progressStoryChapter++;
                    m_progressStoryEpisode = 1;
                }
                else
                {
                    if (m_progressStoryEpisode == episode)
                        m_progressStoryEpisode++;
                }
            }

            // Passing a chapter queues reward 1000 plus the old chapter, for example 1001 when
            // leaving chapter 1.
            if (m_progressStoryChapter > old)
            {
                ClrearReward.Add(1000 + old);
            }

            if (IsAllDiffClearEpisode(chapter, episode))
            {
                // Episode 3 of chapter 2 cleared on every difficulty queues 3023.
                ClrearReward.Add(3000 + chapter * 10 + episode);

                // Reward id 2000 plus the chapter of the stage just cleared, e.g. 2003.
                // It is only checked after the episode check passes, so a chapter counts as fully
                // cleared only when the episode just finished was its last missing one.
                if (IsAllDiffClearChapter(chapter))
                    ClrearReward.Add(2000 + chapter);
            }

            // Missions get the stage id just cleared, and then the id of the new progress stage at
            // difficulty 0.
            int wCurStageIDX = UIUtil.GenerateStageIDFromStory(m_progressStoryChapter, m_progressStoryEpisode, 0);
            MissionManager.UpdateMission(MISSION_TYPE.CLEAR_STORY, idx, 1);
            MissionManager.UpdateMission(MISSION_TYPE.CLEAR_STORY_CLEARED, 0, wCurStageIDX);
        }
    }

    public bool IsAllDiffClearEpisode(int chapter, int episode)
    {
        // Every difficulty from 0 up to DIFFICULT.MAX minus 1 must have its stage id in the
        // cleared set.
        for(int i = 0; i < (int)DIFFICULT.MAX; ++i)
        {
            int key = UIUtil.GenerateStageIDFromStory(chapter, episode, i);
            if (!m_clearedStory.Contains(key))
                return false;
        }

        return true;
    }

    public bool IsAllDiffClearChapter(int chapter)
    {
        // Episodes are numbered from 1, so i+1 covers episodes 1 to EPISODE_COUNT, each on every
        // difficulty.
        for (int i = 0; i < (int)DEFINE.EPISODE_COUNT; ++i)
        {
            for (int j = 0; j < (int)DIFFICULT.MAX; ++j)
            {
                int key = UIUtil.GenerateStageIDFromStory(chapter, i+1, j);
                if (!m_clearedStory.Contains(key))
                    return false;
            }
        }

        return true;
    }

    public bool IsCleared(DIFFICULT diff)
    {
        // diff has to be 0 to 2, since the daily array holds only three slots.
        return m_dailyCleared[(int)diff];
    }

    public int DayOfWeek
    {
        get { return (int)ServerTime.DayOfWeek; }
    }

    public BATTLE_TYPE NowBattle
    {
        get { return m_currentBattle; }
    }

    public bool IsFinalBattleEntered
    {
        get { return m_isFinalBattleEntered; }
        set { m_isFinalBattleEntered = value; }
    }

    public float BattleRemainTime
    {
        // Seconds until the battle ends in server time; negative after it has ended.
        get { return (float)(m_battleEnd - ServerTime).TotalSeconds; }
    }

    public void SetCurrentBattle(int kind, DateTime endTime)
    {
        // Kinds 0 to 3 map to the battle types. Any other kind keeps the previous type, though the
        // end time below is still replaced.
        switch (kind)
        {
            case 0:
                m_currentBattle = BATTLE_TYPE.PRELIMINARY;
                break;
            case 1:
                m_currentBattle = BATTLE_TYPE.FINAL;
                break;
            case 2:
                m_currentBattle = BATTLE_TYPE.TIMEATTACK;
                break;
            case 3:
                m_currentBattle = BATTLE_TYPE.UNKNOWN;
                break;
        }

        m_battleEnd = endTime;
    }

    //--------------------------------------------------------------------------
    #region 우편함
    public void SetMessageList(MessageBox_SC.Message_listData[] messagelist)
    {
        // Replaces the whole mailbox with the server's array.
        m_messageList.Clear();
        m_messageList.AddRange(messagelist);
    }

    public List<MessageBox_SC.Message_listData> GetMessageList()
    {
        return m_messageList;
    }

    public MessageBox_SC.Message_listData GetMessage(long dbIdx)
    {
        // Returns null when no message has this id.
        return m_messageList.Find(delegate(MessageBox_SC.Message_listData rhs)
        {
            return rhs.idx == dbIdx;
        });
    }

    public int MailCount
    {
        get { return m_messageList.Count; }
    }

    public bool IsTakeEnable(long dbIdx, bool showPopup = false)
    {
        MessageBox_SC.Message_listData mailInfo = m_messageList.Find(delegate(MessageBox_SC.Message_listData rhs)
        {
            return rhs.idx == dbIdx;
        });
        if (null == mailInfo)
            return false;

        UIUtil.CATEGORY _category = UIUtil.GetCategory(mailInfo.kind);

        bool result = false;
        string strMsg = string.Empty;
        switch(_category)
        {
            case UIUtil.CATEGORY.LRIG:
            case UIUtil.CATEGORY.SIGN:
            case UIUtil.CATEGORY.ARTS:
            case UIUtil.CATEGORY.SPELL:
                // Card mail needs one free slot. 80 slots holding 80 cards fails and 79 cards
                // passes, and mail in any other category is always takeable.
                result = m_cardSlot >= CardCount + 1;
                strMsg = UIUtil.GetText(SYSTEM_STRING.NOT_ENOUGH_CARD_SLOT);
                break;
            case UIUtil.CATEGORY.ITEM:
                result = true;
                break;
            default:
                result = true;
                break;
        }

        if(!result && showPopup)
        {
            UIManager.Instance.Message(UIUtil.GetText(SYSTEM_STRING.ERROR), strMsg, MSG_BOX_TYPE.OK);
        }
        return result;
    }

    public void TakeMessage(long idx)
    {
        MessageBox_SC.Message_listData mailInfo = m_messageList.Find(delegate(MessageBox_SC.Message_listData rhs)
        {
            return rhs.idx == idx;
        });

        if (null == mailInfo)
        {
            Debug.LogError(string.Format("Can't Found Message({0})", idx));
            return;
        }

        UIUtil.CATEGORY _category = UIUtil.GetCategory(mailInfo.kind);
        switch(_category)
        {
            case UIUtil.CATEGORY.ITEM:
                _TakeMailItem(mailInfo);
                break;

            case UIUtil.CATEGORY.LRIG:
            case UIUtil.CATEGORY.SIGN:
            case UIUtil.CATEGORY.ARTS:
            case UIUtil.CATEGORY.SPELL:
                _TakeMailCards(mailInfo);
                break;
        }


        // The message is removed once its handler runs; an unlisted category is removed with
        // nothing granted.
        m_messageList.Remove(mailInfo);
    }

    void _TakeMailItem(MessageBox_SC.Message_listData msgData)
    {
        string msg = string.Empty;
        // Looked up by the mail's kind and then switched on the table ID, so each case runs when
        // both refer to the same item.
        Item_Data_Param paramData = SelectorDB.Instance.GetParam<Item_Data_Param>(msgData.kind);

        switch (paramData.ID)
        {
            // Tickets go through IncreaseCurrency, which also syncs the mirrored ticket item.
            case 1500019:
                IncreaseCurrency(CURRENCY.TICKET, msgData.point);
                Item_Data_Param itemParam = SelectorDB.Instance.GetParam<Item_Data_Param>(msgData.kind);
                msg = UIUtil.GetText(SYSTEM_STRING.MESSAGE_TAKE, new object[2] { itemParam.name, msgData.point });
                break;
            case 1500021:    // 카드 슬롯 확장
            case 1500022:    // 카드 슬롯 확장
                // The message shows the new count and the increase.
                CardSlotCount += paramData.amount;
                msg = string.Format(UIUtil.GetText(SYSTEM_STRING.EXTENDED_CARD_SLOT), CardSlotCount, paramData.amount);
                break;
            // Adds an unsaved placeholder deck, the same kind SetDeckInfo pads with.
            case 1500023:        // 덱 확장
                msg = UIUtil.GetText(SYSTEM_STRING.ADDED_NEW_DECK);
                AddNewDeck(-1);
                break;
            case 1500029:
                IncreaseCurrency(CURRENCY.SP, msgData.point);
                msg = UIUtil.GetText(SYSTEM_STRING.MESSAGE_TAKE, new object[2] { paramData.name, msgData.point});
                break;
            case 1500031:
                IncreaseCurrency(CURRENCY.ENA, msgData.point);
                msg = UIUtil.GetText(SYSTEM_STRING.MESSAGE_TAKE, new object[2] { paramData.name, msgData.point});
                break;
            case 1500032:
                // Experience is added directly; AccountLevel and LevelUp are not called here.
                AccountExpCur += msgData.point;
                msg = UIUtil.GetText(SYSTEM_STRING.MESSAGE_TAKE, new object[2] { paramData.name, msgData.point});
                break;

            case 1500033:
                IncreaseCurrency(CURRENCY.WM, msgData.point);
                msg = UIUtil.GetText(SYSTEM_STRING.MESSAGE_TAKE, new object[2] { paramData.name, msgData.point });
                break;

            default:
                // Other kinds go through AddItem. Ids that AddItem drops, such as 1500030, change
                // nothing but still show the notice.
                AddItem(msgData.kind, msgData.point);

                Item_Data_Param itemParam2 = SelectorDB.Instance.GetParam<Item_Data_Param>(msgData.kind);
                msg = UIUtil.GetText(SYSTEM_STRING.MESSAGE_TAKE, new object[2] { itemParam2.name, msgData.point });
                break;
        }

        // Every item case ends with one notice built from the message chosen above.
        UIManager.Instance.Message(UIUtil.GetText(SYSTEM_STRING.NOTICE), msg, MSG_BOX_TYPE.OK);
    }

    void _TakeMailCards(MessageBox_SC.Message_listData msgData)
    {
        // 멀티이면... 리스트로 보여줌.
        if (1 < SelectorData.MyData.gatChaCards.Count)
        {
            // More than one card shows the result list with an empty title. A single card shows
            // the mail popup with the sender's nickname.
            UIPopupBuyCardResult popup = UIManager.Instance.GetPopupUI<UIPopupBuyCardResult>();
            popup.SetCardList(string.Empty, SelectorData.MyData.gatChaCards.ToArray());
            popup.OpenUI();
        }
        // 단일이면 카드만
        else
        {
            UIPopupGetMailCard popup = UIManager.Instance.GetPopupUI<UIPopupGetMailCard>();
            popup.SetCardList(msgData.y_nick, SelectorData.MyData.gatChaCards.ToArray());
            popup.OpenUI();
        }
    }
    #endregion


    /*
        게임종료후 돌아올 화면
    */
    public SCENE_TYPE ComeBackScene
    {
        get { return m_comeBackScene; }
        set { m_comeBackScene = value; }
    }

    #region InfiniteBattleData
    int m_infiniteBattleRank;
    int m_infiniteBattlePoint;
    int m_infiniteBattleWinningStreak;
    int m_infiniteBattleNowWinningStreak;

    List<Ranking_SC.Rank_listData> m_rankDatas = new List<Ranking_SC.Rank_listData>();

    bool m_isLastPage;
    int m_curRankPage;


    public bool IsInRank(int pre, int next)
    {
        // Half-open range: pre 10 and next 50 matches ranks 11 to 50.
        return m_infiniteBattleRank > pre && m_infiniteBattleRank <= next;
    }

    public int InfiniteBattleRank
    {
        get { return m_infiniteBattleRank; }
        set { m_infiniteBattleRank = value; }
    }

    public int InfiniteBattlPoint
    {
        get { return m_infiniteBattlePoint; }
        set { m_infiniteBattlePoint = value; }
    }

    public int InfiniteBattleWinningStreak
    {
        get { return m_infiniteBattleWinningStreak; }
        set
        {
            m_infiniteBattleWinningStreak = value;
        }
    }

    public int InfiniteBattleNowWinningStreak
    {
        get { return m_infiniteBattleNowWinningStreak; }
        set 
        {
            // Raising the current streak past the best streak also raises the best.
            if(value > m_infiniteBattleWinningStreak)
                m_infiniteBattleWinningStreak = value;
            m_infiniteBattleNowWinningStreak = value; 
        }
    }

    public void SetInfiniteBattleRankData(Ranking_SC data)
    {
        m_infiniteBattleRank = data.my_ranking;
        // Written to the field, so the best streak is not raised here as it is by the property.
        m_infiniteBattleNowWinningStreak = data.my_consecutive;   // 현재연승

        // The server flags the last page with 1; other values mean more pages may exist.
        m_isLastPage = 1 == data.flag_last_page;

        m_rankDatas.Clear();
        if (null != data.rank_list)
        {
            m_rankDatas.AddRange(data.rank_list);
            // Sorted ascending by rank so the list shows top ranks first, whatever order the
            // server sends.
            m_rankDatas.Sort(
                delegate (Ranking_SC.Rank_listData l, Ranking_SC.Rank_listData r)
                {
                    return l.user_ranking.CompareTo(r.user_ranking);
                });
        }
    }

    public bool IsValidRankPage(int curPage)
    {
        // Negative pages are always invalid. Pages past the current one are refused only once the
        // last page is known: with it flagged and current page 3, page 4 is refused and page 2
        // allowed.
        if ((m_isLastPage && curPage > m_curRankPage) || 0 > curPage)
            return false;

        return true;
    }

    public List<Ranking_SC.Rank_listData> MBRankDatas
    {
        get { return m_rankDatas; }
    }

    public int MBCurRankPage
    {
        get { return m_curRankPage; }
        set { m_curRankPage = value; }
    }

    public bool IsLastMBRankPage
    {
        get { return m_isLastPage; }
    }
    #endregion

    #region LimitBuy
    /// Slot, Deck 구매정보
    bool m_recommend;
    public bool IsRecommend
    {
        get { return m_recommend; }
        set { m_recommend = value; }
    }

    int m_slot_buy;
    int m_deck_buy;
    public void SetBuyCount(int slot_buy, int deck_buy)
    {
        m_slot_buy = slot_buy;
        m_deck_buy = deck_buy;
    }

    /// <summary>
    /// Types other than SLOT and DECK read as 0.
    /// </summary>
    public int GetBuyCount(LIMIT_TYPE limitType)
    {
        switch(limitType)
        {
            case LIMIT_TYPE.SLOT:
                return m_slot_buy;
            case LIMIT_TYPE.DECK:
                return m_deck_buy;
            default:
                return 0;
        }
    }

    public void AddBuyCount(LIMIT_TYPE limitType, int added)
    {
        // Types other than SLOT and DECK are ignored.
        switch (limitType)
        {
            case LIMIT_TYPE.SLOT:
                m_slot_buy += added;
                break;
            case LIMIT_TYPE.DECK:
                m_deck_buy += added;
                break;
        }
    }
    #endregion

    /// <summary>
    /// Pairs a reward kind with an amount.
    /// </summary>
    public class RewardData
    {
        public int kind;
        public int amount;

        public RewardData(int _kind, int _amount, bool _isTaked)
        {
            kind = _kind;
            amount = _amount;
        }
    }
}
