// Stand-in for the Audio Toolkit (ClockStone): AudioCategory, a named group of audio items with a volume.
using System;
using UnityEngine;

[Serializable]
public class AudioCategory
{
	public string Name;
	public AudioItem[] AudioItems;

	[SerializeField] float _volume = 1f;

	/// <summary>The category's volume, 0..1.</summary>
	public float Volume
	{
		get { return _volume; }
		set { _volume = value; }
	}
}
