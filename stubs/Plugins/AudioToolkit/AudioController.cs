// Stand-in for the Audio Toolkit (ClockStone): AudioController, plays audio IDs by category (silently), keeps what plays and the volumes.
using System.Collections.Generic;
using UnityEngine;

public class AudioController : MonoBehaviour
{
	/// <summary>Categories set on the prefab (each with its items).</summary>
	public AudioCategory[] AudioCategories;

	static AudioController s_instance;
	static readonly List<AudioCategory> s_categories = new List<AudioCategory>();
	static readonly List<AudioObject> s_playing = new List<AudioObject>();
	static AudioObject s_currentMusic;

	/// <summary>The controller: the loaded one, else one made on first use.</summary>
	public static AudioController Instance
	{
		get
		{
			if (s_instance == null)
			{
				s_instance = FindObjectOfType(typeof(AudioController)) as AudioController;
				if (s_instance == null)
				{
					GameObject go = new GameObject("AudioController");
					s_instance = go.AddComponent<AudioController>();
				}
			}
			return s_instance;
		}
	}

	public static bool DoesInstanceExist () { return s_instance != null; }

	protected virtual void Awake ()
	{
		if (s_instance != null && s_instance != this)
		{
			// A controller made on first use gives way to the loaded one.
			AudioController old = s_instance;
			s_instance = this;
			if (old.AudioCategories == null || old.AudioCategories.Length == 0) Destroy(old.gameObject);
		}
		else if (s_instance == null)
		{
			s_instance = this;
		}
		DontDestroyOnLoad(gameObject);
		_RegisterCategories(AudioCategories);
	}

	protected virtual void OnDestroy ()
	{
		if (s_instance == this) s_instance = null;
	}

	void _RegisterCategories (AudioCategory[] categories)
	{
		if (categories == null) return;
		foreach (AudioCategory cat in categories)
		{
			if (cat == null || string.IsNullOrEmpty(cat.Name)) continue;
			AudioCategory existing = GetCategory(cat.Name);
			if (existing == null)
			{
				s_categories.Add(cat);
			}
			else if (cat.AudioItems != null)
			{
				// A category made earlier (by SetCategoryVolume) keeps its volume and takes the items.
				foreach (AudioItem item in cat.AudioItems) if (item != null) AddToCategory(existing, item);
			}
		}
	}

	internal static void _Unregister (AudioObject obj)
	{
		s_playing.Remove(obj);
		if (s_currentMusic == obj) s_currentMusic = null;
	}

	// ---- categories and items ----

	public static AudioCategory GetCategory (string name)
	{
		if (string.IsNullOrEmpty(name)) return null;
		foreach (AudioCategory c in s_categories) if (c.Name == name) return c;
		return null;
	}

	public static AudioCategory NewCategory (string categoryName)
	{
		AudioCategory cat = GetCategory(categoryName);
		if (cat != null) return cat;
		cat = new AudioCategory();
		cat.Name = categoryName;
		cat.AudioItems = new AudioItem[0];
		s_categories.Add(cat);
		return cat;
	}

	/// <summary>Adds an item of that ID with the clip (looping as the item says) to the category.</summary>
	public static AudioItem AddToCategory (AudioCategory category, AudioClip audioClip, string audioID)
	{
		AudioItem item = new AudioItem();
		item.Name = audioID;
		AudioSubItem sub = new AudioSubItem();
		sub.Clip = audioClip;
		item.subItems = new AudioSubItem[] { sub };
		AddToCategory(category, item);
		return item;
	}

	/// <summary>Adds the item to the category, replacing an item of the same ID.</summary>
	public static void AddToCategory (AudioCategory category, AudioItem audioItem)
	{
		if (category == null || audioItem == null) return;
		List<AudioItem> items = new List<AudioItem>();
		if (category.AudioItems != null)
			foreach (AudioItem i in category.AudioItems) if (i != null && i.Name != audioItem.Name) items.Add(i);
		items.Add(audioItem);
		category.AudioItems = items.ToArray();
	}

	public static bool RemoveAudioItem (string audioID)
	{
		foreach (AudioCategory c in s_categories)
		{
			if (c.AudioItems == null) continue;
			List<AudioItem> items = new List<AudioItem>(c.AudioItems);
			int removed = items.RemoveAll(i => i != null && i.Name == audioID);
			if (removed > 0)
			{
				c.AudioItems = items.ToArray();
				return true;
			}
		}
		return false;
	}

	public static bool IsValidAudioID (string audioID) { return GetAudioItem(audioID) != null; }

	public static AudioItem GetAudioItem (string audioID)
	{
		if (string.IsNullOrEmpty(audioID)) return null;
		foreach (AudioCategory c in s_categories)
		{
			if (c.AudioItems == null) continue;
			foreach (AudioItem i in c.AudioItems) if (i != null && i.Name == audioID) return i;
		}
		return null;
	}

	/// <summary>Sets a category's volume (a category of that name is made when there is none).</summary>
	public static void SetCategoryVolume (string name, float volume)
	{
		AudioCategory cat = GetCategory(name);
		if (cat == null) cat = NewCategory(name);
		cat.Volume = volume;
	}

	/// <summary>A category's volume; 0 with a warning when there is no such category.</summary>
	public static float GetCategoryVolume (string name)
	{
		AudioCategory cat = GetCategory(name);
		if (cat != null) return cat.Volume;
		Debug.LogWarning("No audio category with name " + name);
		return 0f;
	}

	// ---- playing ----

	/// <summary>Plays the item of that ID; null with a warning when there is none. Nothing sounds.</summary>
	public static AudioObject Play (string audioID) { return _Play(audioID, false); }

	/// <summary>Plays the item as the music: the music playing before stops.</summary>
	public static AudioObject PlayMusic (string audioID) { return _Play(audioID, true); }

	static AudioObject _Play (string audioID, bool asMusic)
	{
		AudioController ctrl = Instance;

		AudioItem item = GetAudioItem(audioID);
		if (item == null)
		{
			Debug.LogWarning("Audio item with name '" + audioID + "' does not exist");
			return null;
		}

		if (asMusic && s_currentMusic != null)
		{
			AudioObject old = s_currentMusic;
			s_currentMusic = null;
			old.Stop();
		}

		GameObject go = new GameObject("AudioObject:" + audioID);
		go.transform.parent = ctrl.transform;
		AudioObject obj = go.AddComponent<AudioObject>();
		obj._audioID = audioID;
		obj._audioItem = item;
		obj._Start(item.Delay);
		s_playing.Add(obj);

		if (asMusic) s_currentMusic = obj;
		return obj;
	}
}
