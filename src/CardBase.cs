/*
 * Holds the shared state of one owned card: identity, level, element, type, lock and new flags,
 * and acquisition time. SetInfo stores the server values and then calls the subclass LoadTable,
 * which reads the card's table row. The abstract and virtual properties below let each card kind
 * supply its own stats, with zero or NONE as defaults. The condition properties compare level with
 * MaxLevel, and Rebirth with the global rebirth cap, to decide the max-level, rebirth and wake-up
 * states.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 카드 정보를 가지고 있는 클래스
/// </summary>
public abstract class CardBase
{
    #region members
    public long _dbIdx;        // 유니크 인덱스
    public int _idx;           // 기본 인덱스
    public int _level = 1;       // 레벨
    public ELEMENTAL _elemental = ELEMENTAL.BLUE;  // 속성 (초기값)
    public CARD_TYPE _cardType;    // 카드 타입
    public bool _Lock;          // 잠금 상태
    public bool _IsNew;         // 신규 체크
    public long _GetTime;  // 획득 시간
    #endregion

    #region Load
    public void SetInfo(long dbidx, int tblIdx, int level, bool lockState)
    {
        _dbIdx = dbidx;        
        _idx = tblIdx;
        _level = level;
        _Lock = lockState;

        // The acquisition time is taken from the first 13 decimal digits of the unique index. For
        // example, a 15-digit index drops its last 2 digits, while an index shorter than 13 digits
        // gives -1.
        string keyStr = dbidx.ToString();
        if (keyStr.Length >= 13)
            _GetTime = long.Parse(keyStr.Remove(13, keyStr.Length - 13));
        else
            _GetTime = -1;

        // Runs last because the subclass table lookups are keyed by _idx, which must already be
        // set.
        LoadTable();
    }

    /// <summary>
    /// Maps a table type string to CARD_TYPE; any other string leaves _cardType unchanged.
    /// </summary>
    public 

    void SetCardType(string str)
    {
        switch (str)
        {
            case "sign":    _cardType = CARD_TYPE.SHIGUNI; break;
            case "lrig":    _cardType = CARD_TYPE.RULIGU; break;
            case "spell":   _cardType = CARD_TYPE.SPELL; break;
            case "arts":    _cardType = CARD_TYPE.ARTS; break;
        }        
    }

    /// <summary>
    /// Copies identity, level, element, type and lock, but not _IsNew or _GetTime; subclasses
    /// extend this with their own fields.
    /// </summary>
    public virtual void Copy(CardBase card)
    {
        _dbIdx = card._dbIdx;
        _idx = card._idx;
        _level = card._level;
        _elemental = card._elemental;
        _cardType = card._cardType;
        _Lock = card._Lock;
    }
    #endregion

    #region Condition
    public bool IsMaxLevel
    { 
        get {
            return _level == MaxLevel;
        }
    }

    public bool IsWakeUpEnable
    {
        get {
            // True only at exactly the rebirth cap; IsWakeUped covers a Rebirth beyond it.
            return Rebirth == SelectorData.GC.MAX_REBIRTH;
        }
    }

    public bool IsWakeUped
    {
        get {
            return Rebirth > SelectorData.GC.MAX_REBIRTH;
        }
    }
    
    public bool IsRebirthEnable
    {
        // Rebirth needs the card below the cap and at its current MaxLevel.
        get {
            if(Rebirth >= SelectorData.GC.MAX_REBIRTH)
                return false;

            if(_level != MaxLevel)
                return false;

            return true;
        }
    }


    #endregion

    #region method
    public virtual void CalulateUnitStatus()
    {}
    #endregion

    #region members
    public abstract void	LoadTable();

    public abstract RARITY	Rarity { get; }
    public abstract string	ResPath	{ get; }
    public abstract string	Name { get; }
    public abstract int		MaxLevel { get; }
    public abstract int     DeckCardLimit { get; }

    //Common
    public virtual float	Hp { get { return 0; } }
    public virtual float	Atk { get { return 0; } }
    public virtual float	Def { get { return 0; } }
    public virtual float	Asp { get { return 0; } }               // 시그니 - 공격속도
    public virtual float	Range { get { return 0; } }             // 시그니 - 사정거리
    public virtual int		Cost { get { return 0; } }              // 시그니 - 사용 코스트
    public virtual int		MaxArts { get { return 0; } }           // 루리그 - 최대 아츠 개수
    public virtual int		SkillIdx { get { return 0; } }          // 시그니 / 루리그
    public virtual int		SkillLevel { get { return 0; } }        // 시그니
    public virtual int		Exp { get { return 0; } }               // 시그니 / 루리그
    public virtual bool		IsEvolEnable { get { return false; } }  // 루리그 - 궁극체 진화
    public virtual int      Rebirth { get { return 0; } }

    public virtual void     CalculateSortOrder() { }
    public virtual float    SortValue { get { return 0; } }

    // 루리그 전용
    public virtual float	WPRegenTime { get { return 0; } }       // 루리그 - 웰 포인트 회복 시간

    // 시구니 전용
    public virtual UNIT_CLASS AtkType { get { return UNIT_CLASS.NONE; } }       // 시그니 - 공격 타입

    public virtual int      Price { get { return 0; } }             // Card 판매 시 가격
    public virtual ELEMENTAL LimitElement { get { return ELEMENTAL.NONE;} }     // 속성 장치 가능 속성값

    public virtual bool     IsMaterialSign { get { return false; } }
    #endregion
}
