using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Runs a skill or spell on the battle's units: picks the targets, then deals the action to them,
/// at once or once a second over the duration. The action names are damage, fixdamage, heal, DoT
/// (damage over time), HoT (heal over time) and buff/debuff/aura; any other action with a buff id
/// lays that buff. Targets are target, self, aoe (within range on x) or all, on the ally or the
/// enemy side. Spell_Common adds the card spells; SubClass runs a unit's skill through one.
/// </summary>
public class Skill_Base : MonoBehaviour
{
	/// <summary>
	/// Skill levels run 1 to this; the table's _set value is level 1 and _max the top level.
	/// </summary>
	protected const int SKILL_MAX_LEVEL = 5;

	protected float _fTickTime = 1.0f;

	/// <summary>
	/// A unit's skill. Owner is the unit's side, nVictim the own index of the unit it was
	/// attacking, pOwner the unit's transform.
	/// </summary>
	public void ActiveSkill(Skill_Data_Param pSkill, int nLevel, eSummonType Owner, int nOwnIdx, int nVictim, Transform pOwner)
	{
		string strAction = getAction(pSkill.action_type, pSkill.bufficon_id);
		string strAlly = getAlly(pSkill.ally_type, strAction);
		eSummonType Side = ( strAlly == "enemy" ) ? getOpposite(Owner) : getSide(Owner);

		float fRange = getLevelValue(pSkill.range, pSkill.range_max, nLevel, SKILL_MAX_LEVEL);
		float fDuration = getLevelValue(pSkill.duration, pSkill.duration_max, nLevel, SKILL_MAX_LEVEL);
		float fValue1 = getLevelValue(pSkill.param_01_set, pSkill.param_01_max, nLevel, SKILL_MAX_LEVEL);
		float fValue2 = getLevelValue(pSkill.param_02_set, pSkill.param_02_max, nLevel, SKILL_MAX_LEVEL);
		float fValue3 = getLevelValue(pSkill.param_03_set, pSkill.param_03_max, nLevel, SKILL_MAX_LEVEL);

		List<SummonObj> Targets = new List<SummonObj>();
		string strTarget = ( pSkill.target_type == null ) ? string.Empty : pSkill.target_type.ToLower();
		float fX = ( pOwner != null ) ? pOwner.position.x : 0.0f;
		switch( strTarget )
		{
		case "self":
			AddUnit(Targets, FindUnit(getSide(Owner), nOwnIdx, Owner == eSummonType._MAIN_L || Owner == eSummonType._MAIN_R));
			break;
		case "aoe":
			Targets.AddRange(getInRange(Side, fX, fRange));
			break;
		case "all":
			Targets.AddRange(getUnits(Side));
			break;
		default:
			// The victim of the attack, else the unit nearest to the owner.
			SummonObj pTarget = ( Side == getOpposite(Owner) ) ? FindUnit(Side, nVictim, false) : null;
			if( pTarget == null )
				pTarget = getNearest(Side, fX);
			if( pTarget == null && Side == getOpposite(Owner) )
				pTarget = getMain(Side);
			AddUnit(Targets, pTarget);
			break;
		}

		// A passive skill's buff stays until the battle ends.
		if( strAction != "dot" && strAction != "hot" && getClassType(pSkill) == "passive" )
			fDuration = 0;

		Apply(Targets, Side, strAction, fValue1, fValue2, fValue3, pSkill.bufficon_id, fDuration, (int)pSkill.hit_fx, false);
	}

	//////////////////Targets//////////////////

	/// <summary>
	/// The kind of a skill: passive (laid once, and again by ActiveAura), summon (fired when the
	/// unit enters) or active (fired by the unit's skill animation after enough attacks).
	/// </summary>
	public static string getClassType(Skill_Data_Param pSkill)
	{
		if( pSkill == null )
			return string.Empty;
		string strJob = ( pSkill.job_type == null ) ? string.Empty : pSkill.job_type.ToLower();
		if( strJob == "passive" || strJob == "active" || strJob == "summon" )
			return strJob;
		string strAction = ( pSkill.action_type == null ) ? string.Empty : pSkill.action_type.ToLower();
		if( strAction == "passive" || strAction == "active" || strAction == "summon" )
			return strAction;
		// Lrig skills (17xxxxx) are auras; sign skills fire from attacks.
		return ( pSkill.skill_id / 100000 == 17 ) ? "passive" : "active";
	}

	protected static string getAction(string strAction, int nBuffID)
	{
		string strLower = ( strAction == null ) ? string.Empty : strAction.ToLower();
		switch( strLower )
		{
		case "damage":
		case "fixdamage":
		case "heal":
		case "dot":
		case "hot":
			return strLower;
		}
		return ( nBuffID != 0 ) ? "buff" : "damage";
	}

	protected static string getAlly(string strAlly, string strAction)
	{
		string strLower = ( strAlly == null ) ? string.Empty : strAlly.ToLower();
		if( strLower == "ally" || strLower == "enemy" )
			return strLower;
		return ( strAction == "damage" || strAction == "fixdamage" || strAction == "dot" ) ? "enemy" : "ally";
	}

	protected static eSummonType getSide(eSummonType Type)
	{
		if( Type == eSummonType._SUMMON_R || Type == eSummonType._MAIN_R )
			return eSummonType._SUMMON_R;
		return eSummonType._SUMMON_L;
	}

	protected static eSummonType getOpposite(eSummonType Type)
	{
		return ( getSide(Type) == eSummonType._SUMMON_L ) ? eSummonType._SUMMON_R : eSummonType._SUMMON_L;
	}

	protected static List<SummonObj> getUnits(eSummonType Side)
	{
		if( getSide(Side) == eSummonType._SUMMON_L )
			return SelectorData.InGameData._Summon;
		return SelectorData.InGameData._Enemy;
	}

	protected static SummonObj getMain(eSummonType Side)
	{
		if( getSide(Side) == eSummonType._SUMMON_L )
			return SelectorData.InGameData._MainSummon;
		return SelectorData.InGameData._MainEnemy;
	}

	protected static SummonObj FindUnit(eSummonType Side, int nOwnIdx, bool bMain)
	{
		if( bMain )
			return getMain(Side);
		foreach( SummonObj pUnit in getUnits(Side) )
		{
			if( pUnit.getOwnIdx() == nOwnIdx )
				return pUnit;
		}
		return null;
	}

	protected static SummonObj getNearest(eSummonType Side, float fX)
	{
		SummonObj pNearest = null;
		float fDistance = float.MaxValue;
		foreach( SummonObj pUnit in getUnits(Side) )
		{
			if( pUnit.getObj() == null || pUnit.getState() == eMotion.DIE )
				continue;
			float fDis = Mathf.Abs(pUnit.getPosition().x - fX);
			if( fDis < fDistance )
			{
				fDistance = fDis;
				pNearest = pUnit;
			}
		}
		return pNearest;
	}

	/// <summary>
	/// Units whose x lies within fRange of fX, in world units (the battle field is in pixels).
	/// </summary>
	protected static List<SummonObj> getInRange(eSummonType Side, float fX, float fRange)
	{
		List<SummonObj> Result = new List<SummonObj>();
		foreach( SummonObj pUnit in getUnits(Side) )
		{
			if( pUnit.getObj() != null && Mathf.Abs(pUnit.getPosition().x - fX) <= fRange )
				Result.Add(pUnit);
		}
		return Result;
	}

	protected static void AddUnit(List<SummonObj> Targets, SummonObj pUnit)
	{
		if( pUnit != null && pUnit.getObj() != null && pUnit.getState() != eMotion.DIE )
			Targets.Add(pUnit);
	}

	/// <summary>
	/// Level 1 takes fSet, nMaxLevel takes fMax, the levels between a straight share.
	/// </summary>
	protected static float getLevelValue(float fSet, float fMax, int nLevel, int nMaxLevel)
	{
		if( nMaxLevel <= 1 || fMax == 0 )
			return fSet;
		float fRate = Mathf.Clamp01((float)(nLevel - 1) / (float)(nMaxLevel - 1));
		return fSet + (fMax - fSet) * fRate;
	}

	//////////////////Actions//////////////////

	protected void Apply(List<SummonObj> Targets, eSummonType Side, string strAction, float fValue1, float fValue2, float fValue3, int nBuffID, float fDuration, int nHitEff, bool bSpell)
	{
		switch( strAction )
		{
		case "damage":
			foreach( SummonObj pUnit in Targets )
			{
				if( bSpell )
					pUnit.SpellDamage(fValue1, nHitEff);
				else
					pUnit.Damage(fValue1, nHitEff);
			}
			RemoveDead(Side);
			break;
		case "fixdamage":
			foreach( SummonObj pUnit in Targets )
				pUnit.SpellFixedDamage(fValue1, nHitEff);
			RemoveDead(Side);
			break;
		case "heal":
			foreach( SummonObj pUnit in Targets )
			{
				pUnit.Heal(fValue1);
				pUnit.SpellTargetEff(nHitEff, 1.0f);
			}
			break;
		case "dot":
		case "hot":
			StartCoroutine(TickAction(new List<SummonObj>(Targets), Side, strAction == "dot", fValue1, fDuration, nHitEff));
			break;
		default:
			foreach( SummonObj pUnit in Targets )
			{
				BuffData pBuff = new BuffData();
				pBuff.nBuffID = nBuffID;
				pBuff.nIconIdx = nBuffID;
				pBuff.fDuration = fDuration;
				pBuff.fValue1 = fValue1;
				pBuff.fValue2 = fValue2;
				pBuff.fValue3 = fValue3;
				pUnit.SetBuff(pBuff);
				pUnit.SpellTargetEff(nHitEff, fDuration > 0 ? fDuration : 2.0f);
			}
			break;
		}
	}

	/// <summary>
	/// One hit a tick, for at least one tick; ticks wait while the battle is paused.
	/// </summary>
	IEnumerator TickAction(List<SummonObj> Targets, eSummonType Side, bool bDamage, float fValue, float fDuration, int nHitEff)
	{
		int nTicks = Mathf.Max(1, (int)(fDuration / _fTickTime));
		for( int i = 0; i < nTicks; i++ )
		{
			foreach( SummonObj pUnit in Targets )
			{
				if( pUnit.getObj() == null || pUnit.getState() == eMotion.DIE )
					continue;
				if( bDamage )
					pUnit.SpellBasicDamage(fValue, nHitEff);
				else
					pUnit.Heal(fValue);
			}
			if( bDamage )
				RemoveDead(Side);

			float fWait = 0.0f;
			while( fWait < _fTickTime )
			{
				if( !SelectorData.InGameData._bGamePause )
					fWait += Time.deltaTime;
				yield return null;
			}
		}
	}

	/// <summary>
	/// Spell and skill damage does not kill by itself, so the units at no hp die here.
	/// </summary>
	protected static void RemoveDead(eSummonType Side)
	{
		List<SummonObj> Units = getUnits(Side);
		for( int i = Units.Count - 1; i >= 0; i-- )
		{
			if( Units[i].getHp() <= 0 )
			{
				Units[i].Die();
				Units.RemoveAt(i);
			}
		}
	}
}
