// Stand-in for the Audio Toolkit (ClockStone): AudioController, plays audio IDs by category (silently), keeps what plays and the volumes.
using System.Collections.Generic;
using UnityEngine;

public class AudioController : MonoBehaviour
{
	/// <summary>Categories set on the prefab (each with its items).</summary>
	public AudioCategory[] AudioCategories;

	public GameObject AudioObjectPrefab;
	public bool Persistent = true;
	public bool UnloadAudioClipsOnDestroy = false;
	public bool UsePooledAudioObjects = true;
	public bool PlayWithZeroVolume = false;
	public bool EqualPowerCrossfade = false;
	public float musicCrossFadeTime = 0f;
	public float ambienceSoundCrossFadeTime = 0f;
	public bool isAdditionalAudioController = false;

	[SerializeField] float _volume = 1f;
	[SerializeField] bool _musicEnabled = true;
	[SerializeField] bool _soundMuted = false;

	static AudioController s_instance;
	static readonly List<AudioCategory> s_categories = new List<AudioCategory>();
	static readonly List<AudioObject> s_playing = new List<AudioObject>();
	static AudioObject s_currentMusic;

	/// <summary>Every audio ID played (Play and PlayMusic, found or not), oldest first; for a host or a test to read.</summary>
	public static readonly List<string> PlayLog = new List<string>();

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

	public float Volume
	{
		get { return _volume; }
		set { _volume = value; _UpdateVolumes(); }
	}

	public bool musicEnabled
	{
		get { return _musicEnabled; }
		set
		{
			_musicEnabled = value;
			if (!value && s_currentMusic != null) s_currentMusic.Pause();
			else if (value && s_currentMusic != null) s_currentMusic.Unpause();
		}
	}

	public bool soundMuted
	{
		get { return _soundMuted; }
		set { _soundMuted = value; }
	}

	public static bool MusicEnabled
	{
		get { return Instance.musicEnabled; }
		set { Instance.musicEnabled = value; }
	}

	protected virtual void Awake ()
	{
		if (s_instance != null && s_instance != this && !isAdditionalAudioController)
		{
			// A controller made on first use gives way to the loaded one.
			AudioController old = s_instance;
			s_instance = this;
			if (old.AudioCategories == null || old.AudioCategories.Length == 0) Destroy(old.gameObject);
		}
		else if (s_instance == null && !isAdditionalAudioController)
		{
			s_instance = this;
		}
		if (Persistent) DontDestroyOnLoad(gameObject);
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
			cat.audioController = this;
			cat._AnalyseAudioItems();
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

	internal static void _UpdateVolumes () { }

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
		cat = new AudioCategory(s_instance);
		cat.Name = categoryName;
		cat.AudioItems = new AudioItem[0];
		s_categories.Add(cat);
		return cat;
	}

	public static void RemoveCategory (string categoryName)
	{
		AudioCategory cat = GetCategory(categoryName);
		if (cat != null) s_categories.Remove(cat);
	}

	public static AudioCategory[] GetCategories () { return s_categories.ToArray(); }

	/// <summary>Adds an item of that ID with the clip (looping as the item says) to the category.</summary>
	public static AudioItem AddToCategory (AudioCategory category, AudioClip audioClip, string audioID)
	{
		AudioItem item = new AudioItem();
		item.Name = audioID;
		AudioSubItem sub = new AudioSubItem();
		sub.Clip = audioClip;
		sub._item = item;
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
		audioItem._category = category;
		if (audioItem.subItems != null) foreach (AudioSubItem s in audioItem.subItems) if (s != null) s._item = audioItem;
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

	public static void SetGlobalVolume (float volume) { Instance.Volume = volume; }

	public static float GetGlobalVolume () { return s_instance != null ? s_instance._volume : 1f; }

	// ---- playing ----

	/// <summary>Plays the item of that ID; null with a warning when there is none. Nothing sounds.</summary>
	public static AudioObject Play (string audioID) { return Play(audioID, 1f, 0f, 0f); }

	public static AudioObject Play (string audioID, float volume, float delay = 0f, float startTime = 0f)
	{
		return _Play(audioID, volume, delay, false, null);
	}

	public static AudioObject Play (string audioID, Transform parentObj) { return _Play(audioID, 1f, 0f, false, parentObj); }

	public static AudioObject Play (string audioID, Transform parentObj, float volume, float delay = 0f, float startTime = 0f)
	{
		return _Play(audioID, volume, delay, false, parentObj);
	}

	public static AudioObject Play (string audioID, Vector3 worldPosition, Transform parentObj = null) { return _Play(audioID, 1f, 0f, false, parentObj); }

	public static AudioObject Play (string audioID, Vector3 worldPosition, Transform parentObj, float volume, float delay = 0f, float startTime = 0f)
	{
		return _Play(audioID, volume, delay, false, parentObj);
	}

	/// <summary>Plays the item as the music: the music playing before stops (crossfading over musicCrossFadeTime).</summary>
	public static AudioObject PlayMusic (string audioID) { return PlayMusic(audioID, 1f, 0f, 0f); }

	public static AudioObject PlayMusic (string audioID, float volume, float delay = 0f, float startTime = 0f)
	{
		return _Play(audioID, volume, delay, true, null);
	}

	public static AudioObject PlayMusic (string audioID, Transform parentObj, float volume = 1f, float delay = 0f, float startTime = 0f)
	{
		return _Play(audioID, volume, delay, true, parentObj);
	}

	public static AudioObject PlayMusic (string audioID, Vector3 worldPosition, Transform parentObj = null, float volume = 1f, float delay = 0f, float startTime = 0f)
	{
		return _Play(audioID, volume, delay, true, parentObj);
	}

	static AudioObject _Play (string audioID, float volume, float delay, bool asMusic, Transform parentObj)
	{
		PlayLog.Add(audioID);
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
			old.Stop(ctrl.musicCrossFadeTime);
		}

		GameObject go = new GameObject("AudioObject:" + audioID);
		go.transform.parent = parentObj != null ? parentObj : ctrl.transform;
		AudioObject obj = go.AddComponent<AudioObject>();
		obj._audioID = audioID;
		obj._audioItem = item;
		obj._category = item.category;
		obj._subItem = (item.subItems != null && item.subItems.Length > 0) ? item.subItems[0] : null;
		obj._isMusic = asMusic;
		obj._Start(volume, delay + item.Delay);
		s_playing.Add(obj);

		if (asMusic)
		{
			s_currentMusic = obj;
			if (ctrl.musicCrossFadeTime > 0f) obj.FadeIn(ctrl.musicCrossFadeTime);
			if (!ctrl._musicEnabled) obj.Pause();
		}
		return obj;
	}

	public static AudioObject GetCurrentMusic () { return s_currentMusic; }

	public static bool StopMusic () { return StopMusic(0f); }

	public static bool StopMusic (float fadeOut)
	{
		if (s_currentMusic == null) return false;
		AudioObject m = s_currentMusic;
		s_currentMusic = null;
		m.Stop(fadeOut);
		return true;
	}

	public static bool PauseMusic (float fadeOut = 0f)
	{
		if (s_currentMusic == null) return false;
		s_currentMusic.Pause(fadeOut);
		return true;
	}

	public static bool UnpauseMusic (float fadeIn = 0f)
	{
		if (s_currentMusic == null) return false;
		s_currentMusic.Unpause(fadeIn);
		return true;
	}

	public static bool IsPlaying (string audioID)
	{
		foreach (AudioObject o in s_playing) if (o != null && o.audioID == audioID && o.IsPlaying()) return true;
		return false;
	}

	public static bool Stop (string audioID) { return Stop(audioID, -1f); }

	public static bool Stop (string audioID, float fadeOutLength)
	{
		bool any = false;
		foreach (AudioObject o in s_playing.ToArray())
		{
			if (o != null && o.audioID == audioID)
			{
				o.Stop(fadeOutLength);
				any = true;
			}
		}
		return any;
	}

	public static void StopAll () { StopAll(-1f); }

	public static void StopAll (float fadeOut)
	{
		foreach (AudioObject o in s_playing.ToArray()) if (o != null) o.Stop(fadeOut);
		s_currentMusic = null;
	}

	public static void StopCategory (string categoryName, float fadeOut = -1f)
	{
		foreach (AudioObject o in GetPlayingAudioObjectsInCategory(categoryName)) o.Stop(fadeOut);
	}

	public static void PauseCategory (string categoryName, float fadeOut = 0f)
	{
		foreach (AudioObject o in GetPlayingAudioObjectsInCategory(categoryName)) o.Pause(fadeOut);
	}

	public static void UnpauseCategory (string categoryName, float fadeIn = 0f)
	{
		foreach (AudioObject o in GetPlayingAudioObjectsInCategory(categoryName)) o.Unpause(fadeIn);
	}

	public static void PauseAll (float fadeOut = 0f)
	{
		foreach (AudioObject o in s_playing.ToArray()) if (o != null) o.Pause(fadeOut);
	}

	public static void UnpauseAll (float fadeIn = 0f)
	{
		foreach (AudioObject o in s_playing.ToArray()) if (o != null) o.Unpause(fadeIn);
	}

	public static List<AudioObject> GetPlayingAudioObjects (bool includePausedAudio = false)
	{
		List<AudioObject> list = new List<AudioObject>();
		foreach (AudioObject o in s_playing)
			if (o != null && (o.IsPlaying() && (includePausedAudio || !o.IsPaused()))) list.Add(o);
		return list;
	}

	public static List<AudioObject> GetPlayingAudioObjects (string audioID, bool includePausedAudio = false)
	{
		List<AudioObject> list = new List<AudioObject>();
		foreach (AudioObject o in GetPlayingAudioObjects(includePausedAudio)) if (o.audioID == audioID) list.Add(o);
		return list;
	}

	public static List<AudioObject> GetPlayingAudioObjectsInCategory (string categoryName, bool includePausedAudio = false)
	{
		List<AudioObject> list = new List<AudioObject>();
		foreach (AudioObject o in GetPlayingAudioObjects(includePausedAudio))
			if (o.category != null && o.category.Name == categoryName) list.Add(o);
		return list;
	}

	public static int GetPlayingAudioObjectsCount (string audioID, bool includePausedAudio = false)
	{
		return GetPlayingAudioObjects(audioID, includePausedAudio).Count;
	}
}
