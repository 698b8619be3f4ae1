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
		PlaySequenceAndLoopLast = 4,
		IntroLoopOutroSequence = 5,
	}

	/// <summary>The audio ID that Play and PlayMusic take.</summary>
	public string Name;
	public LoopMode Loop = LoopMode.DoNotLoop;
	public int loopSequenceCount = 0;
	public float loopSequenceOverlap = 0f;
	public float loopSequenceRandomDelay = 0f;
	public int MaxInstanceCount = 0;
	public bool DestroyOnLoad = true;
	public float Volume = 1f;
	public float Delay = 0f;
	public float MinTimeBetweenPlayCalls = 0.1f;
	public AudioSubItem[] subItems;

	[NonSerialized] internal AudioCategory _category;

	public AudioCategory category { get { return _category; } }

	public AudioItem () { }

	public AudioItem (AudioItem orig)
	{
		Name = orig.Name;
		Loop = orig.Loop;
		loopSequenceCount = orig.loopSequenceCount;
		Volume = orig.Volume;
		Delay = orig.Delay;
		DestroyOnLoad = orig.DestroyOnLoad;
		if (orig.subItems != null)
		{
			subItems = new AudioSubItem[orig.subItems.Length];
			for (int i = 0; i < subItems.Length; ++i) subItems[i] = new AudioSubItem(orig.subItems[i], this);
		}
	}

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

public enum AudioSubItemType
{
	Clip,
	Item,
}

[Serializable]
public class AudioSubItem
{
	public AudioSubItemType SubItemType = AudioSubItemType.Clip;
	public float Probability = 1f;
	public bool DisableOtherSubitems = false;
	public string ItemModeAudioID;
	public AudioClip Clip;
	public float Volume = 1f;
	public float PitchShift = 0f;
	public float Pan2D = 0f;
	public float Delay = 0f;
	public float ClipStartTime = 0f;
	public float ClipStopTime = 0f;
	public float FadeIn = 0f;
	public float FadeOut = 0f;

	[NonSerialized] internal AudioItem _item;

	public AudioItem item { get { return _item; } }

	public AudioSubItem () { }

	public AudioSubItem (AudioSubItem orig, AudioItem item)
	{
		SubItemType = orig.SubItemType;
		Clip = orig.Clip;
		ItemModeAudioID = orig.ItemModeAudioID;
		Volume = orig.Volume;
		Delay = orig.Delay;
		FadeIn = orig.FadeIn;
		FadeOut = orig.FadeOut;
		_item = item;
	}

	public override string ToString ()
	{
		return SubItemType == AudioSubItemType.Clip ? "CLIP: " + (Clip != null ? Clip.name : "") : "ITEM: " + ItemModeAudioID;
	}
}
