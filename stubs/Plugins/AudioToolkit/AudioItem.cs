// Stand-in for the Audio Toolkit (ClockStone): AudioItem and AudioSubItem, a named sound of a category and its clips.
using System;
using UnityEngine;

[Serializable]
public class AudioItem
{
	public enum LoopMode
	{
		DoNotLoop = 0,
		LoopSubitem = 1,
		LoopSequence = 2,
	}

	/// <summary>The audio ID that Play and PlayMusic take.</summary>
	public string Name;
	public LoopMode Loop = LoopMode.DoNotLoop;
	public float Delay = 0f;
	public AudioSubItem[] subItems;

	/// <summary>Length of the first clip in seconds (0 when there is none).</summary>
	internal float ClipLength
	{
		get
		{
			if (subItems == null) return 0f;
			foreach (AudioSubItem s in subItems)
				if (s != null && s.Clip != null) return s.Clip.length;
			return 0f;
		}
	}
}

[Serializable]
public class AudioSubItem
{
	public AudioClip Clip;
}
