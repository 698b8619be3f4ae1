/*
 * Treats every ParticleSystem under the object, including inactive ones, as one effect that can be
 * played, stopped, paused, rescaled and sorted together. Awake gathers the systems and the longest
 * delay plus duration. OnEnable plays the configured audio clip. When _IgnoreTimeScale is set,
 * Update advances the particles by real time each frame.
 */
using UnityEngine;

public class CommonEffect : MonoBehaviour 
{
	public ParticleScaler	_ParticleScaler;
	public string 			_strEffectCode;
	public string 			_strAudioClip;
	public bool 			_IgnoreTimeScale;

	float					m_duration;
	ParticleSystem[] 		m_particles;

	void Awake()
	{
		m_particles = gameObject.GetComponentsInChildren<ParticleSystem>( true );

		m_duration = 0;
		foreach( var p in m_particles )
		{
			// Duration is the latest end among the systems: delays 0.5 and 0 with durations 1 and
			// 2 give max(1.5, 2) = 2.
			var d = p.startDelay + p.duration;
			if( m_duration < d )
			{
				m_duration = d;
			}
		}
	}

	public float Duration
	{
		get
		{
			return m_duration;
		}
	}

	void OnEnable()
	{
		if( !string.IsNullOrEmpty( _strAudioClip ) )
		{
			AudioController.Play( _strAudioClip );
		}

		// Reset here so the first real-time step after enabling does not include the time spent
		// disabled.
		lastTime = Time.realtimeSinceStartup;
	}

	float lastTime;
	void Update()
	{
		if( !_IgnoreTimeScale )
		{
			return;
		}

		var diff = Time.realtimeSinceStartup - lastTime;
		lastTime = Time.realtimeSinceStartup;

		foreach( var p in m_particles )
		{
			p.Simulate( diff, false, false );
		}
	}

	public void SetScale( float fScale )
	{
		if( _ParticleScaler != null )
		{
			_ParticleScaler.SetScale( fScale );
		}
	}

	public void SetRenderQueue( int rq )
	{
		foreach( var p in m_particles )
		{
			p.renderer.material.renderQueue = rq;
		}
	}
	
	public void Play( bool isClear = true )
	{
		foreach( var p in m_particles )
		{
			p.Stop();

			if( isClear )
			{
				p.Clear();
			}

			p.Play();
		}
	}

	public void Stop( bool isClear = true )
	{
		foreach( var p in m_particles )
		{
			p.Stop();

			if( isClear )
			{
				p.Clear();
			}
		}
	}

	public void Pause()
	{
		foreach( var p in m_particles )
		{
			if( !p.isPaused )
			{
				p.Pause();
			}
		}
	}
}
