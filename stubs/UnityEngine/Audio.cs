// Stand-in for the Unity engine: AudioClip, AudioSource, AudioListener (state only; "playing" runs out by the clock unless looping).
using System;

namespace UnityEngine
{
	public enum AudioType
	{
		UNKNOWN = 0,
		ACC = 1,
		AIFF = 2,
		IT = 10,
		MOD = 12,
		MPEG = 13,
		OGGVORBIS = 14,
		S3M = 17,
		WAV = 20,
		XM = 21
	}

	public sealed class AudioClip : Object
	{
		float[] m_Data;

		public AudioClip() { name = ""; frequency = 44100; channels = 1; }

		public int samples { get; private set; }
		public int frequency { get; private set; }
		public int channels { get; private set; }
		public float length { get { return frequency > 0 ? (float)samples / frequency : 0f; } }
		public bool isReadyToPlay { get { return true; } }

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

		public bool GetData(float[] data, int offsetSamples)
		{
			if (data == null) return false;
			for (int i = 0; i < data.Length; i++)
			{
				int j = offsetSamples * channels + i;
				data[i] = m_Data != null && j < m_Data.Length ? m_Data[j] : 0f;
			}
			return true;
		}
		public bool SetData(float[] data, int offsetSamples)
		{
			if (data == null) return false;
			int need = offsetSamples * channels + data.Length;
			if (m_Data == null || m_Data.Length < need) Array.Resize(ref m_Data, Math.Max(need, samples * channels));
			Array.Copy(data, 0, m_Data, offsetSamples * channels, data.Length);
			return true;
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
		public bool mute { get; set; }
		public bool playOnAwake { get; set; } = true;
		public bool ignoreListenerVolume { get; set; }
		public bool ignoreListenerPause { get; set; }
		public bool bypassEffects { get; set; }
		public int priority { get; set; } = 128;
		public float panLevel { get; set; } = 1f;
		public float pan { get; set; }
		public float spread { get; set; }
		public float dopplerLevel { get; set; } = 1f;
		public float minDistance { get; set; } = 1f;
		public float maxDistance { get; set; } = 500f;
		public AudioRolloffMode rolloffMode { get; set; }
		public int timeSamples { get { return clip != null ? (int)(time * clip.frequency) : 0; } set { if (clip != null && clip.frequency > 0) time = (float)value / clip.frequency; } }

		// Clips played with PlayOneShot, most recent last (for a host or a test that wants to see them).
		public AudioClip lastOneShot { get; private set; }
		public int oneShotCount { get; private set; }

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

		public bool isPlaying
		{
			get
			{
				if (!m_Playing) return false;
				if (loop) return true;
				float len = clip != null ? clip.length : 0f;
				if ((Time.time - m_StartedAt) * Math.Abs(pitch) < len) return true;
				m_Playing = false;
				return false;
			}
		}

		public void Play()
		{
			if (clip == null) return;
			m_Playing = true;
			m_Paused = false;
			m_StartedAt = Time.time;
		}
		public void Play(ulong delay) { Play(); m_StartedAt += delay / 44100f; }
		public void PlayDelayed(float delay) { Play(); m_StartedAt += delay; }
		public void PlayScheduled(double time) { Play(); }
		public void SetScheduledStartTime(double time) { }
		public void SetScheduledEndTime(double time) { }
		public void Stop() { m_Playing = false; m_Paused = false; }
		public void Pause()
		{
			if (!isPlaying) return;
			m_PausedAt = time;
			m_Playing = false;
			m_Paused = true;
		}
		public void UnPause()
		{
			if (!m_Paused) return;
			m_Paused = false;
			m_Playing = true;
			m_StartedAt = Time.time - m_PausedAt / Math.Max(0.0001f, Math.Abs(pitch));
		}
		public void PlayOneShot(AudioClip clip) { PlayOneShot(clip, 1f); }
		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
			lastOneShot = clip;
			oneShotCount++;
		}
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { }
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) { }
		public void GetOutputData(float[] samples, int channel) { if (samples != null) Array.Clear(samples, 0, samples.Length); }
		public void GetSpectrumData(float[] samples, int channel, FFTWindow window) { if (samples != null) Array.Clear(samples, 0, samples.Length); }
	}

	public enum FFTWindow
	{
		Rectangular = 0,
		Triangle = 1,
		Hamming = 2,
		Hanning = 3,
		Blackman = 4,
		BlackmanHarris = 5
	}

	public sealed class AudioListener : Behaviour
	{
		public static float volume { get; set; } = 1f;
		public static bool pause { get; set; }
	}
}
