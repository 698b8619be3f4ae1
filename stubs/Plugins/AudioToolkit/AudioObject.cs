// Stand-in for the Audio Toolkit (ClockStone): AudioObject, one playing sound; silent, it runs out by the clock.
using UnityEngine;

public class AudioObject : MonoBehaviour
{
	public delegate void AudioEventDelegate (AudioObject audioObject);

	/// <summary>Called once when a non-looping sound has played to its end.</summary>
	public AudioEventDelegate completelyPlayedDelegate;

	[System.NonSerialized] internal string _audioID = "";
	[System.NonSerialized] internal AudioItem _audioItem;

	[System.NonSerialized] float _time = 0f;
	[System.NonSerialized] float _delay = 0f;
	[System.NonSerialized] bool _playing = false;
	[System.NonSerialized] bool _destroyed = false;

	[System.NonSerialized] float _fadeFrom = 1f;
	[System.NonSerialized] float _fadeTo = 1f;
	[System.NonSerialized] float _fadeLength = 0f;
	[System.NonSerialized] float _fadeTime = 0f;

	public string audioID { get { return _audioID; } }

	/// <summary>Length of the clip in seconds (0 without a clip).</summary>
	public float clipLength { get { return _audioItem != null ? _audioItem.ClipLength : 0f; } }

	public bool isLooping
	{
		get { return _audioItem != null && _audioItem.Loop != AudioItem.LoopMode.DoNotLoop; }
	}

	internal void _Start (float delay)
	{
		_delay = delay;
		_time = 0f;
		_playing = true;
	}

	public bool IsPlaying () { return _playing && !_destroyed; }

	/// <summary>Starts at volume 0 and rises to full over the time.</summary>
	public void FadeIn (float fadeInTime)
	{
		_fadeFrom = 0f;
		_fadeTo = 1f;
		_fadeLength = fadeInTime;
		_fadeTime = 0f;
	}

	/// <summary>Stops at once. A stopped object is destroyed.</summary>
	public void Stop ()
	{
		_playing = false;
		DestroyAudioObject();
	}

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
		if (!_playing || _destroyed) return;

		float scale = Time.timeScale;
		float delta = scale > 0f ? Time.deltaTime / scale : 0f;

		if (_fadeLength > 0f && _fadeTime < _fadeLength) _fadeTime += delta;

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
