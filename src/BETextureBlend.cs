/*
 * Cross-fades the material from its current texture to a new one by raising _BlendDelta from 0 to
 * 1 over the blend time. DoExit leaves the blend at 1.
 */
using UnityEngine;

public class BETextureBlend : BgEffectBase {

	public Texture m_texOri;
	public Texture m_texTarget;

	public void Set( Material _material, Texture _texTarget, float _blandTime, System.Action action )
	{
		m_duration = _blandTime;
		m_material = _material;
		m_texTarget = _texTarget;
		m_action = action;
	}

	public override void DoEnter()
	{
		m_elapsedTime = 0f;
		m_texOri = m_material.GetTexture( "_SubTex" );

		// The previous target, fully shown after the last blend, becomes the base. If none was
		// set, _MainTex is left as it is.
		if( m_texOri != null )
		{
			m_material.SetTexture( "_MainTex", m_texOri );
		}
		m_material.SetTexture( "_SubTex", m_texTarget );

		m_material.SetFloat( "_BlendDelta", 0f );
	}

	public override bool DoUpdate( float elapsedTime )
	{
		bool result = base.DoUpdate( elapsedTime );

		m_material.SetFloat( "_BlendDelta", m_elapsedTime / m_duration );

		return result;
	}

	public override void DoExit()
	{
		m_material.SetFloat( "_BlendDelta", 1f );
		base.DoExit();
		m_texTarget = null;
	}
}
