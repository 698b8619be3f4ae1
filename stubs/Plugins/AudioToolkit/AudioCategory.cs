// Stand-in for the Audio Toolkit (ClockStone): AudioCategory, a named group of audio items with a volume.
using System;
using UnityEngine;

[Serializable]
public class AudioCategory
{
	public string Name;
	public AudioItem[] AudioItems;
	public GameObject AudioObjectPrefab;
	public string parentCategoryName;

	[SerializeField] float _volume = 1f;

	[NonSerialized] public AudioController audioController;

	public AudioCategory () { }

	public AudioCategory (AudioController audioController) { this.audioController = audioController; }

	/// <summary>The category's volume, 0..1; a playing object's volume follows it.</summary>
	public float Volume
	{
		get { return _volume; }
		set { _volume = value; AudioController._UpdateVolumes(); }
	}

	public AudioCategory parentCategory
	{
		get
		{
			if (string.IsNullOrEmpty(parentCategoryName)) return null;
			return AudioController.GetCategory(parentCategoryName);
		}
		set { parentCategoryName = value != null ? value.Name : null; }
	}

	/// <summary>Volume including the parent categories'.</summary>
	public float VolumeTotal
	{
		get
		{
			AudioCategory p = parentCategory;
			return (p != null && p != this) ? p.VolumeTotal * _volume : _volume;
		}
	}

	internal void _AnalyseAudioItems ()
	{
		if (AudioItems == null) return;
		foreach (AudioItem item in AudioItems)
		{
			if (item == null) continue;
			item._category = this;
			if (item.subItems != null) foreach (AudioSubItem s in item.subItems) if (s != null) s._item = item;
		}
	}

	public void PauseAll () { foreach (AudioObject o in AudioController.GetPlayingAudioObjectsInCategory(Name)) o.Pause(); }

	public void UnpauseAll () { foreach (AudioObject o in AudioController.GetPlayingAudioObjectsInCategory(Name)) o.Unpause(); }

	public void StopAll () { StopAll(-1f); }

	public void StopAll (float fadeOutLength)
	{
		foreach (AudioObject o in AudioController.GetPlayingAudioObjectsInCategory(Name)) o.Stop(fadeOutLength);
	}
}
