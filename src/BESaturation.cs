/*
 * Tweens the material's _Saturation float to a target over a set time. It follows the same Set,
 * DoEnter, DoUpdate and DoExit sequence as the other BgEffectBase effects.
 */
using UnityEngine;

public class BESaturation : BgEffectBase{

	float m_start;
	float m_target;

	public void Set( Material _material, float _target, float _blandTime, System.Action action )
	{
		m_duration = _blandTime;
		m_material = _material;
		m_target = _target;
		m_action = action;
	}

	public override void DoEnter()
	{
		m_elapsedTime = 0f;
		// The start is the complement of the target, e.g. a target of 0.2 starts at 0.8.
		m_start = 1f - m_target;
		m_material.SetFloat( "_Saturation", m_start );
	}

	public override bool DoUpdate( float elapsedTime )
	{
		bool result = base.DoUpdate( elapsedTime );
		m_material.SetFloat( "_Saturation", Mathf.Lerp( m_start, m_target, m_elapsedTime / m_duration ) );

		return result;
	}

	public override void DoExit()
	{
		m_material.SetFloat( "_Saturation", m_target );
		base.DoExit();
	}
}
