using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The buffs on one unit, or on the player's side for InGameData._Buff. Each BuffData names a
/// Buff_Data row by nBuffID: its kind picks the query it changes and the type "debuff" turns the
/// value into a loss. fValue1 is a percent for the rate kinds (attack, defence, speed, attspeed,
/// cridamage, fortune, auracost, aurawp, auraarts, double) and a flat amount for the others
/// (critical, auralevel, enagate, firearmor, rebellious). The flag kinds are stun, dontmove,
/// antispell, invisible, invincible and holly. A buff with fDuration 0 lasts until ClearBuff.
/// </summary>
public class Buff : MonoBehaviour
{
	static Dictionary<int, Buff_Data_Param> s_Params = new Dictionary<int, Buff_Data_Param>();

	List<BuffData> _BuffList = new List<BuffData>();
	bool _bDontMove = false;

	//////////////////Buff List//////////////////

	public void SetBuff(BuffData pBuff)
	{
		if( pBuff == null )
			return;

		// The same buff again restarts it with the new values instead of stacking.
		for( int i = _BuffList.Count - 1; i >= 0; i-- )
		{
			if( _BuffList[i].nBuffID == pBuff.nBuffID )
				_BuffList.RemoveAt(i);
		}
		pBuff.fTime = 0.0f;
		_BuffList.Add(pBuff);

		if( getKind(pBuff) == "dontmove" )
			_bDontMove = true;
	}

	public void ClearBuff()
	{
		_BuffList.Clear();
		_bDontMove = false;
	}

	/// <summary>
	/// Called once a frame by the owner. Time stands still while the battle is paused.
	/// </summary>
	public void BuffUpdate()
	{
		if( SelectorData.InGameData._bGamePause )
			return;

		for( int i = _BuffList.Count - 1; i >= 0; i-- )
		{
			BuffData pBuff = _BuffList[i];
			pBuff.fTime += Time.deltaTime;
			if( pBuff.fDuration > 0 && pBuff.fTime >= pBuff.fDuration )
				_BuffList.RemoveAt(i);
		}
	}

	public void setDontMove(bool bDontMove)
	{
		_bDontMove = bDontMove;
		// The one-shot buff is used up with the flag.
		if( !bDontMove )
			_BuffList.RemoveAll(rhs => getKind(rhs) == "dontmove");
	}

	//////////////////Stats//////////////////

	public float getAttack(float fAttack)		{ return Rate(fAttack, "attack"); }
	public float getDeffence(float fDef)		{ return Rate(fDef, "defence"); }
	public float getSpeed(float fSpeed)			{ return Rate(fSpeed, "speed"); }
	public float getAuraWP(float fWP)			{ return Rate(fWP, "aurawp"); }
	public float getAuraArts(float fArts)		{ return Rate(fArts, "auraarts"); }

	/// <summary>
	/// fAttSpeed is the time between attacks, so a faster attack divides it.
	/// </summary>
	public float getAttSpeed(float fAttSpeed)
	{
		float fRate = 1.0f + Sum("attspeed") * 0.01f;
		if( fRate < 0.1f )
			fRate = 0.1f;
		return fAttSpeed / fRate;
	}

	/// <summary>
	/// Rolls a critical hit: the unit's chance in percent plus the critical buffs.
	/// </summary>
	public bool getCritical(float fChance)
	{
		return Random.Range(0.0f, 100.0f) < fChance + Sum("critical");
	}

	/// <summary>
	/// A critical hit does one and a half times the attack, more with cridamage buffs.
	/// </summary>
	public float getCriDamage(float fAttack)
	{
		return fAttack * (1.5f + Sum("cridamage") * 0.01f);
	}

	/// <summary>
	/// Cost rates lower the cost: auracost 20 makes a cost of 100 into 80.
	/// </summary>
	public float getAuraCost(float fCost)
	{
		return Reduce(fCost, Sum("auracost"));
	}

	public float getConvertFortune(int nCost)
	{
		return Reduce(nCost, Sum("fortune"));
	}

	public int getAuraLevel()
	{
		return (int)Sum("auralevel");
	}

	public float getEnaGateValue()		{ return Sum("enagate"); }
	public float getFireArmorValue()	{ return Sum("firearmor"); }
	public float getRebelliousValue()	{ return Sum("rebellious"); }

	//////////////////Flags//////////////////

	/// <summary>
	/// A stunned unit may not move or attack.
	/// </summary>
	public bool IsBuffAction()		{ return !Has("stun"); }
	public bool IsDontMove()		{ return _bDontMove; }
	public bool IsAntiSpell()		{ return Has("antispell"); }
	public bool IsInvisibleAura()	{ return Has("invisible"); }
	public bool IsInvincibleCard()	{ return Has("invincible"); }
	public bool IsFortune()			{ return Has("fortune"); }
	public bool IsHollyAttack()		{ return Has("holly"); }
	public bool IsEnaGate()			{ return Has("enagate"); }
	public bool IsFireArmor()		{ return Has("firearmor"); }
	public bool IsRebellious()		{ return Has("rebellious"); }

	/// <summary>
	/// The double kind is the chance in percent of a second hit.
	/// </summary>
	public bool IsDoubleAtt()
	{
		if( !Has("double") )
			return false;
		return Random.Range(0.0f, 100.0f) < Sum("double");
	}

	//////////////////Data//////////////////

	float Rate(float fValue, string strKind)
	{
		float fResult = fValue * (1.0f + Sum(strKind) * 0.01f);
		if( fResult < 0 )
			fResult = 0;
		return fResult;
	}

	float Reduce(float fValue, float fPercent)
	{
		float fResult = fValue * (1.0f - fPercent * 0.01f);
		if( fResult < 0 )
			fResult = 0;
		return fResult;
	}

	bool Has(string strKind)
	{
		foreach( BuffData pBuff in _BuffList )
		{
			if( getKind(pBuff) == strKind )
				return true;
		}
		return false;
	}

	float Sum(string strKind)
	{
		float fSum = 0;
		foreach( BuffData pBuff in _BuffList )
		{
			if( getKind(pBuff) != strKind )
				continue;
			Buff_Data_Param pParam = getParam(pBuff.nBuffID);
			if( pParam != null && pParam.type != null && pParam.type.ToLower() == "debuff" )
				fSum -= pBuff.fValue1;
			else
				fSum += pBuff.fValue1;
		}
		return fSum;
	}

	static string getKind(BuffData pBuff)
	{
		Buff_Data_Param pParam = getParam(pBuff.nBuffID);
		if( pParam == null || pParam.kind == null )
			return string.Empty;
		return pParam.kind.ToLower();
	}

	static Buff_Data_Param getParam(int nBuffID)
	{
		Buff_Data_Param pParam;
		if( !s_Params.TryGetValue(nBuffID, out pParam) )
		{
			pParam = SelectorDB.Instance.GetParam<Buff_Data_Param>(nBuffID);
			// A missing row is not cached, so a table loaded later is still read.
			if( pParam != null )
				s_Params[nBuffID] = pParam;
		}
		return pParam;
	}
}
