using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// A spell or arts card in play (the view Prefabs/CardSpell): CardObj places it under EffectObj
/// at the drop point and calls ActiveSpell. SummonType is the side it lands on, _SUMMON_L the
/// player's. It shows the cast effect, waits the card's delay, deals the action and removes
/// itself once done.
/// </summary>
public class Spell_Common : Skill_Base
{
	public void ActiveSpell(SelectorData.stSpellData stSpell)
	{
		CardSpell_Data_Param pSpell = SelectorDB.Instance.GetParam<CardSpell_Data_Param>(stSpell.nID, 0);
		if( pSpell == null )
		{
			SelectorLog.Instance.DebugErrorLog("Spell Data Load Fail: " + stSpell.nID.ToString());
			Destroy(gameObject);
			return;
		}

		if( pSpell.cast_fx != 0 )
		{
			UnitLoader.Instance.ShowEffect(pSpell.cast_fx, gameObject, transform.position, stSpell.SummonType == eSummonType._SUMMON_R);
		}
		StartCoroutine(CastSpell(pSpell, stSpell));
	}

	IEnumerator CastSpell(CardSpell_Data_Param pSpell, SelectorData.stSpellData stSpell)
	{
		float fWait = 0.0f;
		while( fWait < pSpell.delay )
		{
			if( !SelectorData.InGameData._bGamePause )
				fWait += Time.deltaTime;
			yield return null;
		}

		int nLevel = Mathf.Max(1, stSpell.nLevel);
		float fRange = getLevelValue(pSpell.range, pSpell.range_max, nLevel, stSpell.nMaxLevel);
		float fDuration = getLevelValue(pSpell.duration, pSpell.duration_max, nLevel, stSpell.nMaxLevel);
		float fValue1 = getLevelValue(pSpell.param_01_set, pSpell.param_01_max, nLevel, stSpell.nMaxLevel);
		float fValue2 = getLevelValue(pSpell.param_02_set, pSpell.param_02_max, nLevel, stSpell.nMaxLevel);
		float fValue3 = getLevelValue(pSpell.param_03_set, pSpell.param_03_max, nLevel, stSpell.nMaxLevel);

		eSummonType Side = getSide(stSpell.SummonType);
		List<SummonObj> Targets = getTargets(Side, stSpell.strTarget, stSpell.v3Pos, fRange, pSpell.max_hit);

		// The hover marks of the drag have been read; none stays armed for the next card.
		foreach( SummonObj pUnit in getUnits(Side) )
		{
			pUnit.setSpellOver(pSpell.elemetal, false);
		}

		string strAction = getAction(stSpell.strAction, pSpell.bufficon_id);
		Apply(Targets, Side, strAction, fValue1, fValue2, fValue3, pSpell.bufficon_id, fDuration, pSpell.hit_fx, true);

		SelectorLog.Instance.DebugLog("Spell " + stSpell.nID.ToString() + " " + strAction + " on " + Targets.Count.ToString() + " units");

		// Over-time spells live as long as their ticks; the rest stay for the cast effect.
		float fLife = ( strAction == "dot" || strAction == "hot" ) ? Mathf.Max(fDuration, _fTickTime) + 0.5f : 3.0f;
		Destroy(gameObject, fLife);
	}

	/// <summary>
	/// target: the unit the drag marked, else the one nearest the drop point; aoe: the units within
	/// range of the drop point on x; all: every unit of the side. max_hit above 0 caps the count,
	/// nearest first.
	/// </summary>
	List<SummonObj> getTargets(eSummonType Side, string strTarget, Vector3 v3Pos, float fRange, int nMaxHit)
	{
		List<SummonObj> Targets = new List<SummonObj>();
		string strLower = ( strTarget == null ) ? string.Empty : strTarget.ToLower();
		switch( strLower )
		{
		case "aoe":
			Targets.AddRange(getInRange(Side, v3Pos.x, fRange));
			break;
		case "all":
			Targets.AddRange(getUnits(Side));
			break;
		default:
			foreach( SummonObj pUnit in getUnits(Side) )
			{
				if( pUnit.getSpellOver() )
				{
					AddUnit(Targets, pUnit);
					break;
				}
			}
			if( Targets.Count == 0 )
				AddUnit(Targets, getNearest(Side, v3Pos.x));
			break;
		}

		Targets.RemoveAll(rhs => rhs.getObj() == null || rhs.getState() == eMotion.DIE);
		if( nMaxHit > 0 && Targets.Count > nMaxHit )
		{
			Targets.Sort((a, b) => Mathf.Abs(a.getPosition().x - v3Pos.x).CompareTo(Mathf.Abs(b.getPosition().x - v3Pos.x)));
			Targets.RemoveRange(nMaxHit, Targets.Count - nMaxHit);
		}
		return Targets;
	}
}
