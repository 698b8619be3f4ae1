// Stand-in for the Unity engine: ParticleSystem (state; "playing" runs out by the clock for a system that does not loop).
using System;

namespace UnityEngine
{
	public sealed class ParticleSystem : Component
	{
		bool m_Playing;
		bool m_Paused;
		float m_StartedAt;
		float m_PausedTime;

		public float duration { get; set; } = 5f;
		public bool loop { get; set; } = true;
		public float startDelay { get; set; }
		public float startLifetime { get; set; } = 5f;
		public float startSize { get; set; } = 1f;
		public float playbackSpeed { get; set; } = 1f;
		public float time { get; set; }

		public bool isPaused { get { return m_Paused; } }
		public bool isPlaying
		{
			get
			{
				if (!m_Playing) return false;
				if (loop) return true;
				float elapsed = (Time.time - m_StartedAt) * playbackSpeed;
				if (elapsed < startDelay + duration + startLifetime) return true;
				m_Playing = false;
				return false;
			}
		}

		ParticleSystem[] Systems(bool withChildren)
		{
			if (!withChildren) return new ParticleSystem[] { this };
			return GetComponentsInChildren<ParticleSystem>(true);
		}

		public void Play() { Play(true); }
		public void Play(bool withChildren)
		{
			foreach (ParticleSystem ps in Systems(withChildren))
			{
				if (ps.m_Paused) { ps.m_StartedAt = Time.time - ps.m_PausedTime; ps.m_Paused = false; ps.m_Playing = true; continue; }
				if (ps.isPlaying) continue;
				ps.m_Playing = true;
				ps.m_StartedAt = Time.time;
				ps.time = 0f;
			}
		}
		public void Stop() { Stop(true); }
		public void Stop(bool withChildren)
		{
			foreach (ParticleSystem ps in Systems(withChildren)) { ps.m_Playing = false; ps.m_Paused = false; }
		}
		public void Pause() { Pause(true); }
		public void Pause(bool withChildren)
		{
			foreach (ParticleSystem ps in Systems(withChildren))
			{
				if (!ps.isPlaying) continue;
				ps.m_PausedTime = Time.time - ps.m_StartedAt;
				ps.m_Playing = false;
				ps.m_Paused = true;
			}
		}
		/// <summary>
		/// Both Clear overloads do nothing in this stub, so state and time stay as they were; Unity
		/// removes all live particles from the system.
		/// </summary>
		public void Clear() { }
		public void Clear(bool withChildren) { }
		public void Simulate(float t, bool withChildren, bool restart)
		{
			foreach (ParticleSystem ps in Systems(withChildren))
			{
				ps.time = restart ? t : ps.time + t;
				ps.m_Paused = true;
				ps.m_Playing = false;
				ps.m_PausedTime = ps.time;
			}
		}
	}
}
