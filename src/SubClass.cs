using UnityEngine;

/// <summary>
/// A unit's skill (Skill_Data) at its level. The class type says when it fires: passive once at
/// creation (and again through ActiveAura), summon when the unit enters, active on the unit's
/// skill animation after getChargeCount attacks. The effect runs on a Skill_Base under the unit.
/// </summary>
public class SubClass
{
	private Skill_Data_Param	_Skill;
	private int					_nLevel;
	private Transform			_Parent;
	private Skill_Base			_SkillObj;
	private string				_strClassType = string.Empty;

	public void SetSubClass(int nSubClass, int nLevel, Transform pParent)
	{
		_nLevel = nLevel;
		_Parent = pParent;
		_Skill = SelectorDB.Instance.GetParam<Skill_Data_Param>(nSubClass, 0);
		if( _Skill == null )
		{
			// A unit without a skill row still fights; it just never uses a skill.
			SelectorLog.Instance.DebugLog("SubClass has no skill: " + nSubClass.ToString());
			return;
		}
		_strClassType = Skill_Base.getClassType(_Skill);
	}

	public string getClassType()
	{
		return _strClassType;
	}

	/// <summary>
	/// Attacks needed before an active skill; 0 means every attack.
	/// </summary>
	public int getChargeCount()
	{
		if( _Skill == null )
			return 0;
		return _Skill.charge;
	}

	public float getCastFX()
	{
		if( _Skill == null )
			return 0;
		return _Skill.cast_fx;
	}

	public void ActiveSkill(eSummonType SummonType, int nOwnIdx, int nVictim, Vector3 v3)
	{
		if( _Skill == null )
			return;

		if( _SkillObj == null )
		{
			// A skill object from the battle bundles when there is one, else a bare runner.
			_SkillObj = UnitLoader.Instance.LoadSkillObj(_Skill.skill_id.ToString());
			if( _SkillObj == null )
			{
				GameObject pObj = new GameObject(_Skill.skill_id.ToString());
				_SkillObj = pObj.AddComponent<Skill_Base>();
			}
			if( _Parent != null )
			{
				_SkillObj.transform.parent = _Parent;
				_SkillObj.transform.localPosition = Vector3.zero;
			}
		}
		_SkillObj.ActiveSkill(_Skill, _nLevel, SummonType, nOwnIdx, nVictim, _Parent);
	}

	/// <summary>
	/// Ends the skill's running effects with its unit.
	/// </summary>
	public void DestroyObject(float t = 0)
	{
		if( _SkillObj != null )
		{
			Object.DestroyObject(_SkillObj.gameObject, t);
			_SkillObj = null;
		}
	}
}
