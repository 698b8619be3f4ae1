/*
 * Drives one battlefield unit, a side summon (_SUMMON_L or _SUMMON_R) or a main unit (_MAIN_L or
 * _MAIN_R): stats come from a card and its database row, a Spine-animated UnitObj is loaded, and
 * HP bar, shadow, zone, buff and icon objects are built around it. The owner calls CreateUnit,
 * then CreateHpIcon and CreateMapIcon, and then Move each frame, which relies on objects those
 * calls create. Side summons scan the opposing list in SelectorData.InGameData, walk toward the
 * highest battle-point target and start an attack or skill. Damage lands only when the animation
 * fires its "attack" event, where dead units leave the shared lists.
 */
using UnityEngine;
using System.Collections.Generic;

public class SummonObj
{
    /// <summary>
    /// Snapshot of the stats loaded by setUnitData, kept as the unchanging baseline: getPerHp and
    /// the damage methods use fHp as the maximum HP, and SetSlow and SetSlowSpeed scale or restore
    /// from fSpeed and fAttSpeed, while the underscore fields of SummonObj hold the live,
    /// changeable values.
    /// </summary>
    public class Unit
    {
        /// <summary>
        /// Current motion state, compared against eMotion constants; setUnitData resets it to 0,
        /// and SearchTartget only issues new moves while it is still 0.
        /// </summary>
        public int nState;
        public int nLevel;
        public int nCost;
        public float fHp;
        public float fColRange;
        public float fRecRange;
        public float fAttRange;
        public float fAttSpeed;
        public float fSpeed;
        public float fCriChance;
        public float fCriDamage;
        public float fAttack;
        public float fDef;
        public int nAttackEff;
        public int nDamageEff;
        public float fRegen;
        public UNIT_CLASS AttackType;
        public ELEMENTAL Elemental;
        public string strUnit;
    }

    private static class EnemyDefine
    {
        public const float BASE_POS_X = 1400;
        public const float BASE_POS_Y = 480;

        public const float BASE_POS = 1000;
    }

    public enum eSummonLine
    {
        _1 = 0,
        _2,
        _3,
        _4,
        _5,
        _6,
        _7,
        _8,
        _9,
        _10,
    }



    private Unit _UnitData = new Unit();
    private UnitObj _UnitObj;
    /// <summary>
    /// Local position that Move steers toward with MoveTowards; the attack, skill, damage and death
    /// paths set it to the current position, which stops the unit where it stands.
    /// </summary>
    private Vector3 _TargetPos;
    /// <summary>
    /// Lane index set by setLine; it is also the slot cleared in _LineArray or _EnemyArray when the
    /// unit is destroyed or its death animation ends.
    /// </summary>
    private int _nLine;
    private eSummonType _AttackerType;
    /// <summary>
    /// Index of the last attacker, stored by the Damage and SpellDamage overloads that take
    /// attacker details.
    /// </summary>
    private int _fAttacker;
    private string _strAttacker;

    /// <summary>
    /// Type, own index and class of the current target, written when an attack or skill starts and
    /// read by the Spine "attack" and "skill" events to find whom to hit.
    /// </summary>
    private eSummonType _VictimType;
    private int _nVictim;
    private UNIT_CLASS _Victim;

    private int _nIconIndex;
    private MiniMap _objMapIcon;
    private CharIcon _objCharIcon;
    private CharHpIcon _objHpIcon;
    private LrigHpBar _LrigHpIcon;
    private ZoneEffect _ZoneEffect;

    /// <summary>
    /// _bOverlaped is set by AttackCollider while an opponent is in contact and stops SearchTartget
    /// from issuing new moves; the two spell flags are set from outside and read by Move and
    /// SpellDied.
    /// </summary>
    private bool _bOverlaped;
    private bool _bSpellDied;
    private bool _bSpellOver;
    /// <summary>
    /// Tint chosen by setSpellOver: 0 for blue, 1 for red, 2 for white.
    /// </summary>
    private int _nSpellKind;
    /// <summary>
    /// _fFlashEff swings between 0.5 and 1.0 while _bFlashFade holds the direction; setFlashEff
    /// uses it as the tint strength.
    /// </summary>
    private float _fFlashEff = 1.0f;
    private bool _bFlashFade = false;
    /// <summary>
    /// Reset to pure red on each hit and faded back to white by DamageEff.
    /// </summary>
    private Color _pDamageEff = new Color(1.0f, 1.0f, 1.0f);
    private bool _bDamageFade = false;

    private CircleLine _ColCircle;
    private CircleLine _AttCircle;
    private CircleLine _RecCircle;

    private SubClass _SubClass;
    private int _nUnitID;
    private int _nLevel;
    private int _nCost;
    private float _fHp;
    private float _fAttack;
    private float _fDef;
    private float _fCriChance;
    private float _fCriDamage;
    private float _fAttSpeed;
    private float _fSpeed;
    private float _fRecRange;
    private float _fColRange;
    private float _fAttRange;
    private bool _bIsWakeUp;
    private float _fRegen;
    private RARITY _Rarity;
    /// <summary>
    /// Target priority computed in setUnitData; opponents compare it to choose whom to approach and
    /// attack.
    /// </summary>
    private float _fBattlePoint;
    /// <summary>
    /// Seconds since the last "attackover" event, advanced in Move; an attack or skill may start
    /// only once it exceeds the buffed attack speed, so that value is used as an interval in
    /// seconds.
    /// </summary>
    private float _fAttDelayTime;
    /// <summary>
    /// Attacks started since the last "skill" event; once it reaches the sub-class charge count an
    /// "active" sub-class casts instead of attacking.
    /// </summary>
    private int _nAttCount;
    private int _nPassive;
    private GameObject _UnitChange;
    private eSummonType _SummonType;
    private int _nOwnIdx;
    private float _fSearchTick;
    private float _fActionTime;
    /// <summary>
    /// Buff component created by CreateHpIcon; Move, the attack checks and the damage overloads
    /// that take an amount call it without a null check, so CreateHpIcon must run first.
    /// </summary>
    private Buff _Buff;
    private CardBase _CardBase;

    /// <summary>
    /// Resets the unit's data, loads stats, picks a model and skin from the image id, hooks the
    /// Spine event handler and starts idling. Each failure logs and returns early, before the
    /// handler is hooked and before Idle runs.
    /// </summary>
    public void CreateUnit(CardBase pCardBase, eSummonType SummonType, int nIndex)
    {
        _UnitData = new Unit();
        _TargetPos = new Vector3(0, 0, 0);
        _SummonType = SummonType;
        _nOwnIdx = nIndex;

        if (!setUnitData(pCardBase))
        {
            SelectorLog.Instance.DebugErrorLog("SummonData Load fail -" + pCardBase._idx + " " + SummonType + " " + nIndex);
            return;
        }
        _CardBase = pCardBase;
        // Ids containing "sub_" all share the sub_el_00 model and differ only by skin, tested in
        // order: "01" gives skin 1, "02" skin 2, "03" skin 3, and the first match wins; any other
        // id keeps the loader's default skin.
        if (_UnitData.strUnit.Contains("sub_"))
        {
            _UnitObj = UnitLoader.Instance.LoadUnit("sub_el_00");
            if (_UnitObj == null)
            {
                SelectorLog.Instance.DebugErrorLog("SummonData UnitLoad fail -sub_el_00");
                return;
            }

            if (_UnitData.strUnit.Contains("01"))
                _UnitObj.setSkin(1);
            else if (_UnitData.strUnit.Contains("02"))
                _UnitObj.setSkin(2);
            else if (_UnitData.strUnit.Contains("03"))
                _UnitObj.setSkin(3);
        }
        else if (_UnitData.strUnit.Contains("etc_"))
        {
            // Ids containing "etc_" load their own model and take the skin from the element: RED
            // 2, BLUE 1, WHITE 3.
            _UnitObj = UnitLoader.Instance.LoadUnit(_UnitData.strUnit);
            if (_UnitObj == null)
            {
                SelectorLog.Instance.DebugErrorLog("SummonData UnitLoad fail -" + _UnitData.strUnit);
                return;
            }
            if(_UnitData.Elemental == ELEMENTAL.RED)
                _UnitObj.setSkin(2);
            else if (_UnitData.Elemental == ELEMENTAL.BLUE)
                _UnitObj.setSkin(1);
            else if (_UnitData.Elemental == ELEMENTAL.WHITE)
                _UnitObj.setSkin(3);
        }
        else
        {
            _UnitObj = UnitLoader.Instance.LoadUnit(_UnitData.strUnit);

            // Only side summons change skin here: awakened cards use skin 2, others skin 1; main
            // units keep the default of the loaded model.
            if (_SummonType == eSummonType._SUMMON_L || _SummonType == eSummonType._SUMMON_R)
            {
                if (pCardBase.IsWakeUped)
                    _UnitObj.setSkin(2);
                else
                    _UnitObj.setSkin(1);
            }

        }

        if (_UnitObj == null)
        {
            SelectorLog.Instance.DebugErrorLog("SummonData UnitLoad fail -" + _UnitData.strUnit);
            return;
        }


        // Subscribes Event to the skeleton's animation events; hits, heals, skill casts, returns
        // to idle and death cleanup are all driven from there, so without this the unit would
        // animate but never deal damage.
        _UnitObj.getSkeletonAni().state.Event += new Spine.AnimationState.EventDelegate(Event);
        _UnitObj.SetParent(SummonType);
        _UnitObj.transform.localPosition = Vector3.zero;

        // Lane 0 is a default until setLine places the unit; Idle sets the first state and
        // animation.
        _nLine = 0;
        Idle();

        SelectorLog.Instance.DebugLog("Unit Load Success - " + SummonType + " " + pCardBase._idx);
    }

    /// <summary>
    /// Must follow CreateUnit because the sub-class is attached to the model's transform. A
    /// "passive" sub-class fires at once; a "summon" one fires at once with a zero position and
    /// plays its cast effect; an "active" one waits until AttackCollider sees the charge count
    /// reached.
    /// </summary>
    public void CreateSubSkill(int nSubClass, int nLevel)
    {
        _SubClass = new SubClass();
        _SubClass.SetSubClass(nSubClass, nLevel, _UnitObj.transform);

        if (_SubClass.getClassType() == "passive")
        {
            _SubClass.ActiveSkill(_SummonType, _nOwnIdx, _nVictim, Vector3.zero);
        }
        else if (_SubClass.getClassType() == "summon")
        {
            Vector3 v3 = Vector3.zero;
            _SubClass.ActiveSkill(_SummonType, _nOwnIdx, _nVictim, v3);
            _UnitObj.AttackEff(_SummonType, (int)_SubClass.getCastFX());
        }
    }

    /// <summary>
    /// Fires the sub-class again with the stored victim index and a zero position; CreateSubSkill
    /// must have run first.
    /// </summary>
    public void ActiveAura()
    {
        _SubClass.ActiveSkill(_SummonType, _nOwnIdx, _nVictim, Vector3.zero);
    }

    /// <summary>
    /// Swaps in a new model and card data while keeping the unit's lane height, depth and scale;
    /// nothing happens if no model is loaded yet. The old model, sub-class and portrait are
    /// destroyed first, then the new model gets the skin for its awakened state and plays the
    /// summon intro.
    /// </summary>
    public void ChangeUnit(CardBase pCardBase, UnitObj pUnit)
    {
        if (_UnitObj != null)
        {
            Vector3 v3 = _UnitObj.transform.localPosition;
            Vector3 v3_scale = _UnitObj.transform.localScale;

            if (_UnitObj != null)
            {
                _UnitObj.DestroyObject(0);
            }
            if (_SubClass != null) _SubClass.DestroyObject(0);
            if (_objCharIcon != null)
            {
                GameObject IconPanel = GameObject.Find("CharIconPanel");
                CharIconPanel IconP = IconPanel.GetComponent<CharIconPanel>();

                IconP.delCharIcon(_objCharIcon);
                _objCharIcon.DestroyObject(0);
            }

            // setUnitData resets the state to 0 before it can fail, so on a failed load only the
            // state changes and the older stats remain while the swap carries on.
            if (!setUnitData(pCardBase))
                SelectorLog.Instance.DebugErrorLog("SummonData Load fail!!");

                _CardBase = pCardBase;
            _UnitObj = pUnit;

            if (_UnitObj == null)
            {
                SelectorLog.Instance.DebugErrorLog("SummonData Change UnitLoad fail -" + _UnitData.strUnit);
                return;
            }
            if (pCardBase.IsWakeUped)
                _UnitObj.setSkin(2);
            else
                _UnitObj.setSkin(1);

            _UnitObj.SetParent(_SummonType);
            _UnitObj.transform.localScale = v3_scale;
            // The new model is placed 70 units right of the main summon on x, keeping the old y
            // and z so its lane and depth stay the same.
            Vector3 v3_POS = SelectorData.InGameData._MainSummon.getLocalPosition();
            _UnitObj.transform.localPosition = new Vector3(v3_POS.x + 70.0f, v3.y, v3.z);

            // The new skeleton needs its own subscription, otherwise its attack and "over" events
            // would never reach Event.
            _UnitObj.getSkeletonAni().state.Event += new Spine.AnimationState.EventDelegate(Event);

            Summon();

            SelectorLog.Instance.DebugLog("Summon Changed Success!!");
        }
    }

    /// <summary>
    /// Builds the overlays under the model: HP bar, shadow, change sign, target zone and buff
    /// component. Side summons get a CharHpIcon 230 units above the origin; main units get an
    /// LrigHpBar 250 above. Must run after CreateUnit and before Move, which uses the buff
    /// component.
    /// </summary>
    public void CreateHpIcon(eSummonType SummonType)
    {
        if (SummonType == eSummonType._SUMMON_L ||
            SummonType == eSummonType._SUMMON_R)
        {
            //create hp icon
            _objHpIcon = Object.Instantiate(Resources.Load("Prefabs/Icon/CharHpIcon", typeof(CharHpIcon))) as CharHpIcon;
            _objHpIcon.transform.parent = _UnitObj.transform;
            _objHpIcon.transform.localScale = Vector3.one;
            _objHpIcon.transform.localPosition = new Vector3(0, 230, 0);
            _objHpIcon.setHpIcon(SummonType);
        }
        else
        {
            _LrigHpIcon = Object.Instantiate(Resources.Load("Prefabs/Hp/LrigHpBar", typeof(LrigHpBar))) as LrigHpBar;
            _LrigHpIcon.transform.parent = _UnitObj.transform;
            _LrigHpIcon.transform.localScale = Vector3.one;
            _LrigHpIcon.transform.localPosition = new Vector3(0, 250, 0);
        }
        //create shadow
        Sprite obj_sprite = Resources.Load<Sprite>("Textures/02_etc/Character_shadow");

        // The shadow hangs under the HP bar, so its offset cancels the bar's height: a summon bar
        // at 230 with the shadow at −230 puts the shadow at the unit's origin, and 250 with −250
        // does the same for main units, with z 10 behind.
        GameObject obj_child = new GameObject("shadow");
        SpriteRenderer SpriteR = obj_child.gameObject.AddComponent(typeof(SpriteRenderer)) as SpriteRenderer;
        if(SummonType == eSummonType._SUMMON_L || SummonType == eSummonType._SUMMON_R)
            obj_child.transform.parent = _objHpIcon.transform;
        else
            obj_child.transform.parent = _LrigHpIcon.transform;

        obj_child.layer = LayerMask.NameToLayer("UnitCamera");
        if (_SummonType == eSummonType._MAIN_L || _SummonType == eSummonType._MAIN_R)
            obj_child.transform.localPosition = new Vector3(0, -250, 10);
        else
            obj_child.transform.localPosition = new Vector3(0, -230, 10);
        obj_child.transform.localScale = Vector3.one;

        SpriteR.sprite = obj_sprite;
        SpriteR.color = new Color(1.0f, 1.0f, 1.0f, 0.7f);

        //create changed sign
        _UnitChange = Object.Instantiate(Resources.Load("Prefabs/Effect/UnitChange", typeof(GameObject))) as GameObject;
        _UnitChange.transform.parent = _UnitObj.transform;
        _UnitChange.transform.localScale = Vector3.one;
        _UnitChange.transform.localPosition = new Vector3(0, 280, 0);

        _UnitChange.GetComponent<SpriteRenderer>().transform.localPosition = new Vector3(0, 280, -10.0f);
        _UnitChange.gameObject.SetActive(false);

        //create zone
        _ZoneEffect = Object.Instantiate(Resources.Load("Prefabs/Effect/ZoneEffect", typeof(ZoneEffect))) as ZoneEffect;
        _ZoneEffect.transform.parent = _UnitObj.transform;
        _ZoneEffect.transform.localScale = Vector3.one;
        _ZoneEffect.transform.localPosition = Vector3.zero;
        _ZoneEffect.HideTargetZone();

        GameObject BuffObj = new GameObject();
        _Buff = BuffObj.AddComponent<Buff>();
        _Buff.name = "Buff";
        _Buff.transform.parent = _UnitObj.transform;
        _Buff.transform.localScale = Vector3.one;
        // For right-side summons the buff object is mirrored on x, so everything parented under it
        // is flipped horizontally.
        if (_SummonType == eSummonType._SUMMON_R)
        {
            _Buff.transform.localScale = new Vector3(-1.0f, 1.0f, 1.0f);
        }
        _Buff.transform.localPosition = Vector3.zero;

    }

    public void setTargeted(string Elemental, bool bTargeted)
    {
        if (bTargeted)
            _ZoneEffect.ShowTargetZone(Elemental);
        else
            _ZoneEffect.HideTargetZone();
    }

    /// <summary>
    /// Adds a minimap marker whose x is the unit's local x scaled into a 390-wide strip by the
    /// battlefield length _fMaxDistance.
    /// </summary>
    public void CreateMapIcon()
    {
        _objMapIcon = Object.Instantiate(Resources.Load("Prefabs/Icon/minimapIcon", typeof(MiniMap))) as MiniMap;
        _objMapIcon.SetParent("MiniMapPanel");
        _objMapIcon.SetIcon(_SummonType);
        // Example: length 3000 and unit x 1500 give 1500 * 390 / 3000 = 195.
        float posx = _UnitObj.transform.localPosition.x * 390.0f / SelectorData.InGameData._fMaxDistance;
        // posx != posx is true only for NaN, which arises here when both x and _fMaxDistance are
        // 0; the marker then sits at 0.
        if (posx != posx)
            _objMapIcon.transform.localPosition = new Vector3(0, 0, 0);
        else
            _objMapIcon.transform.localPosition = new Vector3(posx, 0, 0);
        _objMapIcon.transform.localScale = Vector3.one;
        _objMapIcon.gameObject.SetActive(true);
    }

    /// <summary>
    /// Adds the portrait to CharIconPanel and registers it there; awakened units use the image id
    /// with "_2" appended, so setUnitData must have set the awakened flag first. Destroy,
    /// ChangeUnit and the "deathover" event unregister it the same way.
    /// </summary>
    public void CreateCharIcon()
    {
        _objCharIcon = Object.Instantiate(Resources.Load("Prefabs/Icon/CharIcon", typeof(CharIcon))) as CharIcon;

        GameObject IconPanel = GameObject.Find("CharIconPanel");
        CharIconPanel IconP = IconPanel.GetComponent<CharIconPanel>();
        _objCharIcon.SetParent("CharIconPanel");
        _objCharIcon.transform.localScale = Vector3.one;
        _objCharIcon.setCharIcon(_UnitData.strUnit + (_bIsWakeUp ? "_2" : string.Empty));
        _objCharIcon.setClass(_UnitData.AttackType);
        _objCharIcon.setElemental(_UnitData.Elemental);
        IconP.setCharIcon(_objCharIcon);
    }

    /// <summary>
    /// Builds a rectangle from the 2D box, with half-extents of center/2 + size/2. Example: center
    /// (0, 0) and size (100, 160) give a rect 100 wide starting 50 left of the unit, its y 80 above
    /// the unit and its height 80. Without a collider an empty rect at the origin is returned.
    /// </summary>
    public Rect getRect()
    {
        Rect rect = new Rect(0, 0, 0, 0);
        if (_UnitObj.getCollider2D() != null)
        {
            float xSize = _UnitObj.getCollider2D().center.x / 2 + _UnitObj.getCollider2D().size.x / 2;
            float ySize = _UnitObj.getCollider2D().center.y / 2 + _UnitObj.getCollider2D().size.y / 2;
            rect = new Rect(_UnitObj.transform.localPosition.x - xSize, _UnitObj.transform.localPosition.y + ySize, xSize * 2, ySize);
        }
        return rect;
    }

    /// <summary>
    /// "Empty" comes back only for an empty string; an id that was never loaded is null and is
    /// returned as null.
    /// </summary>
    public string getUnitName()
    {
        if (_UnitData.strUnit != string.Empty)
            return _UnitData.strUnit;
        return "Empty";
    }

    /// <summary>
    /// Reads the unit row for the card index from SelectorDB for ranges, move speed, crit values
    /// and effect ids, and takes level, cost, HP, attack, defense, attack speed, regen, class and
    /// element from the card. Each value goes both into the baseline _UnitData and into the live
    /// fields, so calling it again also undoes changes made through the setters.
    /// </summary>
    public bool setUnitData(CardBase pCardBase)
    {
        _UnitData.nState = 0;

        Units_Data_Param pUnit = SelectorDB.Instance.GetParam<Units_Data_Param>(pCardBase._idx);
        if (pUnit == null)
        {
            SelectorLog.Instance.DebugErrorLog("Unit Load Faill" + pCardBase._idx);
            return false;
        }
        if (pCardBase == null)
        {
            SelectorLog.Instance.DebugErrorLog("CardBase Load Faill" + pCardBase._idx);
            return false;
        }
            _CardBase = pCardBase;
        _UnitData.strUnit = pUnit.unit_img_id;
        _UnitData.nLevel = pCardBase._level;
        _UnitData.nCost = pCardBase.Cost;
        _UnitData.fHp = pCardBase.Hp;
        _UnitData.fRecRange = pUnit.rec_range;
        _UnitData.fColRange = pUnit.col_range;
        _UnitData.fAttRange = pUnit.atk_range;
        _UnitData.fSpeed = pUnit.move_spd;
        _UnitData.fAttSpeed = pCardBase.Asp;
        _UnitData.fAttack = pCardBase.Atk;
        _UnitData.fDef = pCardBase.Def;
        _UnitData.fRegen = pCardBase.WPRegenTime;
        _UnitData.fCriChance = pUnit.cri_chance;
        _UnitData.fCriDamage = pUnit.cri_damage;

        _UnitData.AttackType = pCardBase.AtkType;
        _UnitData.Elemental = pCardBase._elemental;
        _UnitData.nAttackEff = pUnit.atk_fx;
        _UnitData.nDamageEff = pUnit.hit_fx;

        _nUnitID = pCardBase._idx;
        _nLevel = _UnitData.nLevel;
        _nCost = _UnitData.nCost;
        _fHp = _UnitData.fHp;
        _fRecRange = _UnitData.fRecRange;
        _fColRange = _UnitData.fColRange;
        _fAttRange = _UnitData.fAttRange;
        _fSpeed = _UnitData.fSpeed;
        _fAttSpeed = _UnitData.fAttSpeed;
        _fAttack = _UnitData.fAttack;
        _fDef = _UnitData.fDef;
        _fCriChance = _UnitData.fCriChance;
        _fCriDamage = _UnitData.fCriDamage;
        _Rarity = pCardBase.Rarity;
        _bIsWakeUp = pCardBase.IsWakeUped;
        _fRegen = _UnitData.fRegen;
        // Battle point is HP + attack + crit chance + crit damage, plus 1000 for TANK or 500 for
        // ASSAULT. Example: HP 1000, attack 200, crit chance 5 and crit damage 150 give 1355, or
        // 2355 for a tank; opponents go for the higher value first.
        _fBattlePoint = _fHp + _fAttack + _fCriChance + _fCriDamage;
        if (_UnitData.AttackType == UNIT_CLASS.TANK) _fBattlePoint += 1000.0f;
        else if (_UnitData.AttackType == UNIT_CLASS.ASSAULT) _fBattlePoint += 500.0f;

        return true;
    }

    public GameObject getObj()
    {
        if (_UnitObj != null)
            return _UnitObj.gameObject;
        return null;
    }

    public UnitObj getUnitObj()
    {
        if (_UnitObj != null)
            return _UnitObj;
        return null;
    }

    public int getState()
    {
        return _UnitData.nState;
    }

    public float getHp()
    {
        return _fHp;
    }

    /// <summary>
    /// Percent of the baseline HP left, with both values truncated to int first. Example: 750.6 of
    /// 1000 gives 750 * 100 / 1000 = 75. The division is done in float, so a baseline of 0 yields
    /// infinity or NaN rather than an exception.
    /// </summary>
    public float getPerHp()
    {
        int nTotalHp = (int)_UnitData.fHp;
        int nCurrentHp = (int)getHp();
        float fHp = (float)nCurrentHp * 100 / nTotalHp;

        return fHp;
    }
    
    public float getAtt()
    {
        return _fAttack;
    }

    /// <summary>
    /// The setters change only the live values; the baseline in _UnitData stays as loaded, and a
    /// new setUnitData call restores all of them.
    /// </summary>
    public void setAtt(float fAttack)
    {
        _fAttack = fAttack;
    }

    public float getDef()
    {
        return _fDef;
    }

    public void setDef(float fDef)
    {
        _fDef = fDef;
    }

    public void setSpeed(float fSpeed)
    {
        _fSpeed = fSpeed;
    }

    public float getSpeed()
    {
        return _fSpeed;
    }

    public void setAttackSpeed(float fSpeed)
    {
        _fAttSpeed = fSpeed;
    }

    public float getAttackSpeed()
    {
        return _fAttSpeed;
    }

    public float getCriChance()
    {
        return _fCriChance;
    }

    public float getCriDamage()
    {
        return _fCriDamage;
    }

    /// <summary>
    /// Fills the attack counter up to the sub-class charge count so the next contact in
    /// AttackCollider can cast an "active" skill; without a sub-class nothing changes.
    /// </summary>
    public void setChargedSkill()
    {
        if (_SubClass != null)
            _nAttCount = _SubClass.getChargeCount();
    }

    public CardBase getCardBase()
    {
        return _CardBase;
    }

    /// <summary>
    /// Treats fSpeed as a percent cut from the baseline move speed, and 0 restores the baseline.
    /// Example: baseline 200 with 30 gives 200 − 60 = 140. Both paths start from the baseline, so
    /// repeated slows replace each other instead of stacking.
    /// </summary>
    public void SetSlow(float fSpeed)
    {
        if (fSpeed == 0)
        {
            setSpeed(_UnitData.fSpeed);
        }
        else
        {
            float fSlow = _UnitData.fSpeed * fSpeed * 0.01f;
            setSpeed(_UnitData.fSpeed - fSlow);
        }
    }

    /// <summary>
    /// Same percent rule applied to the baseline attack speed; 0 restores it, and repeated calls
    /// replace each other.
    /// </summary>
    public void SetSlowSpeed(float fSpeed)
    {
        if (fSpeed == 0)
        {
            setAttackSpeed(_UnitData.fAttSpeed);
        }
        else
        {
            float fSlow = _UnitData.fAttSpeed * fSpeed * 0.01f;
            setAttackSpeed(_UnitData.fAttSpeed - fSlow);
        }
    }

    /// <summary>
    /// Half the width of the unit's box collider; searches subtract or add it to an opponent's x to
    /// reach that opponent's near edge. 200 is returned when no model is loaded.
    /// </summary>
    public float get2DBoxRange()
    {
        if (_UnitObj == null)
            return 200.0f;
        return _UnitObj.getCollider2D().size.x / 2;
    }

    /// <summary>
    /// Recognition, contact and attack ranges are measured from the unit's edge, so each adds half
    /// the collider width. Example: a range of 150 with a box 80 wide gives 190.
    /// </summary>
    public float getRecRange()
    {
        return _fRecRange + _UnitObj.getCollider2D().size.x / 2;
    }

    public float getColRange()
    {
        return _fColRange + _UnitObj.getCollider2D().size.x / 2;
    }

    public float getAttRange()
    {
        return _fAttRange + _UnitObj.getCollider2D().size.x / 2;
    }

    /// <summary>
    /// Life value shown by a main unit's LrigHpBar, or 0 for units without one; the attack event
    /// treats a main unit as dead only when this is 0 and its HP is at or below 0.
    /// </summary>
    public int getLrigHpCross()
    {
        if (_LrigHpIcon != null)
            return _LrigHpIcon.getLifeCross();
        return 0;
    }

    /// <summary>
    /// Regen time passed through the buff's aura adjustment when a buff exists, then floored at 1,
    /// so callers never receive less than 1.
    /// </summary>
    public float getWPRegen()
    {
        float fWP = 0.0f;
        if (_Buff != null)
            fWP = _Buff.getAuraWP(_fRegen);
        else
            fWP = _fRegen;
        if (fWP < 1)
            fWP = 1.0f;
        return fWP;
    }

    /// <summary>
    /// Unlike getWPRegen, an adjusted value under 1 falls back to the unadjusted input rather than
    /// to 1. Example: input 5 adjusted to 0.5 returns 5.
    /// </summary>
    public float getAuraWP(float fWP)
    {
        float fAura = 0;
        if (_Buff != null)
            fAura = _Buff.getAuraWP(fWP);
        else
            fAura = fWP;
        if (fAura < 1)
            fAura = fWP;
        return fAura;
    }

    /// <summary>
    /// Same fallback for cost: a buffed result under 1 is discarded and the unchanged cost
    /// returned.
    /// </summary>
    public float getAuraCost(float fCost)
    {
        float fAura = 0;
        if (_Buff != null)
            fAura = _Buff.getAuraCost(fCost);
        else
            fAura = fCost;
        if (fAura < 1)
            fAura = fCost;
        return fAura;
    }

    /// <summary>
    /// Same fallback for arts regen: a buffed result under 1 is discarded and the input returned.
    /// </summary>
    public float getArtsRegen(float fArts)
    {
        float fAura = 0;
        if (_Buff != null)
            fAura = _Buff.getAuraArts(fArts);
        else
            fAura = fArts;
        if (fAura < 1)
            fAura = fArts;
        return fAura;
    }

    /// <summary>
    /// Aura level from the buff component, or 0 when none exists.
    /// </summary>
    public int getAuraLevel()
    {
        int nLevel = 0;
        if (_Buff != null)
            nLevel = _Buff.getAuraLevel();
        else
            nLevel = 0;
        return nLevel;
    }

    public float getBTPoint()
    {
        return _fBattlePoint;
    }

    public int getUnitID()
    {
        return _nUnitID;
    }

    public int getCost()
    {
        return _nCost;
    }

    public ELEMENTAL getEleType()
    {
        return _UnitData.Elemental;
    }

    public int getAttEff()
    {
        return _UnitData.nAttackEff;
    }

    public int getDmgEff()
    {
        return _UnitData.nDamageEff;
    }

    /// <summary>
    /// Plays a common effect 130 units above the model for 2 seconds, only when the loaded card was
    /// awakened.
    /// </summary>
    public void setLrigWakeUp()
    {
        if (_bIsWakeUp)
        {
            Vector3 v3Pos = new Vector3(0, 130, 0);
            UnitLoader.Instance.ShowCommonEff(50016, _UnitObj.gameObject, eSummonType._SUMMON_L, v3Pos, 2.0f);
        }
    }

    public int getIconIdx()
    {
        return _nIconIndex;
    }

    public Collider2D getIconCollider()
    {
        if (_objCharIcon != null)
            return _objCharIcon.collider2D;
        return null;
    }

    public BoxCollider2D getUnitCollider()
    {
        if (_UnitObj != null)
            return _UnitObj.getCollider2D();
        return null;
    }

    /// <summary>
    /// The position getters fall back to the origin and the setters do nothing when no model is
    /// loaded.
    /// </summary>
    public Vector3 getLocalPosition()
    {
        if (_UnitObj != null)
            return _UnitObj.transform.localPosition;
        return new Vector3(0, 0, 0);
    }

    public void setLocalPosition(Vector3 v3)
    {
        if (_UnitObj != null)
            _UnitObj.transform.localPosition = v3;
    }

    public Vector3 getPosition()
    {
        if (_UnitObj != null)
            return _UnitObj.transform.position;
        return new Vector3(0, 0, 0);
    }

    public void setPosition(Vector3 v3)
    {
        if (_UnitObj != null)
            _UnitObj.transform.position = v3;
    }

    /// <summary>
    /// Uses both the portrait and the change sign without checks, so CreateCharIcon and
    /// CreateHpIcon must have run.
    /// </summary>
    public void setIconOverlaped(bool bOver)
    {
        _objCharIcon.setOverlap(bOver);
        _UnitChange.gameObject.SetActive(bOver);
    }

    /// <summary>
    /// Move rewrites the colour each frame at full alpha, with either the flash tint or the damage
    /// fade, so an alpha set here lasts only until the next Move.
    /// </summary>
    public void setAlpha(float fAlpha)
    {
        _UnitObj.setColor(1.0f, 1.0f, 1.0f, fAlpha);
    }

    public void setOverlaped(bool bOver)
    {
        _bOverlaped = bOver;
    }

    public bool getOverlaped()
    {
        return _bOverlaped;
    }

    /// <summary>
    /// Maps an element name to the tint used by setFlashEff; an unknown name keeps the previous
    /// tint. While the flag is true Move flashes the unit instead of fading the damage tint.
    /// </summary>
    public void setSpellOver(string Elemental, bool bOver)
    {
        switch (Elemental)
        {
            case "blue":
                _nSpellKind = 0;
                break;
            case "red":
                _nSpellKind = 1;
                break;
            case "white":
                _nSpellKind = 2;
                break;
        }
        _bSpellOver = bOver;
    }

    /// <summary>
    /// Arms SpellDied: the unit only dies through SpellDied while this flag is true.
    /// </summary>
    public void setSpellDied(bool bDie)
    {
        _bSpellDied = bDie;
    }

    public bool getSpellDied()
    {
        return _bSpellDied;
    }

    public bool getSpellOver()
    {
        return _bSpellOver;
    }

    public UNIT_CLASS getAttackType()
    {
        return _UnitData.AttackType;
    }

    public int getOwnIdx()
    {
        return _nOwnIdx;
    }

    public int getLine()
    {
        return _nLine;
    }

    public void setLine(eSummonType SummonType, int nLine, float fDis,Vector3 v3)//라인 배치 해줌 어차피 한번만 설정하고 이동 방식을 고정할 생각이므로 이방식임
    {
        // Left summons take v3 as a world position and then set local z to −1000 per lane, so lane
        // 2 ends at z −2000.
        if (SummonType == eSummonType._SUMMON_L)
        {
            float fLine = (float)nLine;
            _UnitObj.transform.position = new Vector3(v3.x,v3.y, 0);
            _UnitObj.transform.localPosition = new Vector3(_UnitObj.transform.localPosition.x, _UnitObj.transform.localPosition.y, -fLine * 1000.0f);

        }
        else
        {

            // Other units use a fixed table: x is fDis + v3.x, lanes 0 to 6 step y down from 560
            // to 322, and z drops by 1000 per lane. A lane outside 0 to 6 leaves the position
            // unchanged but is still stored.
            switch (nLine)
            {
                case 0:
                    _UnitObj.transform.localPosition = new Vector3(fDis + v3.x, 560, 0);
                    break;
                case 1:
                    _UnitObj.transform.localPosition = new Vector3(fDis + v3.x, 522, -1000);
                    break;
                case 2:
                    _UnitObj.transform.localPosition = new Vector3(fDis + v3.x, 484, -2000);
                    break;
                case 3:
                    _UnitObj.transform.localPosition = new Vector3(fDis + v3.x, 446, -3000);
                    break;
                case 4:
                    _UnitObj.transform.localPosition = new Vector3(fDis + v3.x, 398, -4000);
                    break;
                case 5:
                    _UnitObj.transform.localPosition = new Vector3(fDis + v3.x, 360, -5000);
                    break;
                case 6:
                    _UnitObj.transform.localPosition = new Vector3(fDis + v3.x, 322, -6000);
                    break;
            }
        }

        // Side summons play the summon intro, and its "summonover" event returns them to idle. The
        // target is set to the new position so Move does not pull the unit back toward an older
        // target.
        if (SummonType == eSummonType._SUMMON_L || SummonType == eSummonType._SUMMON_R)
            Summon();
        _nLine = nLine;
        _TargetPos = _UnitObj.transform.localPosition;
    }

    /// <summary>
    /// Starts the run animation and aims along x only, keeping lane y and depth z; the left main
    /// unit aims 100 further right than asked. Example: fPos 500 sends _MAIN_L toward x 600 and any
    /// other unit toward 500.
    /// </summary>
    public void MoveTo(float fPos)
    {
        Run(); 
        if (_SummonType == eSummonType._MAIN_L)
            _TargetPos = new Vector3(fPos + 100, _UnitObj.transform.localPosition.y, _UnitObj.transform.localPosition.z);
        else
            _TargetPos = new Vector3(fPos, _UnitObj.transform.localPosition.y, _UnitObj.transform.localPosition.z);
    }

    /// <summary>
    /// Starts running toward an arbitrary x and y while keeping depth z.
    /// </summary>
    public void MoveTo(Vector2 V2)
    {
        Run();
        _TargetPos = new Vector3(V2.x, V2.y, _UnitObj.transform.localPosition.z);
    }

    /// <summary>
    /// Per-frame update: advances the attack timer, applies the spell flash or the damage fade,
    /// ticks buffs, lets side summons search for targets, then steps toward _TargetPos at the
    /// buffed speed. It uses _Buff and _objMapIcon without null checks, so CreateHpIcon and
    /// CreateMapIcon must run first.
    /// </summary>
    public void Move()
    {
        _fAttDelayTime += Time.deltaTime;

        if (_bSpellOver)
            setFlashEff();
        else
        {
            _UnitObj.setColor(1.0f, 1.0f, 1.0f, 1.0f);
            DamageEff();
        }
        if (_Buff != null)
            _Buff.BuffUpdate();

        if (_SummonType == eSummonType._SUMMON_L || _SummonType == eSummonType._SUMMON_R)
        {
            // A don't-move buff hands over to SpellDied and clears the buff flag; the unit skips
            // searching and moving this frame.
            if (_Buff.IsDontMove())
            {
                SpellDied(true);
                _Buff.setDontMove(false);
                return;
            }
            if (_UnitObj != null)
                SearchTartget();
        }
        // While the buff blocks action the unit goes idle and does not move; this repeats every
        // frame the block lasts.
        if (!_Buff.IsBuffAction())
        {
            Idle();
            return;
        }
        // Speed is in units per second because it is multiplied by deltaTime; MoveTowards never
        // overshoots the target.
        float flocalSpeed1 = (_Buff.getSpeed(_fSpeed) * Time.deltaTime);
        _UnitObj.transform.localPosition = Vector3.MoveTowards(_UnitObj.transform.localPosition, _TargetPos, flocalSpeed1);
        // The minimap here divides by _fMaxDistance − 300, not by the full length used in
        // CreateMapIcon. Example: length 3000 and x 1500 give 1500 * 390 / 2700 ≈ 216.7.
        float fIconGap = SelectorData.InGameData._fMaxDistance - 300.0f;
        float posx = _UnitObj.transform.localPosition.x * 390.0f / fIconGap;
        _objMapIcon.transform.localPosition = new Vector3(posx, 0, 0);

        // On arrival the unit goes idle unless it is attacking, dying, being hit, casting or in
        // its intro, so reaching the target does not cut those animations short.
        if (_UnitObj.transform.localPosition == _TargetPos && _UnitData.nState != eMotion.ATTACK &&
            _UnitData.nState != eMotion.DIE &&
            _UnitData.nState != eMotion.DAMAGE &&
            _UnitData.nState != eMotion.SKILL &&
            _UnitData.nState != eMotion.INTRO)
        {
            Idle();
        }
    }
    /// <summary>
    /// Recognition pass for side summons: left summons scan _Enemy and right summons scan _Summon,
    /// with y and z zeroed so only x distance counts. Opponents within recognition range are
    /// collected, those also within attack range go to the attack list, and the unit walks toward
    /// the recognized one with the highest battle point. The attack list is then handed to
    /// AttackCollider.
    /// </summary>
    private void SearchTartget()
    {
        if (_SummonType == eSummonType._SUMMON_L)
        {
            // The reference point is the unit's front edge, x plus contact range. Example: x 100
            // with contact range 90 gives 190; an enemy at 400 with half-width 40 has its near
            // edge at 360, 170 away, so it is recognized with a recognition range of 190 but not
            // added to the attack list with an attack range of 140.
            Vector3 v3Temp = getLocalPosition();
            v3Temp.x += getColRange();
            v3Temp.y = 0;
            v3Temp.z = 0;
            List<int> RecArray = new List<int>();
            List<int> AttArray = new List<int>();
            for (int i = 0; i < SelectorData.InGameData._Enemy.Count; i++)
            {
                // Opponents without a loaded model are skipped.
                if (SelectorData.InGameData._Enemy[i].getObj() != null)
                {
                    Vector3 monsterpos = SelectorData.InGameData._Enemy[i].getLocalPosition();
                    monsterpos.x -= SelectorData.InGameData._Enemy[i].get2DBoxRange();
                    monsterpos.y = 0;
                    monsterpos.z = 0;
                    float fDis = Vector3.Distance(v3Temp, monsterpos);

                    if (fDis < getRecRange())
                    {
                        RecArray.Add(i);
                    }
                }
            }
            if (RecArray.Count > 0)
            {
                // nTarget stays 0, the first entry of the whole list, unless some recognized
                // opponent has a battle point above 0; between equal points the first one found
                // wins because the test is strict.
                int nTarget = 0;
                float fBattlePoint = 0;
                for (int i = 0; i < RecArray.Count; i++)
                {
                    if (fBattlePoint < SelectorData.InGameData._Enemy[RecArray[i]].getBTPoint())
                    {
                        fBattlePoint = SelectorData.InGameData._Enemy[RecArray[i]].getBTPoint();
                        nTarget = RecArray[i];
                    }

                    Vector3 monsterpos = SelectorData.InGameData._Enemy[RecArray[i]].getLocalPosition();
                    monsterpos.y = 0;
                    monsterpos.z = 0;
                    Vector3 v3Temp2 = getLocalPosition();
                    v3Temp2.x += getColRange();
                    v3Temp2.y = 0;
                    v3Temp2.z = 0;
                    monsterpos.x -= SelectorData.InGameData._Enemy[RecArray[i]].get2DBoxRange();
                    float fDis2 = Vector3.Distance(v3Temp2, monsterpos);

                    if (fDis2 < getAttRange())
                    {
                        AttArray.Add(RecArray[i]);
                    }
                }
                // New moves are issued only while the state value is 0, the game is in battle and
                // nothing is in contact, so a unit already fighting keeps its place.
                if (getState() == 0 &&
                SelectorData.InGameData._GameState == eGameState._BATTLE &&
                !getOverlaped())
                {
                    Vector2 V2 = new Vector2(SelectorData.InGameData._Enemy[nTarget].getLocalPosition().x, getLocalPosition().y);
                    MoveTo(V2);
                }
            }
            else
            {
                if (getState() == 0 &&
                    SelectorData.InGameData._GameState == eGameState._BATTLE &&
                    !getOverlaped())
                {
                    // With nothing recognized a left summon marches toward the far side, stopping
                    // 100 short of _fMaxDistance.
                    MoveTo(SelectorData.InGameData._fMaxDistance - 100);
                }
            }

            AttackCollider(AttArray);
        }
        else
        {
            // Right summons mirror the left logic: their front edge is x minus contact range, and
            // an opponent's near edge is its x plus half-width.
            Vector3 v3Temp = getLocalPosition();
            v3Temp.x -= getColRange();
            v3Temp.y = 0;
            v3Temp.z = 0;
            List<int> RecArray = new List<int>();
            List<int> AttArray = new List<int>();
            for (int i = 0; i < SelectorData.InGameData._Summon.Count; i++)
            {
                if (SelectorData.InGameData._Summon[i].getObj() != null)
                {
                    Vector3 monsterpos = SelectorData.InGameData._Summon[i].getLocalPosition();
                    monsterpos.x += SelectorData.InGameData._Summon[i].get2DBoxRange();
                    monsterpos.y = 0;
                    monsterpos.z = 0;
                    float fDis = Vector3.Distance(v3Temp, monsterpos);

                    if (fDis < getRecRange())
                    {
                        RecArray.Add(i);
                    }
                }
            }

            if (RecArray.Count > 0)
            {
                int nTarget = 0;
                float fBattlePoint = 0;
                for (int i = 0; i < RecArray.Count; i++)
                {
                    if (fBattlePoint < SelectorData.InGameData._Summon[RecArray[i]].getBTPoint())
                    {
                        fBattlePoint = SelectorData.InGameData._Summon[RecArray[i]].getBTPoint();
                        nTarget = RecArray[i];
                    }

                    Vector3 monsterpos = SelectorData.InGameData._Summon[RecArray[i]].getLocalPosition();
                    monsterpos.y = 0;
                    monsterpos.z = 0;
                    Vector3 v3Temp2 = getLocalPosition();
                    v3Temp2.x -= getColRange();
                    v3Temp2.y = 0;
                    v3Temp2.z = 0;
                    monsterpos.x += SelectorData.InGameData._Summon[RecArray[i]].get2DBoxRange();
                    float fDis2 = Vector3.Distance(v3Temp2, monsterpos);

                    if (fDis2 < getAttRange())
                    {
                        AttArray.Add(RecArray[i]);
                    }
                }

                if (getState() == 0 &&
    SelectorData.InGameData._GameState == eGameState._BATTLE &&
    !getOverlaped())
                {
                    Vector2 V2 = new Vector2(SelectorData.InGameData._Summon[nTarget].getLocalPosition().x, getLocalPosition().y);
                    MoveTo(V2);
                }
            }
            else
            {
                if (getState() == 0 &&
                    SelectorData.InGameData._GameState == eGameState._BATTLE &&
                    !getOverlaped())
                {
                    // With nothing recognized a right summon marches toward x 0.
                    MoveTo(0);
                }
            }
            AttackCollider(AttArray);
        }
    }
    /// <summary>
    /// Contact pass. Overlap is cleared and set again for each opponent whose near edge lies within
    /// contact range of this unit's front edge; for each such contact the best target in the attack
    /// list is chosen and an attack or skill is started, and Attack and Skill ignore repeat calls
    /// while one is running. If the attack list is empty and the opposing main unit is alive and in
    /// contact, the main unit is attacked instead.
    /// </summary>
    private void AttackCollider(List<int> AttackArray)
    {
        setOverlaped(false);
        if (_SummonType == eSummonType._SUMMON_L)
        {
            for (int i = 0; i < SelectorData.InGameData._Enemy.Count; i++)
            {
                // The distance runs from the front edge (x + contact range) to the opponent's near
                // edge and is compared with contact range again. Example: x 100 and contact range
                // 90 give a front of 190; an enemy edge at 250 is 60 away, under 90, so the units
                // touch.
                Vector3 v3Temp = getLocalPosition();
                v3Temp.y = 0; v3Temp.z = 0;

                Vector3 monsterpos = SelectorData.InGameData._Enemy[i].getLocalPosition();
                monsterpos.y = 0;
                monsterpos.z = 0;

                v3Temp.x += getColRange();
                monsterpos.x -= SelectorData.InGameData._Enemy[i].get2DBoxRange();
                float fDis = Vector3.Distance(v3Temp, monsterpos);

                if (fDis < getColRange())
                {
                    setOverlaped(true);
                    int nTarget = 0;
                    float fBattlePoint = 0;
                    // Here ties go to the later entry because the test is <=, unlike the strict
                    // test in SearchTartget; an empty attack list leaves battle point 0, so no
                    // attack starts.
                    if (AttackArray.Count > 0)
                    {
                        fBattlePoint = SelectorData.InGameData._Enemy[AttackArray[0]].getBTPoint();
                        nTarget = AttackArray[0];
                        for (int j = 1; j < AttackArray.Count; j++)
                        {
                            if (fBattlePoint <= SelectorData.InGameData._Enemy[AttackArray[j]].getBTPoint())
                            {
                                fBattlePoint = SelectorData.InGameData._Enemy[AttackArray[j]].getBTPoint();
                                nTarget = AttackArray[j];
                            }
                        }
                    }

                    if (fBattlePoint > 0)
                    {
                        // When the buff allows action, an "active" sub-class whose charge count is
                        // reached casts a skill, otherwise a normal attack starts; when the buff
                        // blocks action the unit goes idle.
                        if (_Buff.IsBuffAction())
                        {
                            setOverlaped(true);
                            if (_nAttCount >= _SubClass.getChargeCount() && _SubClass.getClassType() == "active")
                            {
                                Skill(eSummonType._SUMMON_R, SelectorData.InGameData._Enemy[nTarget].getOwnIdx());
                            }
                            else
                            {
                                Attack(eSummonType._SUMMON_R, SelectorData.InGameData._Enemy[nTarget].getOwnIdx());
                            }
                        }
                        else
                        {
                            Idle();
                        }
                    }
                }
            }

            // The main enemy is only considered when no regular opponent is in attack range; on
            // contact the attack starts with victim index 0, overlap is set, and the method
            // returns.
            if (AttackArray.Count <= 0 &&
                SelectorData.InGameData._MainEnemy != null &&
                SelectorData.InGameData._MainEnemy.getState() != eMotion.DIE)
            {
                Vector3 MainPos = SelectorData.InGameData._MainEnemy.getLocalPosition();
                MainPos.x -= SelectorData.InGameData._MainEnemy.get2DBoxRange();
                MainPos.y = 0;
                MainPos.z = 0;

                Vector3 v3Temp = getLocalPosition();
                v3Temp.x += getColRange();
                v3Temp.y = 0; 
                v3Temp.z = 0;

                float fMainDis = Vector3.Distance(v3Temp, MainPos);
                if (fMainDis < getColRange())
                {
                    Attack(eSummonType._MAIN_R, 0);
                    setOverlaped(true);
                }
                return;
            }
        }
        else
        {
            for (int i = 0; i < SelectorData.InGameData._Summon.Count; i++)
            {
                Vector3 v3Temp = getLocalPosition();
                v3Temp.y = 0; v3Temp.z = 0;

                Vector3 monsterpos = SelectorData.InGameData._Summon[i].getLocalPosition();
                monsterpos.y = 0;
                monsterpos.z = 0;

                v3Temp.x -= getColRange();
                monsterpos.x += SelectorData.InGameData._Summon[i].get2DBoxRange();
                float fDis = Vector3.Distance(v3Temp, monsterpos);

                if (fDis < getColRange())
                {
                    setOverlaped(true);
                    int nTarget = 0;
                    float fBattlePoint = 0;
                    if (AttackArray.Count > 0)
                    {
                        fBattlePoint = SelectorData.InGameData._Summon[AttackArray[0]].getBTPoint();
                        nTarget = AttackArray[0];
                        for (int j = 1; j < AttackArray.Count; j++)
                        {
                            if (fBattlePoint <= SelectorData.InGameData._Summon[AttackArray[j]].getBTPoint())
                            {
                                fBattlePoint = SelectorData.InGameData._Summon[AttackArray[j]].getBTPoint();
                                nTarget = AttackArray[j];
                            }
                        }
                    }

                    if (fBattlePoint > 0)
                    {
                        if (_Buff.IsBuffAction())
                        {
                            setOverlaped(true);
                            if (_nAttCount >= _SubClass.getChargeCount() && _SubClass.getClassType() == "active")
                            {
                                Skill(eSummonType._SUMMON_L, SelectorData.InGameData._Summon[nTarget].getOwnIdx());
                            }
                            else
                            {
                                Attack(eSummonType._SUMMON_L, SelectorData.InGameData._Summon[nTarget].getOwnIdx());
                            }
                        }
                        else
                        {
                            Idle();
                        }
                    }
                }
            }

            // Same fallback for right summons against the left main unit; here a buff that blocks
            // action sends the unit to idle instead of attacking.
            if (AttackArray.Count <= 0 &&
                SelectorData.InGameData._MainSummon != null &&
                SelectorData.InGameData._MainSummon.getState() != eMotion.DIE)
            {
                Vector3 MainPos = SelectorData.InGameData._MainSummon.getLocalPosition();
                MainPos.x += SelectorData.InGameData._MainSummon.get2DBoxRange();
                MainPos.y = 0; MainPos.z = 0;

                Vector3 v3Temp = getLocalPosition();
                v3Temp.x -= getColRange();
                v3Temp.y = 0; v3Temp.z = 0;

                float fMainDis = Vector3.Distance(v3Temp, MainPos);
                if (fMainDis < getColRange())
                {
                    if (_Buff.IsBuffAction())
                    {
                        Attack(eSummonType._MAIN_L, 0);
                        setOverlaped(true);
                    }
                    else
                    {
                        Idle();
                    }
                }
                return;
            }
        }
    }

    /// <summary>
    /// Sets the intro state, which Move does not end on arrival, and plays the one-shot summon
    /// animation with an element effect; "summonover" returns the unit to idle. Left summons also
    /// reset the portrait tint to white.
    /// </summary>
    public void Summon()
    {
        _UnitData.nState = eMotion.INTRO;
        _UnitObj.StartAni("summon", false);
        _UnitObj.SummonEff(getEleType());
        if (_SummonType == eSummonType._SUMMON_L && _objCharIcon != null)
            _objCharIcon.setColor(1, 1, 1, 1);
    }

    /// <summary>
    /// Looping idle animation and the state the Spine "over" events return to; left summons also
    /// reset the portrait tint.
    /// </summary>
    public void Idle()
    {
        _UnitData.nState = eMotion.IDLE;
        _UnitObj.StartAni("idle", true);
        if (_SummonType == eSummonType._SUMMON_L && _objCharIcon != null)
            _objCharIcon.setColor(1, 1, 1, 1);
    }

    public void Run()
    {
        _UnitData.nState = eMotion.MOVE;
        _UnitObj.StartAni("run", true);
    }

    /// <summary>
    /// One-shot buff animation; "buffover" returns the unit to idle.
    /// </summary>
    public void Buff()
    {
        _UnitData.nState = eMotion.BUFF;
        _UnitObj.StartAni("buff", false);
    }

    /// <summary>
    /// Plays the skill animation at once with no timer, state or victim checks, and stops movement.
    /// </summary>
    public void Skill()
    {
        _UnitData.nState = eMotion.SKILL;
        _UnitObj.StartAni("skill", false);
        _TargetPos = _UnitObj.transform.localPosition;
    }

    /// <summary>
    /// Starts a skill against the given target under the same rules as Attack: ignored during
    /// attack, skill or DA_ATT states and held back until the attack timer passes. The victim's
    /// class is found by matching its own index in the opposing list. The attack counter is not
    /// touched here; the "skill" event empties it.
    /// </summary>
    public void Skill(eSummonType SummonType, int nTarget)
    {
        if (_UnitData.nState == eMotion.ATTACK || _UnitData.nState == eMotion.SKILL || _UnitData.nState == eMotion.DA_ATT)
            return;
        if (_fAttDelayTime > _Buff.getAttSpeed(_fAttSpeed))
        {
            _UnitData.nState = eMotion.SKILL;
            _UnitObj.StartAni("skill", false);
            _TargetPos = _UnitObj.transform.localPosition;
            _nVictim = nTarget;
            _VictimType = SummonType;
            if (_VictimType == eSummonType._SUMMON_L)
            {
                foreach (SummonObj summon in SelectorData.InGameData._Summon)
                {
                    if (_nVictim == summon.getOwnIdx())
                    {
                        _Victim = summon.getAttackType();
                    }
                }
            }
            else if (_VictimType == eSummonType._SUMMON_R)
            {
                foreach (SummonObj Enemy in SelectorData.InGameData._Enemy)
                {
                    if (_nVictim == Enemy.getOwnIdx())
                    {
                        _Victim = Enemy.getAttackType();
                    }
                }
            }
        }
        else
        {
            // Too early for a skill: the unit only stops and waits, keeping its current state.
            _TargetPos = _UnitObj.transform.localPosition;
        }
    }

    /// <summary>
    /// Starts a normal attack when none is running and the timer has passed the buffed attack
    /// speed. Example: with a buffed attack speed of 1.5 and 1.2 seconds since the last
    /// "attackover" the unit just stops; at 1.6 it attacks. Damage comes later from the "attack"
    /// Spine event, which reads the victim stored here.
    /// </summary>
    public void Attack(eSummonType VictimType, int nVictimTarget)
    {
        if (_UnitData.nState == eMotion.ATTACK ||
            _UnitData.nState == eMotion.SKILL ||
            _UnitData.nState == eMotion.DA_ATT)
            return;
        if (_fAttDelayTime > _Buff.getAttSpeed(_fAttSpeed))
        {
            _UnitData.nState = eMotion.ATTACK;
            _UnitObj.StartAni("attack", false);
            _TargetPos = _UnitObj.transform.localPosition;
            _nVictim = nVictimTarget;
            _VictimType = VictimType;
            // Only side-summon victims are looked up; for a main-unit victim _Victim keeps its
            // previous value.
            if (_VictimType == eSummonType._SUMMON_L)
            {
                foreach (SummonObj summon in SelectorData.InGameData._Summon)
                {
                    if (_nVictim == summon.getOwnIdx())
                    {
                        _Victim = summon.getAttackType();
                    }
                }
            }
            else if (_VictimType == eSummonType._SUMMON_R)
            {
                foreach (SummonObj Enemy in SelectorData.InGameData._Enemy)
                {
                    if (_nVictim == Enemy.getOwnIdx())
                    {
                        _Victim = Enemy.getAttackType();
                    }
                }
            }
            // Each started attack counts toward the sub-class charge.
            _nAttCount++;
        }
        else
            _TargetPos = _UnitObj.transform.localPosition;
    }

    /// <summary>
    /// Follow-up attack triggered from the "attack" event when the buff grants one. It skips the
    /// timer and is blocked only by a state that is already SKILL, then plays the attack animation
    /// under the SKILL state. Its own attack event calls HollyAttack again while the state is
    /// SKILL, and that call returns at once, so each normal hit chains at most one follow-up.
    /// </summary>
    public void HollyAttack(eSummonType VictimType, int nVictimTarget)
    {
        if (_UnitData.nState == eMotion.SKILL)
            return;
        _UnitObj.StartAni("idle", false);
        _UnitData.nState = eMotion.SKILL;
        _UnitObj.StartAni("attack", false);
        _TargetPos = _UnitObj.transform.localPosition;
        _nVictim = nVictimTarget;
        _VictimType = VictimType;
        if (_VictimType == eSummonType._SUMMON_L)
        {
            foreach (SummonObj summon in SelectorData.InGameData._Summon)
            {
                if (_nVictim == summon.getOwnIdx())
                {
                    _Victim = summon.getAttackType();
                }
            }
        }
        else if (_VictimType == eSummonType._SUMMON_R)
        {
            foreach (SummonObj Enemy in SelectorData.InGameData._Enemy)
            {
                if (_nVictim == Enemy.getOwnIdx())
                {
                    _Victim = Enemy.getAttackType();
                }
            }
        }
        _nAttCount++;
    }

    /// <summary>
    /// Plays the attack animation at once with no timer or victim setup; the "attack" event then
    /// uses whichever victim was stored last.
    /// </summary>
    public void Attack()
    {
        _UnitData.nState = eMotion.ATTACK;
        _UnitObj.StartAni("attack", false);
        _TargetPos = _UnitObj.transform.localPosition;
    }

    /// <summary>
    /// Hit reaction only: stops the unit and plays the damage animation and hit effect without
    /// changing HP.
    /// </summary>
    public void Damage()
    {
        _TargetPos = _UnitObj.transform.localPosition;
        _UnitData.nState = eMotion.DAMAGE;
        _UnitObj.StartAni("damage", false);
        _UnitObj.DamageEff(_SummonType, _UnitData.nDamageEff);

    }

    /// <summary>
    /// Spell hit that records the attacker; anti-spell, invisible aura or invincible card buffs
    /// cancel it. Damage is half the amount minus a quarter of the buffed defense, plus a random
    /// bonus. Example: amount 300 and defense 40 give 150 − 10 = 140 with a bonus of 1 to 9, so 141
    /// to 149. HP is stored as a whole number, and dying is left to the caller.
    /// </summary>
    public void SpellDamage(float fDmg, eSummonType AttackerType, int nAttackerIdx, int nDmgEff, bool bCri = false)
    {
        if (_Buff.IsAntiSpell())
            return;
        if (_Buff.IsInvisibleAura())
            return;
        if (_Buff.IsInvincibleCard())
            return;
        _TargetPos = _UnitObj.transform.localPosition;
        _AttackerType = AttackerType;
        _fAttacker = nAttackerIdx;
        int nTotalHp = (int)_UnitData.fHp;
        int nCurrentHp = (int)_fHp;

        int AttDmg = ((int)fDmg) / 2;
        int nDef = ((int)_Buff.getDeffence(_fDef) / 4);
        if (AttDmg < 0) AttDmg = 0;
        if (nDef < 0) nDef = 0;
        int nDamage = AttDmg - nDef;
        int Point = AttDmg / 15;
        // Unity's int Random.Range excludes its upper bound, so the bonus runs from 1 to Point −
        // 1, and a Point of 1 gives exactly 1.
        int Randompoint = Random.Range(1, Point);
        nDamage += Randompoint;

        // A negative total becomes 1 here, since the defended part is not clamped before the bonus
        // in this overload.
        if (nDamage < 0) nDamage = 1;

        nCurrentHp -= nDamage;
        _fHp = nCurrentHp;

        //DamageCount
        if (bCri)
            CriDamgeEff();

        setDamageCount(nDamage);

        _UnitObj.DamageEff(_SummonType, nDmgEff);

        // HP percent for the UI: left summons update the portrait, side summons their bar (0 once
        // HP is gone), and main units their Lrig bar.
        float fhp = (float)nCurrentHp * 100 / nTotalHp;
        if (_SummonType == eSummonType._SUMMON_L && _objCharIcon != null)
            _objCharIcon.setHp(fhp * 0.01f);

        if (_SummonType == eSummonType._SUMMON_L ||
            _SummonType == eSummonType._SUMMON_R)
        {
            if (_objHpIcon != null)
            {
                if (fhp <= 0)
                    _objHpIcon.setHp(0);
                else
                    _objHpIcon.setHp(fhp * 0.01f);
            }
        }
        else
        {
            if (_LrigHpIcon != null)
                _LrigHpIcon.setLifeCross(fhp);
        }

        // Tints the model red; DamageEff, called from Move, fades it back to white.
        _pDamageEff.r = 1.0f;
        _pDamageEff.g = 0;
        _pDamageEff.b = 0;

        // The hit animation only starts when the unit is not attacking or casting, so taking
        // damage does not cancel an attack in progress.
        if (_UnitData.nState != eMotion.ATTACK && _UnitData.nState != eMotion.SKILL)
        {
            _UnitData.nState = eMotion.DAMAGE;
            _UnitObj.StartAni("damage", false);
            _UnitObj.DamageAni();
        }

        // A hit main unit gains 1000 arts for its own side, capped at 30000.
        if (_SummonType == eSummonType._MAIN_L)
        {
            float fTemp = SelectorData.InGameData._fCurrentArts + 1000.0f;
            SelectorData.InGameData._fCurrentArts = fTemp;
            if (SelectorData.InGameData._fCurrentArts >= 30000)
                SelectorData.InGameData._fCurrentArts = 30000;
        }
        else if (_SummonType == eSummonType._MAIN_R)
        {
            float fTemp = SelectorData.InGameData._fEnemyArts + 1000.0f;
            SelectorData.InGameData._fEnemyArts = fTemp;
            if (SelectorData.InGameData._fEnemyArts >= 30000)
                SelectorData.InGameData._fEnemyArts = 30000;
        }
    }

    /// <summary>
    /// Same damage rule as the overload above, without recording an attacker. Arts growth differs:
    /// a hit main unit gains twice its missing HP percent, capped at 300. Example: at 40% HP it
    /// gains (100 − 40) * 2 = 120.
    /// </summary>
    public void SpellDamage(float fDmg, int nHitEff, bool bCri = false)
    {
        if (_Buff.IsAntiSpell())
            return;
        if (_Buff.IsInvisibleAura())
            return;
        if (_Buff.IsInvincibleCard())
            return;
        _TargetPos = _UnitObj.transform.localPosition;
        int nTotalHp = (int)_UnitData.fHp;
        int nCurrentHp = (int)_fHp;


        int AttDmg = ((int)fDmg) / 2;
        int nDef = ((int)_Buff.getDeffence(_fDef) / 4);
        if (AttDmg < 0) AttDmg = 0;
        if (nDef < 0) nDef = 0;
        int nDamage = AttDmg - nDef;
        int Point = AttDmg / 15;
        int Randompoint = Random.Range(1, Point);
        nDamage += Randompoint;

        if (nDamage < 0) nDamage = 1;
        if (bCri)
            CriDamgeEff();
        nCurrentHp -= nDamage;
        _fHp = nCurrentHp;

        //DamageCount
        
        setDamageCount(nDamage);

        float fhp = (float)nCurrentHp * 100 / nTotalHp;
        // Left summons update the portrait without a null check here, so CreateCharIcon must have
        // run.
        if (_SummonType == eSummonType._SUMMON_L)
            _objCharIcon.setHp(fhp * 0.01f);

        if (_SummonType == eSummonType._SUMMON_L ||
            _SummonType == eSummonType._SUMMON_R)
        {
            if (_objHpIcon != null)
            {
                if (fhp <= 0)
                    _objHpIcon.setHp(0);
                else
                    _objHpIcon.setHp(fhp * 0.01f);
            }
        }
        else
        {
            if (_LrigHpIcon != null)
                _LrigHpIcon.setLifeCross(fhp);
        }

        _pDamageEff.r = 1.0f;
        _pDamageEff.g = 0;
        _pDamageEff.b = 0;

        if (_UnitData.nState != eMotion.ATTACK && _UnitData.nState != eMotion.SKILL)
        {
            _UnitData.nState = eMotion.DAMAGE;
            _UnitObj.StartAni("damage", false);
            _UnitObj.DamageAni();
        }
        //ArtsScore
        if (_SummonType == eSummonType._MAIN_L)
        {
            float fTemp = SelectorData.InGameData._fCurrentArts + (((100 - fhp) * 0.01f) * 200);
            SelectorData.InGameData._fCurrentArts = fTemp;
            if (SelectorData.InGameData._fCurrentArts >= 300)
                SelectorData.InGameData._fCurrentArts = 300;
        }
        else if (_SummonType == eSummonType._MAIN_R)
        {
            float fTemp = SelectorData.InGameData._fEnemyArts + (((100 - fhp) * 0.01f) * 200);
            SelectorData.InGameData._fEnemyArts = fTemp;
            if (SelectorData.InGameData._fEnemyArts >= 300)
                SelectorData.InGameData._fEnemyArts = 300;
        }
        

        _UnitObj.DamageEff(_SummonType, nHitEff);
    }

    /// <summary>
    /// Spell hit that ignores defense: the full amount plus a random bonus of 1 to amount/15 − 1.
    /// Example: amount 100 gives Point 6, so 101 to 105. The same protections and arts rule as the
    /// three-argument SpellDamage apply.
    /// </summary>
    public void SpellFixedDamage(float fDmg, int nHitEff, bool bCri = false)
    {
        if (_Buff.IsAntiSpell())
            return;
        if (_Buff.IsInvisibleAura())
            return;
        if (_Buff.IsInvincibleCard())
            return;
        _TargetPos = _UnitObj.transform.localPosition;
        int nTotalHp = (int)_UnitData.fHp;
        int nCurrentHp = (int)_fHp;

        int nDamage = (int)fDmg;
        int Point = ((int)fDmg) / 15;
        int Randompoint = Random.Range(1, Point);
        nDamage += Randompoint;


        if (nDamage < 0) nDamage = 1;
        if (bCri)
            CriDamgeEff();
        nCurrentHp -= nDamage;
        _fHp = nCurrentHp;

        //DamageCount
        setDamageCount(nDamage);

        float fhp = (float)nCurrentHp * 100 / nTotalHp;
        if (_SummonType == eSummonType._SUMMON_L)
            _objCharIcon.setHp(fhp * 0.01f);

        if (_SummonType == eSummonType._SUMMON_L ||
            _SummonType == eSummonType._SUMMON_R)
        {
            if (_objHpIcon != null)
            {
                if (fhp <= 0)
                    _objHpIcon.setHp(0);
                else
                    _objHpIcon.setHp(fhp * 0.01f);
            }
        }
        else
        {
            if (_LrigHpIcon != null)
                _LrigHpIcon.setLifeCross(fhp);
        }

        _pDamageEff.r = 1.0f;
        _pDamageEff.g = 0;
        _pDamageEff.b = 0;

        if (_UnitData.nState != eMotion.ATTACK && _UnitData.nState != eMotion.SKILL)
        {
            _UnitData.nState = eMotion.DAMAGE;
            _UnitObj.StartAni("damage", false);
            _UnitObj.DamageAni();
        }
        //ArtsScore
        if (_SummonType == eSummonType._MAIN_L)
        {
            float fTemp = SelectorData.InGameData._fCurrentArts + (((100 - fhp) * 0.01f) * 200);
            SelectorData.InGameData._fCurrentArts = fTemp;
            if (SelectorData.InGameData._fCurrentArts >= 300)
                SelectorData.InGameData._fCurrentArts = 300;
        }
        else if (_SummonType == eSummonType._MAIN_R)
        {
            float fTemp = SelectorData.InGameData._fEnemyArts + (((100 - fhp) * 0.01f) * 200);
            SelectorData.InGameData._fEnemyArts = fTemp;
            if (SelectorData.InGameData._fEnemyArts >= 300)
                SelectorData.InGameData._fEnemyArts = 300;
        }


        _UnitObj.DamageEff(_SummonType, nHitEff);
    }

    /// <summary>
    /// Exact damage: the amount is truncated to int and subtracted with no defense and no random
    /// bonus. The attack event uses it to turn a victim's fire armor back onto the attacker.
    /// </summary>
    public void SpellBasicDamage(float fDmg, int nHitEff, bool bCri = false)
    {
        if (_Buff.IsAntiSpell())
            return;
        if (_Buff.IsInvisibleAura())
            return;
        if (_Buff.IsInvincibleCard())
            return;
        _TargetPos = _UnitObj.transform.localPosition;
        int nTotalHp = (int)_UnitData.fHp;
        int nCurrentHp = (int)_fHp;


        if (bCri)
            CriDamgeEff();
        nCurrentHp -= (int)fDmg;
        _fHp = nCurrentHp;

        //DamageCount

        setDamageCount((int)fDmg);

        float fhp = (float)nCurrentHp * 100 / nTotalHp;
        if (_SummonType == eSummonType._SUMMON_L)
            _objCharIcon.setHp(fhp * 0.01f);

        if (_SummonType == eSummonType._SUMMON_L ||
            _SummonType == eSummonType._SUMMON_R)
        {
            if (_objHpIcon != null)
            {
                if (fhp <= 0)
                    _objHpIcon.setHp(0);
                else
                    _objHpIcon.setHp(fhp * 0.01f);
            }
        }
        else
        {
            if (_LrigHpIcon != null)
                _LrigHpIcon.setLifeCross(fhp);
        }

        _pDamageEff.r = 1.0f;
        _pDamageEff.g = 0;
        _pDamageEff.b = 0;

        if (_UnitData.nState != eMotion.ATTACK && _UnitData.nState != eMotion.SKILL)
        {
            _UnitData.nState = eMotion.DAMAGE;
            _UnitObj.StartAni("damage", false);
            _UnitObj.DamageAni();
        }
        //ArtsScore
        if (_SummonType == eSummonType._MAIN_L)
        {
            float fTemp = SelectorData.InGameData._fCurrentArts + (((100 - fhp) * 0.01f) * 200);
            SelectorData.InGameData._fCurrentArts = fTemp;
            if (SelectorData.InGameData._fCurrentArts >= 300)
                SelectorData.InGameData._fCurrentArts = 300;
        }
        else if (_SummonType == eSummonType._MAIN_R)
        {
            float fTemp = SelectorData.InGameData._fEnemyArts + (((100 - fhp) * 0.01f) * 200);
            SelectorData.InGameData._fEnemyArts = fTemp;
            if (SelectorData.InGameData._fEnemyArts >= 300)
                SelectorData.InGameData._fEnemyArts = 300;
        }

        _UnitObj.DamageEff(_SummonType, nHitEff);
    }

    /// <summary>
    /// Normal attack hit: invisible aura and invincible card block it, but anti-spell does not.
    /// Unlike the spell versions, the defended part is clamped to 0 before the bonus, and the bonus
    /// scales with the full amount. Example: amount 300 and defense 40 give 140 plus a bonus of 1
    /// to 19, so 141 to 159; with defense 800 the base is 0 and only the bonus lands.
    /// </summary>
    public void Damage(float fDmg, eSummonType AttackerType, int nAttackerIdx, int nDmgEff, bool bCri = false)
    {
        if (_Buff.IsInvisibleAura())
            return;
        if (_Buff.IsInvincibleCard())
            return;
        _TargetPos = _UnitObj.transform.localPosition;
        _AttackerType = AttackerType;
        _fAttacker = nAttackerIdx;
        int nTotalHp = (int)_UnitData.fHp;
        int nCurrentHp = (int)_fHp;

        int AttDmg = ((int)fDmg) / 2;
        int nDef = ((int)_Buff.getDeffence(_fDef) / 4);
        if (AttDmg < 0) AttDmg = 0;
        if (nDef < 0) nDef = 0;
        int nDamage = AttDmg - nDef;
        if (nDamage < 0) nDamage = 0;
        int Point = ((int)fDmg) / 15;
 
        int Randompoint = Random.Range(1, Point);
        nDamage += Randompoint;

        if (nDamage < 0) nDamage = 1;
        if (bCri)
            CriDamgeEff();
        nCurrentHp -= nDamage;
        _fHp = nCurrentHp;
 
        //DamageCount
        setDamageCount(nDamage);

        _UnitObj.DamageEff(_SummonType, nDmgEff);

        float fhp = (float)nCurrentHp * 100 / nTotalHp;
        if (_SummonType == eSummonType._SUMMON_L && _objCharIcon != null)
            _objCharIcon.setHp(fhp * 0.01f);

        if (_SummonType == eSummonType._SUMMON_L ||
            _SummonType == eSummonType._SUMMON_R)
        {
            if (_objHpIcon != null)
            {
                if (fhp <= 0)
                    _objHpIcon.setHp(0);
                else
                    _objHpIcon.setHp(fhp * 0.01f);
            }
        }
        else
        {
            if (_LrigHpIcon != null)
                _LrigHpIcon.setLifeCross(fhp);
        }

        _pDamageEff.r = 1.0f;
        _pDamageEff.g = 0;
        _pDamageEff.b = 0;

        if (_UnitData.nState != eMotion.ATTACK && _UnitData.nState != eMotion.SKILL)
        {
            _UnitData.nState = eMotion.DAMAGE;
            _UnitObj.StartAni("damage", false);
            _UnitObj.DamageAni();
        }

        // A hit main unit gains 1000 arts per hit for its side, capped at 30000.
        if (_SummonType == eSummonType._MAIN_L)
        {
            float fTemp = SelectorData.InGameData._fCurrentArts + 1000.0f;
            SelectorData.InGameData._fCurrentArts = fTemp;
            if (SelectorData.InGameData._fCurrentArts >= 30000)
                SelectorData.InGameData._fCurrentArts = 30000;
        }
        else if (_SummonType == eSummonType._MAIN_R)
        {
            float fTemp = SelectorData.InGameData._fEnemyArts + 1000.0f;
            SelectorData.InGameData._fEnemyArts = fTemp;
            if (SelectorData.InGameData._fEnemyArts >= 30000)
                SelectorData.InGameData._fEnemyArts = 30000;
        }
    }
        
    /// <summary>
    /// Same rule as the overload above without an attacker; the rebellious buff in the attack event
    /// uses it to strike back with hit effect 0.
    /// </summary>
    public void Damage(float fDmg, int nHitEff, bool bCri = false)
    {
        if (_Buff.IsInvisibleAura())
            return;
        if (_Buff.IsInvincibleCard())
            return;
        _TargetPos = _UnitObj.transform.localPosition;
        int nTotalHp = (int)_UnitData.fHp;
        int nCurrentHp = (int)_fHp;

        int AttDmg = ((int)fDmg) / 2;
        int nDef = ((int)_Buff.getDeffence(_fDef) / 4);
        if (AttDmg < 0) AttDmg = 0;
        if (nDef < 0) nDef = 0;
        int nDamage = AttDmg - nDef;
        if (nDamage < 0) nDamage = 0;
        int Point = ((int)fDmg) / 15;
        
        int Randompoint = Random.Range(1, Point);
        nDamage += Randompoint;

        if (nDamage < 0) nDamage = 1;
        if(bCri)
            CriDamgeEff();
        nCurrentHp -= nDamage;
        _fHp = nCurrentHp;
        
        //DamageCount
        setDamageCount(nDamage);

        float fhp = (float)nCurrentHp * 100 / nTotalHp;
        // Left summons update the portrait without a null check here, so the portrait must exist.
        if (_SummonType == eSummonType._SUMMON_L)
            _objCharIcon.setHp(fhp * 0.01f);

        if (_SummonType == eSummonType._SUMMON_L ||
            _SummonType == eSummonType._SUMMON_R)
        {
            if (_objHpIcon != null)
            {
                if (fhp <= 0)
                    _objHpIcon.setHp(0);
                else
                    _objHpIcon.setHp(fhp * 0.01f);
            }
        }
        else
        {
            if (_LrigHpIcon != null)
                _LrigHpIcon.setLifeCross(fhp);
        }

        _pDamageEff.r = 1.0f;
        _pDamageEff.g = 0;
        _pDamageEff.b = 0;

        if (_UnitData.nState != eMotion.ATTACK && _UnitData.nState != eMotion.SKILL)
        {
            _UnitData.nState = eMotion.DAMAGE;
            _UnitObj.StartAni("damage", false);
            _UnitObj.DamageAni();
        }

        if (_SummonType == eSummonType._MAIN_L)
        {
            float fTemp = SelectorData.InGameData._fCurrentArts + 1000.0f;
            SelectorData.InGameData._fCurrentArts = fTemp;
            if (SelectorData.InGameData._fCurrentArts >= 30000)
                SelectorData.InGameData._fCurrentArts = 30000;
        }
        else if(_SummonType == eSummonType._MAIN_R)
        {
            float fTemp = SelectorData.InGameData._fEnemyArts + 1000.0f;
            SelectorData.InGameData._fEnemyArts = fTemp;
            if (SelectorData.InGameData._fEnemyArts >= 30000)
                SelectorData.InGameData._fEnemyArts = 30000;
        }
        _UnitObj.DamageEff(_SummonType, nHitEff);
    }

    /// <summary>
    /// Heals half the amount plus a random bonus of 1 to amount/15 − 1, never above the baseline
    /// HP. Example: 300 gives 150 plus 1 to 19, so 151 to 169; at 950 of 1000 HP the unit stops at
    /// 1000. The floating number shows the full rolled amount, not only the part that fit.
    /// </summary>
    public void Heal(float fHeal)
    {
        int nTotalHp = (int)_UnitData.fHp;
        int nCurrentHp = (int)_fHp;

        int AttDmg = ((int)fHeal) / 2;
        int Point = ((int)fHeal) / 15;
        int Randompoint = Random.Range(1, Point);
        AttDmg += Randompoint;

        if (AttDmg < 0) AttDmg = 0;
        nCurrentHp += AttDmg;
        if (nCurrentHp > nTotalHp) nCurrentHp = nTotalHp;

        //DamageCount
        setHealCount(AttDmg);

        _UnitObj.DamageEff(_SummonType, getDmgEff());
        float fhp = (float)nCurrentHp * 100 / nTotalHp;
        if (_SummonType == eSummonType._SUMMON_L && _objCharIcon != null)
            _objCharIcon.setHp(fhp * 0.01f);

        if (_SummonType == eSummonType._SUMMON_L ||
            _SummonType == eSummonType._SUMMON_R)
        {
            if (_objHpIcon != null)
                _objHpIcon.setHp(fhp * 0.01f);
        }
        else
        {
            if (_LrigHpIcon != null)
                _LrigHpIcon.setLifeCross(fhp);
        }

        // HP is written last, after the UI has used the capped value.
        _fHp = nCurrentHp;
    }

    /// <summary>
    /// Marks the unit dead, empties its bars, plays the death animation and effect, and awards arts
    /// to the opposing side by rarity: 1000, 2000, 3000, 5000 or 10000 from NORMAL to LEGEND,
    /// capped at 30000; any other rarity awards 0. Removal from the shared lists and destruction of
    /// the model happen in the callers and in the "deathover" event.
    /// </summary>
    public void Die()
    {
        _UnitData.nState = eMotion.DIE;
        if (_SummonType == eSummonType._SUMMON_L)
        {
            _objCharIcon.setHp(0);
        }
        // Only right-side deaths go to the kill list, by card index and level.
        if (_SummonType == eSummonType._SUMMON_R)
        {
            KilledUnitData data = new KilledUnitData();
            data._Idx = _nUnitID;
            data._Level = _nLevel;
            SelectorData.InGameData._UnitKillList.Add(data);
        }

        if (_SummonType == eSummonType._SUMMON_L ||
            _SummonType == eSummonType._SUMMON_R)
        {
            if (_objHpIcon != null)
                _objHpIcon.setHp(0);
        }
        else
        {
            if (_LrigHpIcon != null)
                _LrigHpIcon.setLifeCross(0);
        }

        _UnitObj.StartAni("death", false);
        _UnitObj.DieEff(getEleType());

        float fScore = 0;

        switch (_Rarity)
        {
            case RARITY.NORMAL: fScore = 1000.0f; break;
            case RARITY.MAGIC: fScore = 2000.0f; break;
            case RARITY.RARE: fScore = 3000.0f; break;
            case RARITY.UNIQUE: fScore = 5000.0f; break;
            case RARITY.LEGEND: fScore = 10000.0f; break;
        }

        // A left summon's death feeds _fEnemyArts and a right summon's feeds _fCurrentArts; main
        // units award nothing here.
        if (_SummonType == eSummonType._SUMMON_L)
        {
            float fTemp = SelectorData.InGameData._fEnemyArts + fScore;
            SelectorData.InGameData._fEnemyArts = fTemp;
            if (SelectorData.InGameData._fEnemyArts >= 30000)
                SelectorData.InGameData._fEnemyArts = 30000;
        }
        else if (_SummonType == eSummonType._SUMMON_R)
        {
            float fTemp = SelectorData.InGameData._fCurrentArts + fScore;
            SelectorData.InGameData._fCurrentArts = fTemp;
            if (SelectorData.InGameData._fCurrentArts >= 30000)
                SelectorData.InGameData._fCurrentArts = 30000;
        }
        _TargetPos = _UnitObj.transform.localPosition;
    }

    public void SpellTargetEff(int nEffect, float fDuration = 3.0f)
    {
        _UnitObj.SpellTargetEff(_SummonType, nEffect, fDuration);
    }

    public void SpellCommonEff(int nEffect, float fDuration = 2.0f)
    {
        // Effect 0 means no effect and is skipped.
        if (nEffect == 0) return;
        GameObject obj = _UnitObj.gameObject;
        UnitLoader.Instance.ShowCommonEff(nEffect, obj, _SummonType, Vector3.zero, fDuration);
    }

    /// <summary>
    /// Tears the unit down outside the death animation: frees its lane slot, unregisters and
    /// destroys the portrait for left summons, and destroys the HP bar, model, sub-class and
    /// minimap marker, each only when present, so partly built units are handled.
    /// </summary>
    public void Destroy()
    {
        if (_SummonType == eSummonType._SUMMON_L)
        {
            if (_objCharIcon != null)
            {
                GameObject IconPanel = GameObject.Find("CharIconPanel");
                CharIconPanel IconP = IconPanel.GetComponent<CharIconPanel>();

                IconP.delCharIcon(_objCharIcon);
                _objCharIcon.DestroyObject(0);
            }
            SelectorData.InGameData._LineArray[_nLine] = false;
        }
        else if (_SummonType == eSummonType._SUMMON_R)
        {
            SelectorData.InGameData._EnemyArray[_nLine] = false;
        }

        if (_objHpIcon != null)
            _objHpIcon.DestroyObject(0);
        if (_UnitObj != null)
            _UnitObj.DestroyObject(0);
        if (_SubClass != null)
            _SubClass.DestroyObject(0);
        if (_objMapIcon != null)
            _objMapIcon.DestroyObject(0);
    }

    /// <summary>
    /// Destroys only the model, leaving icons, sub-class and lane slot in place.
    /// </summary>
    public void DestroyUnitObj()
    {
        if (_UnitObj != null)
            _UnitObj.DestroyObject(0);
    }

    /// <summary>
    /// Spine event handler hooked in CreateUnit and ChangeUnit and matched by event name: "attack"
    /// applies the hit or heal, "skill" fires the sub-class, the "...over" events return to idle or
    /// clean up after death, and the trail and cast events play effects.
    /// </summary>
    private void Event(Spine.AnimationState state, int trackIndex, Spine.Event e)
    {
        string eventName = e.ToString();
        switch (eventName)
        {
            case "attack":
                // Healers heal instead of hitting: the unit with the lowest HP percent on their
                // own side receives the buffed attack value through Heal.
                if (_UnitData.AttackType == UNIT_CLASS.HEAL)
                {
                    int nTarget = 0;
                    if (_SummonType == eSummonType._SUMMON_L)
                    {
                        nTarget = getHealTarget(_SummonType);
                        if (SelectorData.InGameData._Summon.Count > 0)
                            SelectorData.InGameData._Summon[nTarget].Heal(_Buff.getAttack(getAtt()));
                    }
                    else if (_SummonType == eSummonType._SUMMON_R)
                    {
                        nTarget = getHealTarget(_SummonType);
                        if (SelectorData.InGameData._Enemy.Count > 0)
                            SelectorData.InGameData._Enemy[nTarget].Heal(_Buff.getAttack(getAtt()));
                    }
                }
                else
                {

                    // Other classes hit the stored victim. The list is walked from the end so that
                    // RemoveAt on a dead victim does not shift entries still to be visited.
                    if (_SummonType == eSummonType._SUMMON_L)
                    {
                        if (_VictimType == eSummonType._SUMMON_R)
                        {
                            for (int i = (SelectorData.InGameData._Enemy.Count - 1); i >= 0; i--)
                            {
                                SummonObj Enemy = SelectorData.InGameData._Enemy[i];
                                if (_nVictim == Enemy.getOwnIdx())
                                {
                                    // Fire armor on the victim burns the attacker with exact
                                    // damage, then the attacker's own side is swept from the end,
                                    // and anyone at 0 HP or below dies and is removed.
                                    if (Enemy._Buff.IsFireArmor())
                                    {
                                        SpellBasicDamage(Enemy._Buff.getFireArmorValue(), 10041, false);
                                        for (int j = SelectorData.InGameData._Summon.Count - 1; j >= 0; j--)
                                        {
                                            if (SelectorData.InGameData._Summon[j].getHp() <= 0)
                                            {
                                                SelectorData.InGameData._Summon[j].Die();
                                                SelectorData.InGameData._Summon.RemoveAt(j);
                                            }
                                        }

                                    }

                                    // Rebellious on the victim strikes back through the defended
                                    // Damage overload.
                                    if (Enemy._Buff.IsRebellious())
                                    {
                                        Damage(Enemy._Buff.getRebelliousValue(), 0, false);
                                    }
                                    // Ena gate on the attacker adds mana on each hit; only the
                                    // left side has this step.
                                    if (_Buff.IsEnaGate())
                                    {
                                        float fMana = SelectorData.InGameData._fCurrentMana + _Buff.getEnaGateValue();
                                        SelectorData.InGameData._fCurrentMana = fMana;
                                    }
                                    // A crit roll from the buff turns the buffed attack into crit
                                    // damage and shows the crit marker on the victim.
                                    if (_Buff.getCritical(getCriChance()))
                                    {
                                        float fDmg = _Buff.getCriDamage(_Buff.getAttack(getAtt()));
                                        Enemy.Damage(fDmg, _SummonType, _nOwnIdx, getDmgEff(), true);
                                    }
                                    else
                                        Enemy.Damage(_Buff.getAttack(getAtt()), _SummonType, _nOwnIdx, getDmgEff(), false);

                                    // Holly-attack and double-attack buffs both chain one
                                    // follow-up on the same victim through the same call.
                                    if (_Buff.IsHollyAttack())
                                    {
                                        HollyAttack(eSummonType._SUMMON_R, _nVictim);
                                    }
                                    else if (_Buff.IsDoubleAtt())
                                    {
                                        HollyAttack(eSummonType._SUMMON_R, _nVictim);
                                    }
                                    // The victim dies and leaves the list here; its model is
                                    // cleaned up later by its own "deathover" event.
                                    if (Enemy.getHp() <= 0)
                                    {
                                        Enemy.Die();
                                        SelectorData.InGameData._Enemy.RemoveAt(i);
                                    }
                                }
                            }
                        }
                        else if (_VictimType == eSummonType._MAIN_R &&
                            SelectorData.InGameData._MainEnemy.getObj() != null)
                        {
                            // A main unit at 0 HP or below with no life left on its Lrig bar dies
                            // on this hit instead of taking damage; otherwise it is damaged
                            // without a crit roll.
                            if (SelectorData.InGameData._MainEnemy.getHp() <= 0 &&
                            SelectorData.InGameData._MainEnemy.getLrigHpCross() == 0)
                            {
                                SelectorData.InGameData._MainEnemy.Die();
                            }
                            else
                            {
                                SelectorData.InGameData._MainEnemy.Damage(_Buff.getAttack(getAtt()), _SummonType, _nOwnIdx, getDmgEff(), false);
                                if (_Buff.IsHollyAttack())
                                {
                                    HollyAttack(eSummonType._MAIN_R, 0);
                                }
                                else if (_Buff.IsDoubleAtt())
                                {
                                    HollyAttack(eSummonType._MAIN_R, 0);
                                }
                            }
                        }
                    }
                    else if (_SummonType == eSummonType._SUMMON_R)
                    {
                        // Right summons mirror the left branch against _Summon and the left main
                        // unit, without the ena gate step.
                        if (_VictimType == eSummonType._SUMMON_L)
                        {
                            for (int i = (SelectorData.InGameData._Summon.Count - 1); i >= 0; i--)
                            {
                                SummonObj Summon = SelectorData.InGameData._Summon[i];
                                if (_nVictim == Summon.getOwnIdx())
                                {

                                    if (Summon._Buff.IsFireArmor())
                                    {
                                        SpellBasicDamage(Summon._Buff.getFireArmorValue(), 10041, false);
                                        for (int j = SelectorData.InGameData._Enemy.Count - 1; j >= 0; j--)
                                        {
                                            if (SelectorData.InGameData._Enemy[j].getHp() <= 0)
                                            {
                                                SelectorData.InGameData._Enemy[j].Die();
                                                SelectorData.InGameData._Enemy.RemoveAt(j);
                                            }
                                        }
                                    }

                                    if (Summon._Buff.IsRebellious())
                                    {
                                        Damage(Summon._Buff.getRebelliousValue(), 0, false);
                                    }

                                    if (_Buff.getCritical(getCriChance()))
                                    {
                                        float fDmg = _Buff.getCriDamage(_Buff.getAttack(getAtt()));
                                        Summon.Damage(fDmg, _SummonType, _nOwnIdx, getDmgEff(), true);
                                    }
                                    else
                                        Summon.Damage(_Buff.getAttack(getAtt()), _SummonType, _nOwnIdx, getDmgEff(), false);

                                    if (_Buff.IsHollyAttack())
                                    {
                                        HollyAttack(eSummonType._SUMMON_L, _nVictim);
                                    }
                                    else if (_Buff.IsDoubleAtt())
                                    {
                                        HollyAttack(eSummonType._SUMMON_L, _nVictim);
                                    }

                                    if (Summon.getHp() <= 0)
                                    {
                                        Summon.Die();
                                        SelectorData.InGameData._Summon.RemoveAt(i);
                                    }
                                }
                            }
                        }
                        else if (_VictimType == eSummonType._MAIN_L &&
                            SelectorData.InGameData._MainSummon.getObj() != null)
                        {
                            if (SelectorData.InGameData._MainSummon.getHp() <= 0 &&
        SelectorData.InGameData._MainSummon.getLrigHpCross() == 0)
                            {
                                SelectorData.InGameData._MainSummon.Die();
                            }
                            else
                            {
                                SelectorData.InGameData._MainSummon.Damage(_Buff.getAttack(getAtt()), _SummonType, _nOwnIdx, getDmgEff(), false);
                                if (_Buff.IsHollyAttack())
                                {
                                    HollyAttack(eSummonType._MAIN_L, 0);
                                }
                                else if (_Buff.IsDoubleAtt())
                                {
                                    HollyAttack(eSummonType._MAIN_L, 0);
                                }
                            }
                        }
                    }
                }
                break;
            case "castfx":
                // Plays the unit's attack effect at the moment the animation marks.
                _UnitObj.AttackEff(_SummonType, getAttEff());
                break;
            case "trailon":
                _UnitObj.TrailEff(true);
                break;
            case "trailoff":
                _UnitObj.TrailEff(false);
                break;
            // Restarts the attack timer, so the next attack waits the full interval counted from
            // the end of this one.
            case "attackover":
                _fAttDelayTime = 0.0f;
                Idle();
                break;
            case "summonover":
                Idle();
                break;
            case "damageover":
                Idle();
                break;
            // Fires the sub-class at the stored victim, plays its cast effect and empties the
            // attack counter so charging starts again.
            case "skill":
                _SubClass.ActiveSkill(_SummonType, _nOwnIdx, _nVictim, Vector3.zero);
                _UnitObj.AttackEff(_SummonType, (int)_SubClass.getCastFX());
                _nAttCount = 0;
                break;
            case "skillover":
                Idle();
                break;

            case "buffover":
                Idle();
                break;
            // Final cleanup after the death animation. Left summons unregister and destroy the
            // portrait, model, sub-class and minimap marker, free their lane and add 10 to
            // _fCurrentArts and 5 to _fEnemyArts; right summons free their slot and add 10 to
            // _fEnemyArts and 5 to _fCurrentArts. These additions are not capped. Main units only
            // lose their model, sub-class and minimap marker.
            case "deathover":
                if (_SummonType == eSummonType._SUMMON_L)
                {
                    GameObject IconPanel = GameObject.Find("CharIconPanel");
                    CharIconPanel IconP = IconPanel.GetComponent<CharIconPanel>();

                    IconP.delCharIcon(_objCharIcon);
                    _objCharIcon.DestroyObject(0);
                    _UnitObj.DestroyObject(0);
                    _SubClass.DestroyObject(0);

                    _objMapIcon.DestroyObject(0);
                    SelectorData.InGameData._LineArray[_nLine] = false;
                    float fTemp = SelectorData.InGameData._fCurrentArts + 10.0f;
                    SelectorData.InGameData._fCurrentArts = fTemp;

                    fTemp = SelectorData.InGameData._fEnemyArts + 5.0f;
                    SelectorData.InGameData._fEnemyArts = fTemp;
                }
                else
                {
                    if (_SummonType == eSummonType._SUMMON_R)
                    {
                        SelectorData.InGameData._EnemyArray[_nLine] = false;
                        float fTemp = SelectorData.InGameData._fEnemyArts + 10.0f;
                        SelectorData.InGameData._fEnemyArts = fTemp;

                        fTemp = SelectorData.InGameData._fCurrentArts + 5.0f;
                        SelectorData.InGameData._fCurrentArts = fTemp;
                    }

                    _UnitObj.DestroyObject(0);
                    if(_SubClass!=null)_SubClass.DestroyObject(0);
                    _objMapIcon.DestroyObject(0);
                }
                break;
        }
    }

    /// <summary>
    /// Spawns a floating damage number 200 above the unit; left summons and the left main unit get
    /// the ally style.
    /// </summary>
    private void setDamageCount(int nDamage)
    {
        Attack_Eff Att_Eff = Object.Instantiate(Resources.Load("Prefabs/Score/attack_eff", typeof(Attack_Eff))) as Attack_Eff;
        bool isAlly = false;
        if (_SummonType == eSummonType._SUMMON_L || _SummonType == eSummonType._MAIN_L)
            isAlly = true;

        Att_Eff.SetParent(_SummonType);
        Att_Eff.transform.localPosition = new Vector3(_UnitObj.transform.localPosition.x, _UnitObj.transform.localPosition.y + 200, 1.0f);
        Att_Eff.setAttack(isAlly, nDamage);
    }

    /// <summary>
    /// Spawns a floating heal number 180 above the unit under the DamageScore object.
    /// </summary>
    private void setHealCount(int nHeal)
    {
        Heal_Eff Healing_Eff = Object.Instantiate(Resources.Load("Prefabs/Score/heal_eff", typeof(Heal_Eff))) as Heal_Eff;
        Healing_Eff.SetParent("DamageScore");
        Healing_Eff.transform.localScale = Vector3.one;
        Healing_Eff.transform.localPosition = new Vector3(_UnitObj.transform.localPosition.x, _UnitObj.transform.localPosition.y + 180, 1.0f);
        Healing_Eff.setHeal(nHeal);
    }

    /// <summary>
    /// Start pose for CloseUpAni: x 0 and scale 1.2, matching the tween's starting values.
    /// </summary>
    public void DefaultCloseUp()
    {
        _UnitObj.gameObject.transform.localPosition = new Vector3(0, _UnitObj.gameObject.transform.localPosition.y, _UnitObj.gameObject.transform.localPosition.z);
        _UnitObj.gameObject.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
    }

    /// <summary>
    /// Adds tweens that slide the model from x 0 to 500 and grow it from 1.2 to 1.8 over 0.8
    /// seconds; each call adds new tween components rather than reusing earlier ones.
    /// </summary>
    public void CloseUpAni()
    {
        TweenPosition TP = _UnitObj.gameObject.AddComponent(typeof(TweenPosition)) as TweenPosition;
        TP.from = new Vector3(0, _UnitObj.gameObject.transform.localPosition.y, _UnitObj.gameObject.transform.localPosition.z);
        TP.to = new Vector3(500, _UnitObj.gameObject.transform.localPosition.y, _UnitObj.gameObject.transform.localPosition.z);
        TP.delay = 0.0f;
        TP.duration = 0.8f;

        TweenScale TS = _UnitObj.gameObject.AddComponent(typeof(TweenScale)) as TweenScale;
        TS.from = new Vector3(1.2f, 1.2f, 0);
        TS.to = new Vector3(1.8f, 1.8f, 0);
        TS.delay = 0.0f;
        TS.duration = 0.8f;
    }

    public void SetBuff(BuffData pBuff)
    {
        _Buff.SetBuff(pBuff);
    }

    public void ClearBuff()
    {
        _Buff.ClearBuff();
    }

    public void BuffUpdate()
    {
        _Buff.BuffUpdate();
    }

    /// <summary>
    /// Passes the data to the same buff component as SetBuff; there is no separate store for
    /// sub-class buffs.
    /// </summary>
    public void SetSubBuff(BuffData pBuff)
    {
        _Buff.SetBuff(pBuff);
    }

    /// <summary>
    /// Called from Move each frame while the spell flag is set. The strength moves by 0.03 per
    /// call, not per second, between 0.5 and 1.0; from 1.0 it takes 17 calls to reach 0.49 and turn
    /// back. Blue keeps the blue channel full, red the red channel, and white dims all three
    /// evenly.
    /// </summary>
    private void setFlashEff()
    {
        if (_bFlashFade)
        {
            _fFlashEff += 0.03f;
            if (_fFlashEff >= 1.0f)
                _bFlashFade = false;
        }
        else
        {
            _fFlashEff -= 0.03f;
            if (_fFlashEff <= 0.5f)
                _bFlashFade = true;
        }

        if (_nSpellKind == 0)
            _UnitObj.setColor(_fFlashEff, _fFlashEff, 1.0f, 1.0f);
        else if (_nSpellKind == 1)
            _UnitObj.setColor(1.0f, _fFlashEff, _fFlashEff, 1.0f);
        else if (_nSpellKind == 2)
            _UnitObj.setColor(_fFlashEff, _fFlashEff, _fFlashEff, 1.0f);
    }

    /// <summary>
    /// Raises green and blue by 4 per second until they reach 1, so a red hit tint returns to white
    /// in about 0.25 seconds; a left summon's portrait follows the same colour.
    /// </summary>
    private void DamageEff()
    {
        _pDamageEff.g += Time.deltaTime * 4.0f;
        _pDamageEff.b += Time.deltaTime * 4.0f;
        if (_pDamageEff.g >= 1.0f)
        {
            _pDamageEff.g = 1.0f;
            _pDamageEff.b = 1.0f;
        }
        _UnitObj.setColor(_pDamageEff.r, _pDamageEff.g, _pDamageEff.b, 1.0f);
        if (_SummonType == eSummonType._SUMMON_L && _objCharIcon != null)
            _objCharIcon.setColor(_pDamageEff.r, _pDamageEff.g, _pDamageEff.b, 1.0f);
    }

    /// <summary>
    /// Spawns the critical marker 250 above the unit under EffectObj and destroys it after 0.6
    /// seconds.
    /// </summary>
    private void CriDamgeEff()
    {
        GameObject CriEff = Object.Instantiate(Resources.Load("Prefabs/Icon/CriticalEff", typeof(GameObject))) as GameObject;
        GameObject EffectObj = GameObject.Find("EffectObj");
        CriEff.transform.parent = EffectObj.transform;
        CriEff.transform.localPosition = new Vector3(_UnitObj.transform.localPosition.x, _UnitObj.transform.localPosition.y + 250, 0);
        CriEff.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        Object.DestroyObject(CriEff, 0.6f);
    }

    /// <summary>
    /// Returns the list index of the unit with the lowest HP percent on the given side; ties go to
    /// the later entry because of &gt;=, and an empty list or any other type returns 0.
    /// </summary>
    private int getHealTarget(eSummonType SummonType)
    {
        int nTarget = 0;
        if (SummonType == eSummonType._SUMMON_L)
        {
            if (SelectorData.InGameData._Summon.Count > 0)
            {
                float fPerHp = SelectorData.InGameData._Summon[0].getPerHp();
                for (int i = 1; i < SelectorData.InGameData._Summon.Count; i++)
                {
                    if (fPerHp >= SelectorData.InGameData._Summon[i].getPerHp())
                    {
                        fPerHp = SelectorData.InGameData._Summon[i].getPerHp();
                        nTarget = i;
                    }
                }
            }
        }
        else if (SummonType == eSummonType._SUMMON_R && SelectorData.InGameData._Enemy.Count > 0)
        {
            float fPerHp = SelectorData.InGameData._Enemy[0].getPerHp();
            for (int i = 1; i < SelectorData.InGameData._Enemy.Count; i++)
            {
                if (fPerHp >= SelectorData.InGameData._Enemy[i].getPerHp())
                {
                    fPerHp = SelectorData.InGameData._Enemy[i].getPerHp();
                    nTarget = i;
                }
            }
        }
        return nTarget;
    }

    /// <summary>
    /// This removes this unit itself from its side's list, wherever it currently sits.
    /// </summary>
    public void SpellDied(bool bDied)
    {
        // Nothing happens unless the caller passes true and setSpellDied(true) was called earlier;
        // Move calls this with true when the buff reports a don't-move state.
        if (!bDied)
            return;
        if (_bSpellDied)
        {
            Die();
            if (_SummonType == eSummonType._SUMMON_L)
                SelectorData.InGameData._Summon.Remove(this);
            else if (_SummonType == eSummonType._SUMMON_R)
                SelectorData.InGameData._Enemy.Remove(this);
        }
    }
}
