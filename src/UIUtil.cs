/*
 * Static helpers for the card UI: decoding card and stage ids, sorting card lists by several keys,
 * reading strings from the string table, stat growth curves, battle music, and adding or removing
 * first-in cards with fixed ids. Card and stage ids keep a category in their high digits, which is
 * recovered by dividing by CATEGORY_MASK. The category picks the table or branch a lookup uses.
 * Sorting uses shared static state: SortCardList sets the direction in sort and fills
 * s_listSortFn, then passes Sort to List.Sort, which tries each comparer in turn. Battle music
 * keeps one loader and one playing AudioObject in static fields, so PlayBattleSound,
 * IsPlayBattleSound and StopBattleSound all act on the same pair.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Text;
using LitJson;
using static Repo.FormDeck_CS;

public static class UIUtil
{
    /// <summary>
    /// Sign multiplier shared by every SortBy comparer: 1 gives ascending order, -1 descending.
    /// SortCardList overwrites it on each call, so a comparer called directly uses whatever
    /// direction the last sort left behind.
    /// </summary>
    public static int sort = 1;
    /// <summary>
    /// One link of the sort chain: a comparer plus the element or card type value it favours.
    /// Comparers that compare plain values receive -1 and ignore it.
    /// </summary>
    public class SortInfo
    {
        public SortBase fnSort;
        public int target = -1;
        public SortInfo(SortBase _fnSort,int _target)
        {
            fnSort = _fnSort;
            target = _target;
        }
    }
    public enum BGM_TYPE
    {
        TITLE,
        LOBBY,
        STORY,
        FINAL_BATTLE,
        PRE_BATTLE,
        DAILY_DUNGEON,
        TAC_BATTLE,
    }
    /// <summary>
    /// Values match idx / CATEGORY_MASK for card and item ids, so GetCategory can cast the quotient
    /// straight to this enum; 9999 is handled apart from that division.
    /// </summary>
    public enum CATEGORY
    {
        LRIG=11,
        SIGN=12,
        ARTS=13,
        SPELL=14,
        ITEM=15,
        NOTIFICANTION=9999,
    }
    /// <summary>
    /// Divisor that strips the low five digits of an id and leaves its category, e.g. 1120001 /
    /// 100000 = 11.
    /// </summary>
    public const int CATEGORY_MASK = 100000;
    public static CARD_TYPE cardType = CARD_TYPE.RULIGU;

    public static ELEMENTAL s_selectedElemental = ELEMENTAL.RED;
    /// <summary>
    /// Comparer chain built by SortCardList and walked by Sort; it is cleared and rebuilt on every
    /// SortCardList call.
    /// </summary>
    public static List<SortInfo> s_listSortFn = new List<SortInfo>();
    /// <summary>
    /// Order of this list sets the order in which element keys are added after the first element
    /// key a user chose (see AddSpcLists).
    /// </summary>
    public static List<CARD_SORT> s_sortElements = new List<CARD_SORT>(new []{
                                                                CARD_SORT.ELELMENTAL_WHITE,
                                                                CARD_SORT.ELELMENTAL_RED, 
                                                                CARD_SORT.ELELMENTAL_BLUE,
                                                                CARD_SORT.ELELMENTAL_GREEN,
                                                                CARD_SORT.ELELMENTAL_BLACK
                                                                                                                                });

    /// <summary>
    /// Same role as s_sortElements, for card type keys.
    /// </summary>
    public static List<CARD_SORT> s_sortCardTypes = new List<CARD_SORT>(new [] { 
                                                                CARD_SORT.RULIGU, 
                                                                CARD_SORT.SHIGUNI,
                                                                CARD_SORT.ARTS,
                                                                CARD_SORT.SPELL
                                                                                                                                });
    /// <summary>
    /// Base id in the string table; story chapter and episode titles are stored at offsets from it.
    /// </summary>
    static readonly int STORY_TITLE_STR_ID = 5000000;

    /// <summary>
    /// Used for banned-word matching, so case, hiragana/katakana and full/half width differences do
    /// not avoid a match.
    /// </summary>
    static readonly System.Globalization.CompareOptions compairOption
        = System.Globalization.CompareOptions.None | System.Globalization.CompareOptions.IgnoreCase | 
        System.Globalization.CompareOptions.IgnoreKanaType | System.Globalization.CompareOptions.IgnoreWidth;
    /// <summary>
    /// Fixed ja-JP culture for the partial banned-word search, so the match does not depend on the
    /// device language.
    /// </summary>
    static System.Globalization.CultureInfo s_culture
         = new System.Globalization.CultureInfo("ja-JP");

    /// <summary>
    /// Table indices of the first-in cards; their category digits (11, 13, 12, 14) match CATEGORY.
    /// </summary>
    public const int FIRSTIN_LRIG_IDX = 1120001;
    public const int FIRSTIN_ARTS_IDX = 1300001;
    public const int FIRSTIN_SIGN_IDX = 1200002;
    public const int FIRSTIN_SPELL_IDX = 1400001;
    /// <summary>
    /// The smallest long value; first-in cards get database ids counting up from it, and the Remove
    /// methods delete them by the same offsets.
    /// </summary>
    public const long FIRSTIN_CARD_DBIDX = -9223372036854775808;

    /// <summary>
    /// The special value 9999 is checked first; any other id is divided by CATEGORY_MASK and the
    /// quotient is cast, so ids outside the listed ranges give undefined CATEGORY values.
    /// </summary>
    public static CATEGORY GetCategory( int idx )
    {
        if(idx == 9999)
        {
            return CATEGORY.NOTIFICANTION;
        }
        return ( CATEGORY )( idx / CATEGORY_MASK );
    }

    /// <summary>
    /// Keeps the category digits and the last two digits and zeroes the middle, e.g. 1123401 -&gt;
    /// 1100000 + 1 = 1100001.
    /// </summary>
    public static int GetBaseLrigIdx(int idx)
    {
        return (idx / CATEGORY_MASK) * CATEGORY_MASK + idx % 100;
    }

    /// <summary>
    /// Categories other than the four card categories, including ITEM and notifications, give
    /// UNKNOWN.
    /// </summary>
    public static CARD_TYPE GetCardType( int idx )
    {
        switch( GetCategory( idx ) )
        {
            case CATEGORY.LRIG: return CARD_TYPE.RULIGU;
            case CATEGORY.SIGN: return CARD_TYPE.SHIGUNI;
            case CATEGORY.ARTS: return CARD_TYPE.ARTS;
            case CATEGORY.SPELL: return CARD_TYPE.SPELL;
        }

        return CARD_TYPE.UNKNOWN;
    }

    /// <summary>
    /// Text comes from the string table through GetText; UNKNOWN and other types give an empty
    /// string.
    /// </summary>
    public static string CardTypeToString( CARD_TYPE cardType )
    {
        switch( cardType )
        {
            case CARD_TYPE.RULIGU: return GetText( SYSTEM_STRING.LRIG );
            case CARD_TYPE.SHIGUNI: return GetText( SYSTEM_STRING.SIGN );
            case CARD_TYPE.ARTS: return GetText( SYSTEM_STRING.ARTS );
            case CARD_TYPE.SPELL: return GetText( SYSTEM_STRING.SPELL );
        }

        return string.Empty;
    }

    /// <summary>
    /// Each category reads a different table and field: unit cards use name, arts and spells use
    /// name_jp, items use name. Other categories give an empty string.
    /// </summary>
    public static string GetItemName( int idx )
    {
        switch(GetCategory(idx))
        {
            case CATEGORY.LRIG:
            case CATEGORY.SIGN:
                CardUnit_Data_Param card_unit_data = SelectorDB.Instance.GetParam<CardUnit_Data_Param>(idx);
                return card_unit_data.name;
            case CATEGORY.ARTS:
            case CATEGORY.SPELL:
                CardSpell_Data_Param card_spell_data = SelectorDB.Instance.GetParam<CardSpell_Data_Param>(idx);
                return card_spell_data.name_jp;
            case CATEGORY.ITEM:
                Item_Data_Param item_data = SelectorDB.Instance.GetParam<Item_Data_Param>(idx);
                return item_data.name;
        }

        return string.Empty;
    }

    /// <summary>
    /// All SortBy comparers share the SortBase signature so GetSortFnFromSortType can store them in
    /// SortInfo; each multiplies its raw comparison by sort.
    /// </summary>
    public static int SortByLevel(CardBase a,CardBase b,int target)
    {
        return a._level.CompareTo(b._level)*sort;
    }
    
    public static int SortByRarity(CardBase a,CardBase b,int target)
    {
        return a.Rarity.CompareTo(b.Rarity)*sort;
    }
    
    /// <summary>
    /// Puts cards of the target element on one side of every other card. With sort = -1
    /// (descending), a card whose element is the target returns -1 and comes first; two cards that
    /// both differ from the target tie, leaving later keys to decide.
    /// </summary>
    public static int SortByAttribute(CardBase a,CardBase b,int target)
    {
        if(a._elemental == b._elemental)
        {
            return 0;
        }
        else if( target == (int)a._elemental )
        {
            return sort;
        }
        else if( target == (int)b._elemental )
        {
            return -sort;
        }
        return 0;
    }
    
    public static int SortByArtsCost(CardBase a,CardBase b,int target)
    {
        return a.Cost.CompareTo(b.Cost)*sort;
    }

    public static int SortByHP(CardBase a,CardBase b,int target)
    {
        // Hp, Atk and Def are cast to int before comparing, so values that differ only in the
        // fraction tie and fall through to the next key.
        return ((int)a.Hp).CompareTo((int)b.Hp) * sort;
    }

    public static int SortByAttack(CardBase a,CardBase b,int target)
    {
        return ((int)a.Atk).CompareTo((int)b.Atk) * sort;
    }

    public static int SortByDefence(CardBase a,CardBase b,int target)
    {
        return ((int)a.Def).CompareTo((int)b.Def) * sort;
    }

    public static int SortByCost(CardBase a,CardBase b,int target)
    {
        return a.Cost.CompareTo(b.Cost) * sort;
    }

    public static int SortByGetOrder(CardBase a, CardBase b, int target)
    {
        return a._GetTime.CompareTo(b._GetTime) * sort;
    }

    /// <summary>
    /// Works like SortByAttribute, but on the card type: cards of the target type are grouped ahead
    /// of, or behind, all other types depending on sort.
    /// </summary>
    public static int SortByCardType(CardBase a,CardBase b,int target)
    {
        if(a._cardType == b._cardType)
        {
            return 0;
        }
        else if( target == (int)a._cardType )
        {
            return sort;
        }
        else if( target == (int)b._cardType )
        {
            return -sort;
        }
        return 0;
    }

    public static int SortBySkillLevel(CardBase a,CardBase b,int target)
    {
        return a.SkillLevel.CompareTo(b.SkillLevel) * sort;
    }

    public static int SortByAtkType(CardBase a,CardBase b,int target)
    {
        return a.AtkType.CompareTo(b.AtkType) * sort;
    }

    /// <summary>
    /// order false (the default) sets sort to -1, so every key sorts descending. Element and card
    /// type keys are grouped by AddSpcLists before the comparers are built, and then Sort tries the
    /// keys in that order.
    /// </summary>
    public static void SortCardList(CARD_SORT[] sortTypes,ref List<CardBase> lists,bool order = false)
    {
        sort = (order) ? 1 : -1;
        // A copy is made so that AddSpcLists does not reorder the caller's array.
        List<CARD_SORT> sortTypeList = new List<CARD_SORT>(sortTypes);
        s_listSortFn.Clear();
        
        // After these two calls, choosing one element key makes all five element keys apply, as a
        // block, at the position of the first one chosen.
        AddSpcLists(ref sortTypeList,s_sortElements);
        AddSpcLists(ref sortTypeList,s_sortCardTypes);
        
        foreach(CARD_SORT sortType in sortTypeList)
        {
            s_listSortFn.Add(GetSortFnFromSortType(sortType));
        }
        lists.Sort(Sort);
    }

    /// <summary>
    /// Example: list [LEVEL, ELEMENTAL_RED] gives index 1, tmpList [RED], list [LEVEL]; tmpList
    /// grows to [RED, WHITE, BLUE, GREEN, BLACK] and is inserted at 1. If no key from spcList is
    /// present, the list is left unchanged.
    /// </summary>
    public static void AddSpcLists(ref List<CARD_SORT> list, List<CARD_SORT> spcList)
    {
        int index = list.FindIndex( rhs => spcList.Contains(rhs) );
        if(index == -1)
        {
            return;
        }

        List<CARD_SORT> tmpList = list.FindAll( rhs => spcList.Contains(rhs) );
        // Removing before inserting keeps index valid: it is the first match, so nothing in front
        // of it is removed.
        list.RemoveAll( rhs => spcList.Contains(rhs) );

        // Keys the caller chose keep their order and priority; the keys not chosen are added after
        // them in spcList order.
        foreach(CARD_SORT cs in spcList)
        {
            if( tmpList.Contains(cs) == true ) continue;
            tmpList.Add(cs);
        }

        list.InsertRange(index, tmpList.ToArray());
    }

    /// <summary>
    /// Returns the result of the first comparer in s_listSortFn that is not zero; if every comparer
    /// ties, or the chain is empty, the two cards compare equal.
    /// </summary>
    public static int Sort(CardBase a,CardBase b)
    {
        int value = 0;
        foreach(SortInfo info in s_listSortFn)
        {
            value = info.fnSort(a,b,info.target);
            if(value != 0)
            {
                break;
            }
        }
        return value;
    }

    public delegate int SortBase(CardBase a,CardBase b,int target);

    /// <summary>
    /// Element and card type keys bind their target value here, so one comparer serves all five
    /// elements or all four types. A CARD_SORT missing from this switch gives null.
    /// </summary>
    public static SortInfo GetSortFnFromSortType(CARD_SORT sortType)
    {
        switch(sortType)
        {
            case CARD_SORT.ELELMENTAL_BLUE:
                return new SortInfo(SortByAttribute,(int)ELEMENTAL.BLUE);

            case CARD_SORT.ELELMENTAL_RED:
                return new SortInfo(SortByAttribute,(int)ELEMENTAL.RED);

            case CARD_SORT.ELELMENTAL_WHITE:
                return new SortInfo(SortByAttribute,(int)ELEMENTAL.WHITE);

            case CARD_SORT.ELELMENTAL_GREEN:
                return new SortInfo(SortByAttribute,(int)ELEMENTAL.GREEN);

            case CARD_SORT.ELELMENTAL_BLACK:
                return new SortInfo(SortByAttribute,(int)ELEMENTAL.BLACK);

            case CARD_SORT.LEVEL:
                return new SortInfo(SortByLevel,-1);

            case CARD_SORT.RARITY:
                return new SortInfo(SortByRarity,-1);

            case CARD_SORT.COST:
                return new SortInfo(SortByCost,-1);

            case CARD_SORT.ARTS_COST:
                return new SortInfo(SortByArtsCost,-1);

            case CARD_SORT.HP:
                return new SortInfo(SortByHP,-1);

            case CARD_SORT.ATK:
                return new SortInfo(SortByAttack,-1);

            case CARD_SORT.DEF:
                return new SortInfo(SortByDefence,-1);

            case CARD_SORT.RULIGU:
                return new SortInfo(SortByCardType,(int)CARD_TYPE.RULIGU);

            case CARD_SORT.SHIGUNI:
                return new SortInfo(SortByCardType,(int)CARD_TYPE.SHIGUNI);

            case CARD_SORT.ARTS:
                return new SortInfo(SortByCardType,(int)CARD_TYPE.ARTS);

            case CARD_SORT.SPELL:
                return new SortInfo(SortByCardType,(int)CARD_TYPE.SPELL);

            case CARD_SORT.SKILL_LEVEL:
                return new SortInfo(SortBySkillLevel,-1);

            case CARD_SORT.ATK_TYPE:
                return new SortInfo(SortByAtkType,-1);

            case CARD_SORT.GET_ORDER:
                return new SortInfo(SortByGetOrder,-1);

            default:
                return null;
        }
    }

    /// <summary>
    /// Reads the saved key order from PlayerPrefs as a JSON array under "Selector_" plus the mode
    /// name; with nothing saved, the default "[]" gives an empty array.
    /// </summary>
    public static CARD_SORT[] GetSortTypes( SORT_MODE sortMode )
    {
        return JsonMapper.ToObject<CARD_SORT[]>(PlayerPrefs.GetString("Selector_" + sortMode.ToString(), "[]"));
    }

    /// <summary>
    /// Writes the JSON array under the same key that GetSortTypes reads.
    /// </summary>
    public static void SetSortTypes( SORT_MODE sortMode, CARD_SORT[] sortTypes )
    {
        PlayerPrefs.SetString("Selector_" + sortMode.ToString(), JsonMapper.ToJson(sortTypes));
    }
    
    /// <summary>
    /// Lrig and arts share one thumbnail background, and sign and spell share the other; any other
    /// type gives null. The texture is loaded from Resources on every call.
    /// </summary>
    public static Texture2D GetBGTexture( CARD_TYPE cardType )
    {
        switch( cardType )
        {
            case CARD_TYPE.RULIGU:
            case CARD_TYPE.ARTS:    return Resources.Load( "Textures/thum_001" ) as Texture2D;
            
            case CARD_TYPE.SHIGUNI:
            case CARD_TYPE.SPELL:   return Resources.Load( "Textures/thum_002" ) as Texture2D;
        }
        
        return null;
    }
    /// <summary>
    /// The kind codes are the same as the CATEGORY values, so this agrees with GetCardType for kind
    /// = idx / CATEGORY_MASK.
    /// </summary>
    public static CARD_TYPE CardTypeFromKind( int kind )
    {
        switch( kind )
        {
            case 11 : return CARD_TYPE.RULIGU;
            case 12 : return CARD_TYPE.SHIGUNI;
            case 13 : return CARD_TYPE.ARTS;
            case 14 : return CARD_TYPE.SPELL;
        }
        return CARD_TYPE.UNKNOWN;
    }

    /// <summary>
    /// Packs rarity into the hundreds and level into the low digits, e.g. rarity 3, level 15 -&gt;
    /// 315; a level of 100 or more would carry into the rarity digits.
    /// </summary>
    public static int GenStrengthenIdx(int level,RARITY rarity)
    {
        return (int)rarity*100 + level;
    }

    /// <summary>
    /// Asks the notification center to load the title scene, then clears the scene to come back to.
    /// </summary>
    public static void ReLogin()
    {
        UINotificationCenter.Instance.PostNotification
            (NOTIFICATION.LOAD_UNITY_SCENE,UNITY_SCENE.Title);
        SelectorData.MyData.ComeBackScene = SCENE_TYPE.UNKNOWN;
    }
    /// <summary>
    /// The array holds deck.CardCount entries: the deck's lrig first if the player owns it, then
    /// the cards of each list in _cardList. If the lrig is not found, the other cards start at slot
    /// 0.
    /// </summary>
    public static Card_listData[] GenerateDeckDatas(ref DeckInfo deck)
    {
        Card_listData[] deckData = new Card_listData[deck.CardCount];
        CardBase card;
        int index = 0;
        card = SelectorData.MyData.GetCard(deck._ruliguIdx);
        if(card != null)
        {
            deckData[index] = new Card_listData();
            deckData[index].card_uidx = card._dbIdx;
            deckData[index].card_idx = card._idx;
            index += 1;
        }

        foreach(var cardTypeList in deck._cardList)
        {
            foreach(var deckCard in cardTypeList.Value)
            {
                deckData[index] = new Card_listData();
                deckData[index].card_uidx = deckCard._dbIdx;
                deckData[index].card_idx = deckCard._idx;
                index += 1;
            }
        }

        return deckData;
    }

    #region String Function
    /// <summary>
    /// Shared buffer that GetNextSkills returns; each call clears it, so callers must copy the
    /// result before the next call.
    /// </summary>
    static List<int> m_skillIndices= new List<int>();
    /// <summary>
    /// Indexed by the DIFFICULT value in GetDiffString; values above 2 are out of range and throw.
    /// </summary>
    static string[] m_title = new string[] {"[00DEFF]E[-]asy", "[FFB200]N[-]ormal", "[FF2525]H[-]ard"};

    /// <summary>
    /// Looks up a raw string table id in sheet 0 and returns its Japanese text, or an empty string
    /// when no row exists.
    /// </summary>
    public static string GetTextFromIdx(int idx)
    {
        var param = SelectorDB.Instance.GetParam<String_Data_Param>(idx,0);
        if(param != null)
        {
            return param.text_jp;
        }
        return string.Empty;
    }

    /// <summary>
    /// UNKNOWN returns empty without reaching the table; other values are cast to int and used as
    /// the string table id.
    /// </summary>
    public static string GetText(SYSTEM_STRING strType)
    {
        if(strType == SYSTEM_STRING.UNKNOWN) return string.Empty;
        var param = SelectorDB.Instance.GetParam<String_Data_Param>((int)strType,0);
        if(param != null)
        {
            return param.text_jp;
        }
        return string.Empty;
    }

    /// <summary>
    /// The stored text is a string.Format template; a template that uses more placeholders than the
    /// arguments given throws FormatException.
    /// </summary>
    public static string GetText(SYSTEM_STRING strType,params object[] param)
    {
        if(strType == SYSTEM_STRING.UNKNOWN) return string.Empty;
        var strParam = SelectorDB.Instance.GetParam<String_Data_Param>((int)strType,0);
        if(strParam!= null)
        {

            return string.Format(strParam.text_jp,param);
        }
        return string.Empty;
    }

    /// <summary>
    /// Fills placeholder {0} of the first string with the text of the second, e.g. a format string
    /// wrapping a card type name.
    /// </summary>
    public static string GetText2(SYSTEM_STRING strTypeFormat,SYSTEM_STRING strType)
    {
        var format = SelectorDB.Instance.GetParam<String_Data_Param>((int)strTypeFormat,0);
        if(format != null)
        {
            return string.Format(format.text_jp,GetText(strType));
        }
        return string.Empty;
    }

    /// <summary>
    /// Chapter titles are stored at STORY_TITLE_STR_ID + chapter, e.g. chapter 3 -&gt; 5000003.
    /// </summary>
    public static string GetStoryTitleStr(int chapter)
    {
        int idx = STORY_TITLE_STR_ID + chapter;
        var param = SelectorDB.Instance.GetParam<String_Data_Param>(idx,0);
        if(param != null)
        {
            return param.text_jp;
        }
        return string.Empty;
    }

    /// <summary>
    /// Episode titles are stored at STORY_TITLE_STR_ID + chapter * 1000 + episode, e.g. chapter 2,
    /// episode 3 -&gt; 5002003; episodes must stay under 1000 so they don't overlap the next
    /// chapter.
    /// </summary>
    public static string GetStoryEpisodeStr(int chapter,int episode)
    {
        int idx = STORY_TITLE_STR_ID + chapter * 1000 + episode;
        var param = SelectorDB.Instance.GetParam<String_Data_Param>(idx,0);
        if(param != null)
        {
            return param.text_jp;
        }
        return string.Empty;
    }

    /// <summary>
    /// Returns 0 when the name is accepted, -3 when it equals the current name, -2 when its length
    /// is outside the configured range, and -1 when it hits a banned word. The checks run in that
    /// order, so only the first failure is reported.
    /// </summary>
    public static int CheckNickName(string nickName)
    {
        if(nickName == SelectorData.MyData.NickName)
        {
            return -3;
        }

        if(nickName.Length < SelectorData.GC.NICKNAME_MIN_LENGTH ||
            nickName.Length > SelectorData.GC.NICKNAME_MAX_LENGTH)
        {
            return -2;
        }

        var sheets = SelectorDB.Instance.GetSheet<Bannedword_Data_Sheet>("Partial");

        foreach(var param in sheets.list)
        {
            // Partial words are rejected when they appear anywhere in the name, compared with the
            // ja-JP culture and the relaxed options.
            if(s_culture.CompareInfo.IndexOf(nickName,param.word,compairOption) >= 0)
            {
                return -1;
            }
        }

        sheets = SelectorDB.Instance.GetSheet<Bannedword_Data_Sheet>("Exactly");
        foreach(var param in sheets.list)
        {
            // Exact words must match the whole name; this comparison uses the current culture
            // rather than s_culture.
            if(string.Compare(nickName,param.word,
                System.Globalization.CultureInfo.CurrentCulture,compairOption) == 0)
            {
                return -1;
            }
        }
        return 0;
    }

    #endregion
    #region String Function2

    /// <summary>
    /// Character filter for text input: returning '\0' rejects the typed character, while returning
    /// addedChar keeps it. text and charIndex are not read.
    /// </summary>
    public static char ValidateString(string text, int charIndex, char addedChar)
    {
        // A single UTF-16 surrogate half is rejected at once, so characters outside the basic
        // plane are never accepted.
        if (Char.IsSurrogate(addedChar))
            return '\0';

        // The pattern is only run on the one new character; any match rejects it through the check
        // below.
        Regex reg = new Regex("\\uD83D[\\uDE00-\\uDEFF]|[\\u2600-\\u26FF]|\\uFE0F");
        var src = reg.Matches(addedChar.ToString());

        if (addedChar >= 0x0020 && addedChar <= 0x002F) //SPACE!"#$%&'()*+,-./
            return '\0';
        if (addedChar >= 0x003A && addedChar <= 0x0040) //:;<=>?@
            return '\0';
        if (addedChar >= 0x005B && addedChar <= 0x0060) //[¥]^_`
            return '\0';
        if (addedChar >= 0x007B && addedChar <= 0x007E) //{|}~
            return '\0';
        if (src.Count > 0) //いわゆる特殊文字
            return '\0';

        return addedChar;
    }
    #endregion

    /// <summary>
    /// Packs a story stage id: chapter - 1 in the ten-thousands, difficulty in the thousands, and
    /// (chapter - 1) * 4 + episode in the low digits. Example: chapter 2, episode 3, difficulty 1
    /// -&gt; 12000000 + 10000 + 1000 + 4 + 3 = 12011007.
    /// </summary>
    public static int GenerateStageIDFromStory(int chapter ,int episode,int diff)
    {
        return 12000000 + (chapter - 1) * 10000 + diff * 1000
            + (chapter - 1) * 4 + episode;
    }

    /// <summary>
    /// (weekOfDay + 6) % 7 shifts the day by one, so 1 becomes slot 0 and 0 becomes slot 6.
    /// Example: day 1, difficulty 2 -&gt; 11002001. The low digit is always 1.
    /// </summary>
    public static int GenerateDaysDungeonId (int weekOfDay, int diff)
    {
        return 11000000 + ((weekOfDay + 6) % 7) * 10000 + diff * 1000 + 1;
    }

    /// <summary>
    /// Reverses GenerateStageIDFromStory: for 12011007, chapter = 11007 / 10000 + 1 = 2 and episode
    /// = 7 - 4 = 3. Difficulty is left out here; GetStaDiff reads it.
    /// </summary>
    public static void GetChapterNEpIdx(int idx,out int chapter,out int episode)
    {
        chapter = (idx - 12000000) / 10000 + 1;
        episode = idx % 1000 - (chapter - 1) * 4;
    }

    /// <summary>
    /// Scans skill sheet 0 for every skill whose prelearn field equals idx and returns their IDs in
    /// the shared m_skillIndices list; if none match, idx is logged as a warning and an empty list
    /// is returned.
    /// </summary>
    public static List<int> GetNextSkills(int idx)
    {
        m_skillIndices.Clear();
        var sheet = SelectorDB.Instance.GetSheet<Skill_Data_Sheet>(0);
        foreach(var param in sheet.list)
        {
            if(param.prelearn == idx)
            {
                m_skillIndices.Add(param.ID);
            }
        }
        if(m_skillIndices.Count == 0)
        {
            Debug.LogWarning(idx);
        }
        return m_skillIndices;
    }

    /// <summary>
    /// Length-only check against the configured bounds, both ends inclusive; the content is not
    /// checked.
    /// </summary>
    public static bool IsValidID(string id)
    {
        return id.Length >= SelectorData.GC.ACCOUNT_ID_MIN &&
               id.Length <= SelectorData.GC.ACCOUNT_ID_MAX;
    }

    public static bool IsValidPass(string pass)
    {
        return pass.Length >= SelectorData.GC.ACCOUNT_PASS_MIN &&
               pass.Length <= SelectorData.GC.ACCOUNT_PASS_MAX;
    }

    /// <summary>
    /// Length is checked first; the pattern then needs a local part, '@', and either dotted domain
    /// labels or a bracketed numeric address, ending in a 2-4 letter or 1-3 digit part.
    /// </summary>
    public static bool IsValidEmail(string emailAddr)
    {
        if(emailAddr.Length > SelectorData.GC.ACCOUNT_EMAIl_MAX)
        {
            return false;
        }
        return Regex.IsMatch(emailAddr, @"^([\w-\.]+)@((\[[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\.)|(([\w-]+\.)+))([a-zA-Z]{2,4}|[0-9]{1,3})(\]?)$");
    }

    /// <summary>
    /// The row id packs rarity and the next rebirth count, e.g. rarity 2 after 1 rebirth -&gt; 202,
    /// read from the "E_Sign" sheet.
    /// </summary>
    public static Strengthen_Data_Param GetRebirthParam(int rarity, int rebirthCnt)
    {
        int idx = rarity * 100 + rebirthCnt + 1;
        return SelectorDB.Instance.GetParam<Strengthen_Data_Param>
            (idx, "E_Sign");
    }

    /// <summary>
    /// Reads the row for level + 1, so the result is the exp needed to reach the next level. Lrig
    /// uses one sheet and signs use one sheet per rarity name. Other types use an empty sheet name,
    /// and a missing row gives 0.
    /// </summary>
    public static int GetNextLvExp(CARD_TYPE cardType,int level, RARITY rarity)
    {
        string sheetName = string.Empty;
        switch(cardType)
        {
            case CARD_TYPE.RULIGU: sheetName = "LRIG"; break;
            case CARD_TYPE.SHIGUNI: sheetName = "SIGN_" + rarity.ToString(); break;
        }
        var param = SelectorDB.Instance.GetParam<Exp_Data_Param>(level + 1,sheetName);
        return (param == null) ? 0 : param.needexp;
    }

    /// <summary>
    /// Sign caps depend on breakLimit through the sheet name, e.g. "SignMaxLv_2"; arts and spells
    /// share one sheet. When no row is found the error is logged and 1 is returned, so callers
    /// always get a usable level.
    /// </summary>
    public static int GetMaxLevel(
        CARD_TYPE cardType,RARITY rarity,int breakLimit = 0)
    {
        MaxLevel_Data_Param param = null;
        switch(cardType)
        {
            case CARD_TYPE.RULIGU:
                param = SelectorDB.Instance.GetParam<MaxLevel_Data_Param>(
                (int)rarity,"LrigMaxLv");
                break;

            case CARD_TYPE.SHIGUNI:
                param = SelectorDB.Instance.GetParam<MaxLevel_Data_Param>(
                    (int)rarity, string.Format("SignMaxLv_{0}",breakLimit));
                break;

            case CARD_TYPE.ARTS:
            case CARD_TYPE.SPELL:
                param = SelectorDB.Instance.GetParam<MaxLevel_Data_Param>(
                    (int)rarity,"ArtSpellMaxLv");
                break;
        }

        if(param == null)
        {
            Debug.LogError(string.Format("Can't Found MaxLv - Rarity({0}),"+
                " CardKind({1}), Limit({2})",cardType,rarity,breakLimit));
            return 1;
        }

        return param.maxLv;
    }

    /// <summary>
    /// Interpolates the card's exp from exp_min to exp_max by level over the sign cap at break
    /// limit 4. Example: min 100, max 300, cap 50, level 25 -&gt; t = 24/49, exp about 197.96; a
    /// matching element multiplies by 1.2 to 237.55, truncated to 237.
    /// </summary>
    public static int CalcSigniExp(ELEMENTAL elemental,int idx,int level)
    {
        var param = SelectorDB.Instance.GetParam<CardUnit_Data_Param>(idx);
        var maxExpParam = SelectorDB.Instance.GetParam<MaxLevel_Data_Param>
            (param.rarity, "SignMaxLv_4");
        
        float t = (float)(level-1) / (float)(maxExpParam.maxLv -1);
        float exp = Mathf.Lerp(param.exp_min, param.exp_max, t);
        
        // The card table stores the element as text, so it is upper-cased and parsed into
        // ELEMENTAL before the comparison.
        if(elemental == 
            (ELEMENTAL) Enum.Parse(typeof(ELEMENTAL), param.elemetal.ToUpper()))
        {
            exp *= 1.2f;
        }

        return (int) exp;
    }

    /// <summary>
    /// The row is picked by level and the column by rarity; a rarity not listed gives 0.
    /// </summary>
    public static int CalcSigniUpPrice(RARITY rarity,int level)
    {
        var param = SelectorDB.Instance.GetParam<CostSign_Data_Param>(
            level,0);
        switch(rarity)
        {
            case RARITY.NORMAL: return param.cost_N;
            case RARITY.MAGIC: return param.cost_M;
            case RARITY.RARE: return param.cost_R;
            case RARITY.UNIQUE: return param.cost_U;
            case RARITY.LEGEND: return param.cost_L;
        }
        return 0;
    }

    /// <summary>
    /// Finds each shader again by its own name and assigns it, keeping the main texture across the
    /// swap. Because sharedMaterial is changed, every renderer using the same material is affected.
    /// </summary>
    public static void ReloadShader(GameObject go)
    {
        var rendList = go.GetComponentsInChildren<MeshRenderer>(true);
        foreach(var rend in rendList)
        {
            if(rend.sharedMaterial == null) continue;
            var texture = rend.sharedMaterial.GetTexture("_MainTex");
            rend.sharedMaterial.shader = Shader.Find(rend.sharedMaterial.shader.name);
            rend.sharedMaterial.SetTexture("_MainTex",texture);
        }
    }
    #region curation values

    /// <summary>
    /// Maps curLevel in 1..maxLevel to a value from value0 to value1. The log curves use log base
    /// maxLevel of curLevel, which is 0 at level 1 and 1 at maxLevel, raised to a configured
    /// exponent. SLOW and VERRY_SLOW use the mirrored level maxLevel + 1 - curLevel and subtract,
    /// so they still start at value0 and end at value1.
    /// </summary>
    public static float GetCurValue(float value0, float value1, int maxLevel, int curLevel, GROWTH_TYPE type)
    {
        switch (type)
        {
            case GROWTH_TYPE.MASK_DIV_VALUE:
                return value0 + (value1 - value0) * 
                    Mathf.Pow(Mathf.Log(curLevel, maxLevel), SelectorData.GC.GROWTH_COEFFICIENT_VF);
            case GROWTH_TYPE.FAST:
                return value0 + (value1 - value0) * 
                    Mathf.Pow(Mathf.Log(curLevel, maxLevel), SelectorData.GC.GROWTH_COEFFICIENT_F);
            case GROWTH_TYPE.NORMAL:
                // Linear case, e.g. value0 100, value1 200, maxLevel 11, curLevel 6 -> 100 + 100 *
                // 5 / 10 = 150.
                return value0 + (value1 - value0) * (curLevel - 1) / 
                    (maxLevel - 1);
            case GROWTH_TYPE.SLOW:
                return value1 - (value0 + (value1 - value0) * 
                    Mathf.Pow(Mathf.Log(maxLevel + 1 - curLevel, maxLevel), SelectorData.GC.GROWTH_COEFFICIENT_S)) + value0;
            case GROWTH_TYPE.VERRY_SLOW:
                return value1 - (value0 + (value1 - value0) * 
                    Mathf.Pow(Mathf.Log(maxLevel + 1 - curLevel, maxLevel), SelectorData.GC.GROWTH_COEFFICIENT_VS)) + value0;
        }
        // Unknown growth types log a warning and give 0.
        Debug.LogWarning("Invalid Growth Type - " + type);
        return 0.0f;
    }
    /// <summary>
    /// kind packs two growth codes: kind / 10 * 10 is the curve and kind % 10 is the segment rule.
    /// values holds the base value followed by five limit values, and maxLvels holds five level
    /// caps. The segment rule chooses which values are the endpoints and rebases the level to that
    /// segment before calling GetCurValue.
    /// </summary>
    public static float CalUnitStatus(float[] values, int[] maxLvels, int kind, int curLevel)
    {
        GROWTH_TYPE mainGrowth = (GROWTH_TYPE)(kind / 10 * 10), subGrowth = (GROWTH_TYPE)(kind % 10);
        float value0 =0.0f, value1 = 0.0f;
        int curValue = curLevel;
        int maxValue = maxLvels[4];
        int prevMaxLvel = 0, maxLevel, limitLevel = 0;
        // limitLevel becomes the index i where maxLvels[i - 1] < curLevel <= maxLvels[i]; a level
        // above every cap, or not above 0, leaves it at 0. Example: caps [10, 20, 30, 40, 50] and
        // level 25 give 2.
        for (int i = 0; i < maxLvels.Length; i++)
        {
            maxLevel = maxLvels[i];
            if (prevMaxLvel < curLevel && curLevel <= maxLevel)
                limitLevel = i;
            prevMaxLvel = maxLevel;
        }
        switch (subGrowth)
        {
            // One curve over the whole range, from the base value to the last limit value, with
            // the raw level and maxLvels[4] as the cap.
            case GROWTH_TYPE.SUB_1:
                value0 = values[0];
                value1 = values[5];
                break;
                
            case GROWTH_TYPE.SUB_2:
                if (limitLevel == 0)
                {
                    value0 = values[0];
                    value1 = values[1];
                    maxValue = maxLvels[0];
                }
                else
                {
                    value0 = values[1];
                    value1 = values[5];
                    maxValue = maxLvels[4] - maxLvels[0] + 1;
                    curValue = curValue - maxLvels[0] + 1;
                }
                break;
                
            // One curve per cap. Example with the caps above and level 25: values[2] to values[3],
            // maxValue = 30 - 20 + 1 = 11, curValue = 25 - 20 + 1 = 6. Each segment starts at
            // local level 1 on the previous cap.
            case GROWTH_TYPE.SUB_3:
                if (limitLevel == 0)
                {
                    value0 = values[0];
                    value1 = values[1];
                    maxValue = maxLvels[0];
                }
                else
                {
                    value0 = values[limitLevel];
                    value1 = values[limitLevel + 1];
                    maxValue = maxLvels[limitLevel] - maxLvels[limitLevel - 1] + 1;
                    curValue = curValue - maxLvels[limitLevel - 1] + 1;
                }
                break;
                
            // Three segments: the first cap, the second cap, then the rest from the second cap to
            // the last.
            case GROWTH_TYPE.SUB_4:
                if (limitLevel == 0)
                {
                    value0 = values[0];
                    value1 = values[1];
                    maxValue = maxLvels[0];
                }
                else if (limitLevel == 1)
                {
                    value0 = values[limitLevel];
                    value1 = values[limitLevel + 1];
                    maxValue = maxLvels[limitLevel] - maxLvels[limitLevel - 1] + 1;
                    curValue = curValue - maxLvels[limitLevel - 1] + 1;
                }
                else
                {
                    value0 = values[2];
                    value1 = values[5];
                    maxValue = maxLvels[4] - maxLvels[1] + 1;
                    curValue = curValue - maxLvels[1] + 1;
                }     
                break;
                
            // Three segments: the first cap, caps 2-3 as one curve from values[1] to values[3],
            // then caps 4-5 from values[3] to values[5].
            case GROWTH_TYPE.SUB_5:
                if (limitLevel == 0)
                {
                    value0 = values[0];
                    value1 = values[1];
                    maxValue = maxLvels[0];
                }
                else if (limitLevel <= 2)
                {
                    value0 = values[1];
                    value1 = values[3];
                    maxValue = maxLvels[2] - maxLvels[0] + 1;
                    curValue = curValue - maxLvels[0] + 1;
                }
                else
                {
                    value0 = values[3];
                    value1 = values[5];
                    maxValue = maxLvels[4] - maxLvels[2] + 1;
                    curValue = curValue - maxLvels[2] + 1;
                }     
                break;
                
            // Three segments: the first cap, caps 2-4 from values[1] to values[4], then the last
            // cap from values[4] to values[5].
            case GROWTH_TYPE.SUB_6:
                if (limitLevel == 0)
                {
                    value0 = values[0];
                    value1 = values[1];
                    maxValue = maxLvels[0];
                }
                else if (limitLevel <= 3)
                {
                    value0 = values[1];
                    value1 = values[4];
                    maxValue = maxLvels[3] - maxLvels[0] + 1;
                    curValue = curValue - maxLvels[0] + 1;
                }
                else
                {
                    value0 = values[4];
                    value1 = values[5];
                    maxValue = maxLvels[4] - maxLvels[3] + 1;
                    curValue = curValue - maxLvels[3] + 1;
                }     
                break;
                
            // Like SUB_2, but after the first cap the curve is forced to linear whatever kind
            // asked for.
            case GROWTH_TYPE.SUB_7:
                if (limitLevel == 0)
                {
                    value0 = values[0];
                    value1 = values[1];
                    maxValue = maxLvels[0];
                }
                else
                {
                    value0 = values[1];
                    value1 = values[5];
                    maxValue = maxLvels[4] - maxLvels[0] + 1;
                    curValue = curValue - maxLvels[0] + 1;
                    mainGrowth = GROWTH_TYPE.NORMAL;
                }          
                break;
        }

        // A segment code not matched above leaves both endpoints at 0, so the curve is flat at 0.
        return GetCurValue(value0, value1, maxValue, curValue, mainGrowth);
    }
    /// <summary>
    /// Builds the six-value layout CalUnitStatus expects: the base stat at index 0, then the five
    /// limit stats in order. The three methods below use the same layout for their own stats.
    /// </summary>
    public static float[] GetHpValues(Units_Data_Param _unitParam)
    {
        var values = new float[6];
        values[0] = _unitParam.max_health;
        values[1] = _unitParam.limit_max_health_0;
        values[2] = _unitParam.limit_max_health_1;
        values[3] = _unitParam.limit_max_health_2;
        values[4] = _unitParam.limit_max_health_3;
        values[5] = _unitParam.limit_max_health_4;
        return values;

    }

    public static float[] GetAtkValues(Units_Data_Param _unitParam)
    {
        var values = new float[6];
        values[0] = _unitParam.atk_power;
        values[1] = _unitParam.limit_atk_power_0;
        values[2] = _unitParam.limit_atk_power_1;
        values[3] = _unitParam.limit_atk_power_2;
        values[4] = _unitParam.limit_atk_power_3;
        values[5] = _unitParam.limit_atk_power_4;
        return values;

    }

    public static float[] GetDefValues(Units_Data_Param _unitParam)
    {
        var values = new float[6];
        values[0] = _unitParam.defense;
        values[1] = _unitParam.limit_defense_0;
        values[2] = _unitParam.limit_defense_1;
        values[3] = _unitParam.limit_defense_2;
        values[4] = _unitParam.limit_defense_3;
        values[5] = _unitParam.limit_defense_4;
        return values;

    }

    public static float[] GetWPRegenValues(Units_Data_Param _unitParam)
    {
        var values = new float[6];
        values[0] = _unitParam.wp_regen;
        values[1] = _unitParam.limit_wp_regen_0;
        values[2] = _unitParam.limit_wp_regen_1;
        values[3] = _unitParam.limit_wp_regen_2;
        values[4] = _unitParam.limit_wp_regen_3;
        values[5] = _unitParam.limit_wp_regen_4;
        return values;

    }

    #endregion
    /// <summary>
    /// After a story battle that was not won, the UI history is popped and the head of
    /// UIStory.s_targetStory is moved to the back together with a copy in which every "b" becomes
    /// "a"; the copy is queued first. The lobby scene is then loaded in every case.
    /// </summary>
    public static void GoLobbyScene(bool isWin)
    {
        if(isWin == false && SelectorData.InGameData._BattleType == BATTLE_TYPE.STORY)
        {
            UIManager.Instance.PopHistory();
            string curStory = UIStory.s_targetStory.Dequeue();
            UIStory.s_targetStory.Enqueue(curStory.Replace("b","a"));
            UIStory.s_targetStory.Enqueue(curStory);
          
        }
        UINotificationCenter.Instance.PostNotification
            (NOTIFICATION.LOAD_UNITY_SCENE,UNITY_SCENE.LobbyScene);
    }

    /// <summary>
    /// Reads the per-card deck copy limit from the unit table or the spell table depending on the
    /// type; other types give 0.
    /// </summary>
    public static int GetCardLimit(CARD_TYPE cardType,int cardIdx)
    {
        switch(cardType)
        {
            case CARD_TYPE.RULIGU:
            case CARD_TYPE.SHIGUNI:
                var param = SelectorDB.Instance.GetParam<CardUnit_Data_Param>(cardIdx);
                return param.deck_card_limit;

            case CARD_TYPE.ARTS:
            case CARD_TYPE.SPELL:
                var param2 = SelectorDB.Instance.GetParam<CardSpell_Data_Param>(cardIdx);
                return param2.deck_card_limit;
        }
        return 0;
    }

    /// <summary>
    /// Index by the enum value into m_title.
    /// </summary>
    public static string GetDiffString(DIFFICULT diff)
    {
        return m_title[(int)diff];
    }

    #region Sound

    // 全体-BGM 
    public static void PlaySound(BGM_TYPE bgmType)
    {
        // Title and lobby play their clips directly; the battle-like types play "_full" clips. The
        // returned AudioObject is not kept, so IsPlayBattleSound and the switch to the loop clip
        // in OnAudioCompleteleyPlayed do not apply to music started here.
        switch(bgmType)
        {
            case BGM_TYPE.TITLE: AudioController.PlayMusic("bgm_001");      break;
            case BGM_TYPE.LOBBY: AudioController.PlayMusic("bgm_002");      break;
            case BGM_TYPE.FINAL_BATTLE: AudioController.PlayMusic("bgm_016_full"); break;
            case BGM_TYPE.PRE_BATTLE: AudioController.PlayMusic("bgm_015_full");    break;
            case BGM_TYPE.STORY:
            case BGM_TYPE.DAILY_DUNGEON:
            case BGM_TYPE.TAC_BATTLE: AudioController.PlayMusic("bgm_012_full");    break;
            default:break;
        }
    }

    // 対戦音 チュートリアル含めた全てのジャンルのBGMを再生する
    static AudioObject _SoundObj = null;
    /// <summary>
    /// Loader component kept on its own GameObject; it is created on first use and destroyed by
    /// StopBattleSound.
    /// </summary>
    static ABLoadAudio uiUtilABLoadAudio = null;

    /// <summary>
    /// Creates the loader if needed, picks the music id from the current stage row or a fixed
    /// tutorial id, then registers a looping "_main" clip and a non-looping "_full" clip with the
    /// loader. Only the "_full" clip gets PlaySoundObjWhenReady, which starts playback. A missing
    /// stage row logs an error and plays nothing, and a battle type not listed also plays nothing.
    /// </summary>
    public static void PlayBattleSound(BATTLE_TYPE battleType)
    {
        if(uiUtilABLoadAudio == null)
        {
            // After StopBattleSound destroys this object, Unity's null comparison treats the field
            // as null again, so the next call builds a new loader.
            GameObject obj = new GameObject("UtilABLoadAudio");
            uiUtilABLoadAudio = obj.AddComponent<ABLoadAudio>();
            uiUtilABLoadAudio.autoPlay = false;
            uiUtilABLoadAudio.CategoryName = "BGM";
        }

        string bgmId = string.Empty;
        switch(battleType)
        {
            case BATTLE_TYPE.STORY:
            case BATTLE_TYPE.DAILY:
            case BATTLE_TYPE.PRELIMINARY:
            case BATTLE_TYPE.FINAL:
                // Story, daily, preliminary and final battles all read the Stages table by the
                // current _StageIdx; time attack reads its own table.
                var storyParam = SelectorDB.Instance.GetParam<Stages_Data_Param>(SelectorData.InGameData._StageIdx);
                if (storyParam == null)
                {
                    Debug.LogError(string.Format("Invalid Stage Index({0})!!!", SelectorData.InGameData._StageIdx));
                    return;
                }
                bgmId = storyParam.bgm_id;
                break;
            
            case BATTLE_TYPE.TIMEATTACK:
                var tacParam = SelectorDB.Instance.GetParam<TAC_Stages_Data_Param>(SelectorData.InGameData._StageIdx);
                if (tacParam == null)
                {
                    Debug.LogError(string.Format("Invalid TAC Stage Index({0})!!!", SelectorData.InGameData._StageIdx));
                    return;
                }
                bgmId = tacParam.bgm_id;
                break;

            case BATTLE_TYPE.TUTORIAL_A:
            case BATTLE_TYPE.TUTORIAL_B:
                bgmId = "bgm_012";
                break;

            default:break;
        }
        if(bgmId.CompareTo(string.Empty) != 0)
        {
            // One base id gives two clip names: "_full" plays once and "_main" loops.
            string bgmId_prev = bgmId + "_full";
            string bgmId_loop = bgmId + "_main";
            if(uiUtilABLoadAudio != null)
            {

                uiUtilABLoadAudio.AddBGM(bgmId_loop, AudioItem.LoopMode.LoopSequence, null); 
		        uiUtilABLoadAudio.AddBGM(bgmId_prev, AudioItem.LoopMode.DoNotLoop, PlaySoundObjWhenReady);
            }
        }
    }

    // WSにダウンロード完了時に呼ばれる関数を登録する 
    static void PlaySoundObjWhenReady(string bgmName)
    {
        // Keeps the playing object in _SoundObj so IsPlayBattleSound and StopBattleSound can reach
        // it, and hooks its completion so the loop clip can follow.
        _SoundObj = AudioController.PlayMusic(bgmName);
        if (_SoundObj != null)
        {
            _SoundObj.completelyPlayedDelegate = OnAudioCompleteleyPlayed;
        }
    }

    /// <summary>
    /// False when no battle music has been started through PlaySoundObjWhenReady.
    /// </summary>
    public static bool IsPlayBattleSound()
    {
        if (_SoundObj != null) {
            return _SoundObj.IsPlaying();
        }
        return false;
    }

    /// <summary>
    /// Stops the current music object and destroys the loader's GameObject; PlayBattleSound must
    /// run again before battle music can play.
    /// </summary>
    public static void StopBattleSound()
    {
        if (_SoundObj != null)
        {
            _SoundObj.DestroyAudioObject();
        }
        if(uiUtilABLoadAudio != null)
        {
            GameObject.Destroy(uiUtilABLoadAudio.gameObject);
        }
    }

    
    // _Fullが再生したらループするBGMを再生するデリゲート
    static void OnAudioCompleteleyPlayed(AudioObject audioObj)
    {
        // Maps each known "_full" clip to its "_main" clip. Other ids stop here, and the new
        // object gets no completion hook, so the loop does not trigger this method again.
        string bgmId = audioObj.audioID;
        switch (bgmId)
        {
            case "bgm_012_full":
                _SoundObj = AudioController.PlayMusic("bgm_012_main");
                break;

            case "bgm_013_full":
                _SoundObj = AudioController.PlayMusic("bgm_013_main");
                break;

            case "bgm_016_full":
                _SoundObj = AudioController.PlayMusic("bgm_016_main");
                break;

            case "bgm_015_full":
                _SoundObj = AudioController.PlayMusic("bgm_015_main");
                break;
        }
    }

    #endregion

    /// <summary>
    /// Takes the number after "chara_" and sets its last digit to 1, e.g. "chara_1234" -&gt; 1231.
    /// The name must parse as an int after the prefix is removed, or int.Parse throws.
    /// </summary>
    public static int GetChrIdx(string spriteName)
    {
        return (int.Parse(spriteName.Replace("chara_",string.Empty)) / 10) * 10 + 1;
    }

    /// <summary>
    /// True for any number whose last digit is not 1, e.g. "chara_1234" -&gt; true and "chara_1231"
    /// -&gt; false.
    /// </summary>
    public static bool IsFace(string spriteName)
    {
        return int.Parse(spriteName.Replace("chara_",string.Empty)) % 10 != 1;
    }

    /// <summary>
    /// Uses the three digits above the low five, e.g. 12011007 / 100000 = 120 -&gt; STORY and
    /// 11002001 -&gt; 110 -&gt; DAILY; any other prefix gives UNKNOWN.
    /// </summary>
    public static BATTLE_TYPE GetStageType(int idx)
    {
        int cIdx = idx / CATEGORY_MASK;
        switch(cIdx)
        {
            case 110: return BATTLE_TYPE.DAILY;
            case 120: return BATTLE_TYPE.STORY;
            case 130: return BATTLE_TYPE.PRELIMINARY;
            case 131: return BATTLE_TYPE.FINAL;
            case 140: return BATTLE_TYPE.TIMEATTACK;
            case 150: return BATTLE_TYPE.EVENT;
        }
        return BATTLE_TYPE.UNKNOWN;
    }


    /// <summary>
    /// Reads the thousands digit that the stage id generators set, e.g. 12011007 -&gt; 1007 / 1000
    /// = 1.
    /// </summary>
    public static DIFFICULT GetStaDiff(int idx)
    {
        return (DIFFICULT)((idx % 10000) / 1000);
    }

    /// <summary>
    /// Builds the sprite name from the lower-cased enum name, e.g. RED -&gt; "cardframe_red".
    /// </summary>
    public static string CardFramePath(ELEMENTAL elemental)
    {
        return "cardframe_" + elemental.ToString().ToLower();
    }

    /// <summary>
    /// Returns three strings: [0] the mission label, [1] the current progress capped at target, [2]
    /// the progress text built from target. Mission types with no text set in the switch keep an
    /// empty label.
    /// </summary>
    public static string[] GetMissionTargetString(
        MISSION_TYPE mission,int subidx,long cur,long target)
    {
        string[] str = new string[] { string.Empty, string.Empty, string.Empty };

        str[1] = (cur > target) ? target.ToString() : cur.ToString();
        str[2] = GetText(SYSTEM_STRING.MS_PROGRESS,target);
        
        int chapter = 0;
        int episode = 0;

        switch(mission)
        {
            case MISSION_TYPE.BATTLE_WIN:           // バトルを　　 回勝利する
                str[0] = GetText(SYSTEM_STRING.MS_BATTLE_WIN);
                break;

            case MISSION_TYPE.CLEAR_STORY:          // ストーリーmap%1の　%2話をクリアする
                str[0] = GetText(SYSTEM_STRING.MS_CLEAR_STORY1);
                str[0] = GetText(SYSTEM_STRING.MS_CLEAR_STORY2);
                break;

            // target here is a story stage id, decoded back into chapter and episode for the
            // label; progress becomes 1 of 1 once cur reaches that id, else 0.
            case MISSION_TYPE.CLEAR_STORY_CLEARED:  // 第%1章 第%2話をクリアしていること  // target is UID
                GetChapterNEpIdx((int)target,out chapter,out episode);
                str[0] = GetText(SYSTEM_STRING.MS_CLEAR_STORY_CLEARED,chapter,episode);
                str[1] = (cur >= target) ? "1" : "0";
                str[2] = GetText(SYSTEM_STRING.MS_PROGRESS,1);
                break;

            case MISSION_TYPE.CLEAR_DAILY_DUNGEON:  // デイリーダンジョンをクリアする
                str[0] = GetText(SYSTEM_STRING.MS_CLEAR_DAILY_DUNGEON);
                break;

            case MISSION_TYPE.MUGEN_BATTLE_WIN:     // 修練場にて　　%1 ウェーブ進める
                break;

            case MISSION_TYPE.GET_CARD:             // カードを %1 枚ゲットする
                str[0] = GetText(SYSTEM_STRING.MS_GET_CARD);
                break;

            case MISSION_TYPE.BUY_CARD:             // %1を %2 回引く
                // subidx chooses the label: RULIGU gives the _1 text and every other value the _2
                // text. The same rule applies to the cases below that test subidx.
                if(subidx == (int)CARD_TYPE.RULIGU)
                {
                    str[0] = GetText(SYSTEM_STRING.MS_BUY_CARD_1);
                }
                else
                {
                    str[0] = GetText(SYSTEM_STRING.MS_BUY_CARD_2);
                }
                break;

            case MISSION_TYPE.LEVEL_UP:             // カードを強化する  %1強化は %2 回までOK
                if(subidx == (int)CARD_TYPE.RULIGU)
                {
                    str[0] = GetText(SYSTEM_STRING.MS_LEVEL_UP_1);
                }
                else
                {
                    str[0] = GetText(SYSTEM_STRING.MS_LEVEL_UP_2);
                }
                break;

            case MISSION_TYPE.COLLECT_CURRENCY:     // 世界通貨を集める
                str[0] = GetText(SYSTEM_STRING.MS_COLLECT_CURRENCY);
                break;

            case MISSION_TYPE.COLLECT_SELECTOR_POINT:// %1 を %2 貯める
                if(subidx == (int)CARD_TYPE.RULIGU)
                {
                    str[0] = GetText(SYSTEM_STRING.MS_COLLECT_SELECTOR_POINT_1);
                }
                else
                {
                    str[0] = GetText(SYSTEM_STRING.MS_COLLECT_SELECTOR_POINT_2);
                }
                break;

            case MISSION_TYPE.COLLECT_WIXOS_MEDAL:  // 64ビットメダルを %2 こ集める
                // Sub Index Is Lrig/Sign
                if(subidx == (int)CARD_TYPE.RULIGU)
                {
                    str[0] = GetText(SYSTEM_STRING.MS_COLLECT_WIXOS_MEDAL_1);
                }
                else
                { 
                    str[0] = GetText(SYSTEM_STRING.MS_COLLECT_WIXOS_MEDAL_2);
                }
                break;

            case MISSION_TYPE.CARD_ENCHANT:         // カードを覚醒させる
                str[0] = GetText(SYSTEM_STRING.MS_CARD_ENCHANT);
                break;

            case MISSION_TYPE.LRIG_UPGRADE:         // ルリグを %1 回目強化をしていく
                str[0] = GetText(SYSTEM_STRING.MS_LRIG_UPGRADE);
                break;

            case MISSION_TYPE.LRIG_EVOLUTION:       // ルリグの限界突破をしていく
                str[0] = GetText(SYSTEM_STRING.MS_LRIG_EVOLUTION);
                break;

            case MISSION_TYPE.SIGN_UPGRADE:         // シグニを強化 %1 いく
                str[0] = GetText(SYSTEM_STRING.MS_SIGN_UPGRADE);
                break;

            case MISSION_TYPE.SIGN_UPGRADE_SP:      // シグニを Lv %1 ごとに強化
                str[0] = GetText(SYSTEM_STRING.MS_SIGN_UPGRADE_SP);
                break;

            case MISSION_TYPE.SIGN_REBIRTH:         // シグニを %1 回リサイクルして
                // 進捗 %1/3
                str[0] = GetText(SYSTEM_STRING.MS_SIGN_REBIRTH);
                break;

            case MISSION_TYPE.ARTS_UPGRADE:         // アーツを強化していく
                str[0] = GetText(SYSTEM_STRING.MS_ARTS_UPGRADE);
                break;

            case MISSION_TYPE.SPELL_UPGRADE:        // スペルを強化していく
                str[0] = GetText(SYSTEM_STRING.MS_SPELL_UPGRADE);
                break;

            case MISSION_TYPE.EXTEND_SLOT:          // 所持スロットを　　 Levelまで拡張するしていく
                break;

            case MISSION_TYPE.EXTEND_DECK_SLOT:     // デッキスロットを　　 Levelまで拡張するしていく
                str[0] = GetText(SYSTEM_STRING.MS_EXTEND_DECK_SLOT);
                break;

            case MISSION_TYPE.NEW_DECK:             // デッキを %1 個つくる
                str[0] = GetText(SYSTEM_STRING.MS_NEW_DECK);
                break;

            case MISSION_TYPE.GET_LOGIN_BONUS:      // ログインボーナスを %1 日もらう
                str[0] = GetText(SYSTEM_STRING.MS_GET_LOGIN_BONUS);
                break;
        }
        return str;
    }

    /// <summary>
    /// Joins system language, platform, whole seconds since a fixed UTC origin, Time.time in
    /// microseconds and a random number below 10^9 with "-".
    /// </summary>
    public static string GetUniqueID()
    {
        System.Random rand = new System.Random();
        System.DateTime origin = new DateTime(1970, 1, 1, 8, 0, 0, DateTimeKind.Utc);
        double ts = (DateTime.UtcNow - origin).TotalSeconds;

        string uid = Application.systemLanguage + "-" + Application.platform + "-" 
            + ts.ToString("F0") + "-" + (Time.time * 1000000).ToString("F0") + "-" + rand.Next(1000000000);

        return uid;

    }

    /// <summary>
    /// Adds the larger first-in set to the player's cards and returns it: 1 lrig, 12 signs, 5 arts
    /// or 12 spells, with table indices counting up from the FIRSTIN constants. Spells take
    /// database ids from +12 to +23. RemoveFirstInCard2 removes the same database ids.
    /// </summary>
    public static List<CardBase> AddFirstInCard2( CARD_TYPE cardType )
    {
        List<CardBase> list = new List<CardBase>();

        switch( cardType )
        {
            case CARD_TYPE.RULIGU : 
            {
                var newCard = new RuliguCard(FIRSTIN_CARD_DBIDX,FIRSTIN_LRIG_IDX,59,1613676,1700003);
                SelectorData.MyData.AddCard(newCard, false, true);
                list.Add(newCard);
            }
            break;
            
            // シグニ timeline 1 maxlv
            case CARD_TYPE.SHIGUNI :
            {

                for (int i=0; i<12; i++) {
                    var newCard = new ShiguniCard(FIRSTIN_CARD_DBIDX + i, FIRSTIN_SIGN_IDX + i, 1, 15469, 1600031, 1);
                    SelectorData.MyData.AddCard(newCard, false, true);
                    list.Add(newCard);
                }
            }
            break;

            // アーツ all maxlv
            case CARD_TYPE.ARTS :
            {
                for (int i=0; i<5; i++) {
                    var newCard = new SpellCard(FIRSTIN_CARD_DBIDX + i, FIRSTIN_ARTS_IDX + i, 1);
                    SelectorData.MyData.AddCard(newCard, false, true);
                    list.Add(newCard);
                }
            }
            break;
        // スペル all maxlv
            case CARD_TYPE.SPELL :  
            {
                for (int i=0; i<12; i++) {
                    var newCard = new SpellCard(FIRSTIN_CARD_DBIDX + i + 12, FIRSTIN_SPELL_IDX + i, 1);
                    SelectorData.MyData.AddCard(newCard, false, true);
                    list.Add(newCard);
                }
            }
            break;
        }

        return list;
    }

    /// <summary>
    /// Smaller first-in set: one card for lrig, arts or spell, and four signs. The first sign uses
    /// database id +0 and the three others +1 to +3, over table indices FIRSTIN_SIGN_IDX to +2.
    /// RemoveFirstInCard deletes these ids.
    /// </summary>
    public static List<CardBase> AddFirstInCard( CARD_TYPE cardType )
    {
        List<CardBase> list = new List<CardBase>();

        switch( cardType )
        {
            case CARD_TYPE.RULIGU : 
            {
                var newCard = new RuliguCard(FIRSTIN_CARD_DBIDX,FIRSTIN_LRIG_IDX,59,1613676,1700003);
                SelectorData.MyData.AddCard(newCard, false, true);
                list.Add(newCard);
            }
            break;
            
            // シグニ timeline 1 maxlv
            case CARD_TYPE.SHIGUNI :
            {
                var newCard = new ShiguniCard(FIRSTIN_CARD_DBIDX,FIRSTIN_SIGN_IDX,39,15469,1600031,1);
                SelectorData.MyData.AddCard(newCard, false, true);
                list.Add(newCard);

                for (int i=0; i<3;i++) {
                    newCard = new ShiguniCard(FIRSTIN_CARD_DBIDX + i + 1, FIRSTIN_SIGN_IDX + i, 1, 15469, 1600031, 1);
                    SelectorData.MyData.AddCard(newCard, false, true);
                    list.Add(newCard);
                }
            }
            break;

            // アーツ all maxlv
            case CARD_TYPE.ARTS :
            {
                var newCard = new SpellCard(FIRSTIN_CARD_DBIDX,FIRSTIN_ARTS_IDX,1);
                SelectorData.MyData.AddCard(newCard, false, true);
                list.Add(newCard);
            }
            break;
        // スペル all maxlv
            case CARD_TYPE.SPELL :  
            {
                var newCard = new SpellCard(FIRSTIN_CARD_DBIDX,FIRSTIN_SPELL_IDX,1);
                SelectorData.MyData.AddCard(newCard, false, true);
                list.Add(newCard);
            }
            break;
        }

        return list;
    }
     
    /// <summary>
    /// The key is a type name string, not CARD_TYPE; a name not listed removes nothing. The Sign
    /// case removes database ids +0 to +3, matching AddFirstInCard.
    /// </summary>
    public static void RemoveFirstInCard( string cardType )
    {
        switch( cardType )
        {
            case "Lrig" : 
            {
                    SelectorData.MyData.RemoveCard(FIRSTIN_CARD_DBIDX);
            }
            break;
            
            case "Sign" :
            {
                    SelectorData.MyData.RemoveCard(FIRSTIN_CARD_DBIDX);
                for (int i=0; i<3;i++) {
                    SelectorData.MyData.RemoveCard(FIRSTIN_CARD_DBIDX + i + 1);
                }
            }
            break;

            case "Arts" :
            {
                SelectorData.MyData.RemoveCard(FIRSTIN_CARD_DBIDX);
            }
            break;

            case "Spell" :  
            {
                SelectorData.MyData.RemoveCard(FIRSTIN_CARD_DBIDX);
            }
            break;
        }
    }

    /// <summary>
    /// Mirrors the id offsets of AddFirstInCard2: Sign removes +0 to +11, Arts +0 to +4, Spell +12
    /// to +23.
    /// </summary>
    public static void RemoveFirstInCard2( string cardType )
    {
        switch( cardType )
        {
            case "Lrig" : 
            {
                    SelectorData.MyData.RemoveCard(FIRSTIN_CARD_DBIDX);
            }
            break;
            
            case "Sign" :
            {
                for (int i=0; i<12;i++) {
                    SelectorData.MyData.RemoveCard(FIRSTIN_CARD_DBIDX + i);
                }
            }
            break;

            case "Arts" :
            {
                for (int i=0; i<5;i++) {
                    SelectorData.MyData.RemoveCard(FIRSTIN_CARD_DBIDX + i);
                }
            }
            break;

            case "Spell" :
            {
                for (int i=0; i<12; i++) {
                    SelectorData.MyData.RemoveCard(FIRSTIN_CARD_DBIDX + i + 12);
                }
            }
            break;
        }
    }

    /// <summary>
    /// Turns "major.minor.patch" into one number with two digits each for minor and patch, e.g.
    /// "1.2.3" -&gt; 10203 and "1.10" -&gt; 11000. Missing parts count as 00, and parts after the
    /// third are ignored. Minor and patch must stay below 100 to keep the order right, and every
    /// part must parse as an int.
    /// </summary>
    public static bool IsEnableVersion(string minVersion)
    {
        string[] curVer = CurrentBundleVersion.version.Split('.');
        string[] minVer = minVersion.Split('.');

        string nCur = curVer[0];
        string nMin = minVer[0];
        for (int i = 1; i < 3; ++i)
        {
            nCur += curVer.Length > i ? string.Format("{0:D2}", int.Parse(curVer[i])) : "00";
            nMin += minVer.Length > i ? string.Format("{0:D2}", int.Parse(minVer[i])) : "00";
        }

        return int.Parse(nCur) >= int.Parse(nMin);
    }

    // テスト用
    public static string GetDeviceType()
    {
        // The macOS editor is reported as "iphone"; every other platform, Android included, is
        // reported as "android".
        if(Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXEditor)
        {
            return "iphone";
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            return "android";
        }
        
        return "android";
    }

    /// <summary>
    /// Parses "x,y,z" with float.Parse, e.g. "1,2.5,3" -&gt; (1, 2.5, 3); parts after the third are
    /// ignored, and fewer than three parts logs an error and gives Vector3.zero.
    /// </summary>
    public static Vector3 StringToVector(string str)
    {
        string[] vecs = str.Split(',');
        if(vecs.Length < 3)
        {
            Debug.LogError("Vector3 Convert Fail!! : " + str);
            return Vector3.zero;
        }
        return new Vector3(float.Parse(vecs[0]),float.Parse(vecs[1]),float.Parse(vecs[2]));
    }

    /// <summary>
    /// Sort rank for types: lrig, arts, sign, spell, then every other type last as 5.
    /// </summary>
    public static int GetTypeToSortID(CARD_TYPE type)
    {
        switch(type)
        {
            case CARD_TYPE.RULIGU: return 1;
            case CARD_TYPE.ARTS: return 2;
            case CARD_TYPE.SHIGUNI: return 3;
            case CARD_TYPE.SPELL: return 4;
        }
        return 5;
    }

    /// <summary>
    /// The element text from the card table becomes a SYSTEM_STRING member name such as
    /// "COLOR_RED", and that member's text is returned. Ids in other categories, or elements with
    /// no such member, give an empty string.
    /// </summary>
    public static string GetColorStringJp(int idx)
    {
        string colorID = string.Empty;
        switch(GetCategory(idx))
        {
            case CATEGORY.LRIG:
            case CATEGORY.SIGN:
                CardUnit_Data_Param unitParam = SelectorDB.Instance.GetParam<CardUnit_Data_Param>(idx);
                colorID = "COLOR_" + unitParam.elemetal.ToUpper();
                break;
            
            case CATEGORY.ARTS:
            case CATEGORY.SPELL:
                CardSpell_Data_Param spellParam = SelectorDB.Instance.GetParam<CardSpell_Data_Param>(idx);
                colorID = "COLOR_" + spellParam.elemetal.ToUpper();
                break;
        }

        if(Enum.IsDefined(typeof(SYSTEM_STRING), colorID))
        {
            return GetText((SYSTEM_STRING)Enum.Parse(typeof(SYSTEM_STRING), colorID));
        }

        return string.Empty;
    }

    /// <summary>
    /// Returns the element text exactly as stored in the card table, without changing its case or
    /// looking it up.
    /// </summary>
    public static string GetColorStringEn(int idx)
    {
        switch(GetCategory(idx))
        {
            case CATEGORY.LRIG:
            case CATEGORY.SIGN:
                CardUnit_Data_Param unitParam = SelectorDB.Instance.GetParam<CardUnit_Data_Param>(idx);
                return unitParam.elemetal;
                
            case CATEGORY.ARTS:
            case CATEGORY.SPELL:
                CardSpell_Data_Param spellParam = SelectorDB.Instance.GetParam<CardSpell_Data_Param>(idx);
                return spellParam.elemetal;
        }

        return string.Empty;
    }

    /// <summary>
    /// classType must match a SYSTEM_STRING member name exactly, because Enum.IsDefined is
    /// case-sensitive; otherwise an empty string is returned.
    /// </summary>
    public static string GetClassString(string classType)
    {
        if(!Enum.IsDefined(typeof(SYSTEM_STRING), classType))
        {
            return string.Empty;
        }
        return GetText((SYSTEM_STRING)Enum.Parse(typeof(SYSTEM_STRING), classType));
    }

}
