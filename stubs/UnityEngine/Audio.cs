// Stand-in for the Unity engine: AudioClip, AudioSource (state only; "playing" runs out by the clock unless looping).
using System;

namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
		public AudioClip() { name = ""; frequency = 44100; channels = 1; }

		public int samples { get; private set; }
		public int frequency { get; private set; }
		public int channels { get; private set; }
		public float length { get { return frequency > 0 ? (float)samples / frequency : 0f; } }

		/// <summary>
		/// Here both _3D and stream are ignored and no sample data is kept, only the counts that
		/// length comes from; for example 88200 samples at 44100 give a length of 2 seconds.
		/// </summary>
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool _3D, bool stream)
		{
			AudioClip c = new AudioClip();
			c.name = name;
			c.samples = lengthSamples;
			c.channels = channels;
			c.frequency = frequency;
			return c;
		}
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return Create(name, lengthSamples, channels, frequency, false, stream);
		}
		// A blank clip of the given length in seconds (for placeholders).
		public static AudioClip CreateBlank(string name, float seconds)
		{
			return Create(name, (int)(seconds * 44100), 1, 44100, false, false);
		}
	}

	public sealed class AudioSource : Behaviour
	{
		bool m_Playing;
		bool m_Paused;
		float m_StartedAt;
		float m_PausedAt;

		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public float pitch { get; set; } = 1f;
		public bool loop { get; set; }
		public int priority { get; set; } = 128;

		public float time
		{
			get
			{
				if (m_Paused) return m_PausedAt;
				if (!m_Playing) return 0f;
				float t = (Time.time - m_StartedAt) * Math.Abs(pitch);
				float len = clip != null ? clip.length : 0f;
				return loop && len > 0f ? t % len : t;
			}
			set { m_StartedAt = Time.time - value / Math.Max(0.0001f, Math.Abs(pitch)); if (m_Paused) m_PausedAt = value; }
		}

		public void Play()
		{
			if (clip == null) return;
			m_Playing = true;
			m_Paused = false;
			m_StartedAt = Time.time;
		}
		public void Stop() { m_Playing = false; m_Paused = false; }
	}
}
