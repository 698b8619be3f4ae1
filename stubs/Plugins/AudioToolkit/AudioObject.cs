// Stand-in for the Audio Toolkit (ClockStone): AudioObject, one playing sound; silent, it runs out by the clock.
using UnityEngine;

public class AudioObject : MonoBehaviour
{
	public delegate void AudioEventDelegate (AudioObject audioObject);

	/// <summary>Called once when a non-looping sound has played to its end.</summary>
	public AudioEventDelegate completelyPlayedDelegate;

	[System.NonSerialized] internal string _audioID = "";
	[System.NonSerialized] internal AudioCategory _category;
	[System.NonSerialized] internal AudioItem _audioItem;
	[System.NonSerialized] internal AudioSubItem _subItem;
	[System.NonSerialized] internal bool _isMusic = false;

	[System.NonSerialized] float _volumeItem = 1f;
	[System.NonSerialized] float _volumeExcludingCategory = 1f;
	[System.NonSerialized] float _time = 0f;
	[System.NonSerialized] float _delay = 0f;
	[System.NonSerialized] bool _playing = false;
	[System.NonSerialized] bool _paused = false;
	[System.NonSerialized] bool _destroyed = false;

	[System.NonSerialized] float _fadeFrom = 1f;
	[System.NonSerialized] float _fadeTo = 1f;
	[System.NonSerialized] float _fadeLength = 0f;
	[System.NonSerialized] float _fadeTime = 0f;
	[System.NonSerialized] bool _stopAfterFade = false;

	public string audioID { get { return _audioID; } }

	public AudioCategory category { get { return _category; } }

	public AudioItem audioItem { get { return _audioItem; } }

	public AudioSubItem subItem { get { return _subItem; } }

	public bool isPlayingAsMusic { get { return _isMusic; } }

	/// <summary>Seconds played so far.</summary>
	public float audioTime { get { return _time; } }

	/// <summary>Length of the clip in seconds (0 without a clip).</summary>
	public float clipLength { get { return _audioItem != null ? _audioItem.ClipLength : 0f; } }

	public bool isLooping
	{
		get { return _audioItem != null && _audioItem.Loop != AudioItem.LoopMode.DoNotLoop; }
	}

	/// <summary>Volume of the item times the fade, without the category's volume.</summary>
	public float volumeItem
	{
		get { return _volumeItem; }
		set { _volumeItem = value; }
	}

	/// <summary>The volume it would play at: item volume, fade, category and global volume.</summary>
	public float volumeTotal
	{
		get
		{
			float cat = _category != null ? _category.VolumeTotal : 1f;
			return _volumeItem * _volumeExcludingCategory * FadeFactor * cat * AudioController.GetGlobalVolume();
		}
	}

	public float volume
	{
		get { return _volumeExcludingCategory; }
		set { _volumeExcludingCategory = value; }
	}

	float FadeFactor
	{
		get
		{
			if (_fadeLength <= 0f) return _fadeTo;
			float t = _fadeTime / _fadeLength;
			if (t > 1f) t = 1f;
			return _fadeFrom + (_fadeTo - _fadeFrom) * t;
		}
	}

	internal void _Start (float volume, float delay)
	{
		_volumeItem = _audioItem != null ? _audioItem.Volume : 1f;
		_volumeExcludingCategory = volume;
		_delay = delay;
		_time = 0f;
		_playing = true;
		_paused = false;
	}

	public bool IsPlaying () { return _playing && !_destroyed; }

	public bool IsPaused () { return _paused; }

	public bool IsPaused (bool returnTrueIfStillFadingOut) { return _paused; }

	public void Pause () { Pause(0f); }

	public void Pause (float fadeOutTime)
	{
		if (_playing) _paused = true;
	}

	public void Unpause () { Unpause(0f); }

	public void Unpause (float fadeInTime)
	{
		_paused = false;
	}

	/// <summary>Starts at volume 0 and rises to full over the time.</summary>
	public void FadeIn (float fadeInTime)
	{
		_fadeFrom = 0f;
		_fadeTo = 1f;
		_fadeLength = fadeInTime;
		_fadeTime = 0f;
		_stopAfterFade = false;
	}

	/// <summary>Falls to volume 0 over the time, then stops.</summary>
	public void FadeOut (float fadeOutLength)
	{
		if (fadeOutLength <= 0f)
		{
			Stop();
			return;
		}
		_fadeFrom = FadeFactor;
		_fadeTo = 0f;
		_fadeLength = fadeOutLength;
		_fadeTime = 0f;
		_stopAfterFade = true;
	}

	public void Stop () { Stop(-1f); }

	/// <summary>Stops at once, or after a fade-out when the length is over 0. A stopped object is destroyed.</summary>
	public void Stop (float fadeOutLength)
	{
		if (fadeOutLength > 0f && _playing)
		{
			FadeOut(fadeOutLength);
			return;
		}
		_playing = false;
		DestroyAudioObject();
	}

	public void Stop (float fadeOutLength, float startToFadeTime) { Stop(fadeOutLength); }

	/// <summary>Removes the object without calling completelyPlayedDelegate.</summary>
	public void DestroyAudioObject ()
	{
		if (_destroyed) return;
		_destroyed = true;
		_playing = false;
		AudioController._Unregister(this);
		if (this != null && gameObject != null) Destroy(gameObject);
	}

	void Update ()
	{
		if (!_playing || _paused || _destroyed) return;

		float scale = Time.timeScale;
		float delta = scale > 0f ? Time.deltaTime / scale : 0f;

		if (_fadeLength > 0f && _fadeTime < _fadeLength)
		{
			_fadeTime += delta;
			if (_fadeTime >= _fadeLength && _stopAfterFade)
			{
				_playing = false;
				DestroyAudioObject();
				return;
			}
		}

		if (_delay > 0f)
		{
			_delay -= delta;
			if (_delay > 0f) return;
			delta = -_delay;
			_delay = 0f;
		}

		_time += delta;

		if (!isLooping && _time >= clipLength)
		{
			_playing = false;
			AudioEventDelegate del = completelyPlayedDelegate;
			if (del != null) del(this);
			DestroyAudioObject();
		}
	}

	void OnDestroy ()
	{
		_destroyed = true;
		_playing = false;
		AudioController._Unregister(this);
	}
}
