/*
 * Fades the material's _TintColor from its value at DoEnter to a target color over a set time. Set
 * must run before DoEnter.
 */
using UnityEngine;

public class BEColorChange : BgEffectBase{

	public Color m_crOri;
	public Color m_crTarget;

	public void Set( Material _material, Color to, float _blandTime, System.Action action )
	{
		m_duration = _blandTime;
		m_material = _material;
		m_crTarget = to;
		m_action = action;
	}

	public override void DoEnter()
	{
		m_elapsedTime = 0f;
		// The start color is read here, so a fade that restarts mid-way continues from the current
		// tint.
		m_crOri = m_material.GetColor( "_TintColor" );
	}

	public override bool DoUpdate( float elapsedTime )
	{
		bool result = base.DoUpdate( elapsedTime );

		m_material.SetColor( "_TintColor", Color.Lerp( m_crOri, m_crTarget, m_elapsedTime / m_duration ) );

		return result;
	}

	public override void DoExit()
	{
		// The final frame can stop short of full progress, so the exact target is written here.
		m_material.SetColor( "_TintColor", m_crTarget );
		base.DoExit();
	}
}
