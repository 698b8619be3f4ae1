/*
 * Scales the start size of every child ParticleSystem relative to the sizes captured on the first
 * Awake. SetScale runs Awake itself if needed, clears the particles and multiplies each stored
 * size; for example, 0.2 at scale 2 gives 0.4. Reset restores the stored sizes, and with
 * isAutoDestroy set the component removes itself on disable.
 */
using UnityEngine;

public class ParticleScaler : MonoBehaviour
{
	public bool isAutoDestroy;

	bool m_Awaked = false;
	ParticleSystem[] m_ps;
	float[] m_oriScales;

	void Awake()
	{
		if( m_Awaked )
		{
			return;
		}

		m_ps = gameObject.GetComponentsInChildren<ParticleSystem>( true );

		m_oriScales = new float[ m_ps.Length ];
		for( int i = 0; i < m_ps.Length; i++ )
		{
			m_oriScales[ i ] = m_ps[ i ].startSize;
		}

		m_Awaked = true;
	}

	public void SetScale( float scale )
	{
		if( !m_Awaked )
		{
			Awake();
		}
		for( int i = 0; i < m_ps.Length; i++ )
		{
			m_ps[ i ].Clear();
			m_ps[ i ].startSize = m_oriScales[ i ] * scale;
		}
	}

	public void Reset()
	{
		if( !m_Awaked )
		{
			return;
		}

		for( int i = 0; i < m_ps.Length; i++ )
		{
			m_ps[ i ].startSize = m_oriScales[ i ];
		}
	}

	void OnDestroy()
	{
	}

	void OnDisable()
	{
		if(isAutoDestroy)
			Destroy( this );
	}
}
