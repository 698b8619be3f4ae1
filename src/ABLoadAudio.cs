using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Loads BGM clips from the "bgm" bundles (ResourceMng) into an AudioController category, once
/// the AudioController has loaded. The items it added go with it when it is destroyed.
/// </summary>
public class ABLoadAudio : MonoBehaviour
{
	/// <summary>
	/// BGM that InitBGM loads, in order.
	/// </summary>
	public string[] bgmNames = new string[0];
	public AudioItem.LoopMode loopMode = AudioItem.LoopMode.LoopSubitem;

	/// <summary>
	/// InitBGM plays the first of bgmNames once it is ready.
	/// </summary>
	public bool autoPlay = true;

	/// <summary>
	/// Category the items are added to; made when the controller has none of that name.
	/// </summary>
	public string CategoryName = "BGM";

	// Audio ids added here, with their ResourceMng handles.
	Dictionary<string, int> m_loaded = new Dictionary<string, int>();

	/// <summary>
	/// Loads bgmNames.
	/// </summary>
	public void InitBGM()
	{
		for (int i = 0; i < bgmNames.Length; ++i) {
			if (string.IsNullOrEmpty(bgmNames[i]))
				continue;
			Action<string> onReady = null;
			if (autoPlay && i == 0)
				onReady = _Play;
			AddBGM(bgmNames[i], loopMode, onReady);
		}
	}

	/// <summary>
	/// Makes the clip name playable as audio id name with that loop mode, then calls onReady(name)
	/// (null allowed). An id the controller already knows is ready at once. A clip that does not
	/// load is logged and onReady is not called.
	/// </summary>
	public void AddBGM(string name, AudioItem.LoopMode mode, Action<string> onReady)
	{
		StartCoroutine(CR_AddBGM(name, mode, onReady));
	}

	IEnumerator CR_AddBGM(string name, AudioItem.LoopMode mode, Action<string> onReady)
	{
		while (!AudioControllerLoader.IsLoaded)
			yield return null;

		if (!AudioController.DoesInstanceExist()) {
			Debug.LogError("ABLoadAudio: no AudioController for " + name);
			yield break;
		}

		if (!AudioController.IsValidAudioID(name)) {
			bool done = false;
			AudioClip clip = null;
			int handle = ResourceMng.Load<AudioClip>(ResPath.BGM, name, (obj) => {
				clip = obj as AudioClip;
				done = true;
			});
			while (!done)
				yield return null;

			if (clip == null) {
				ResourceMng.SafeRelease(ResPath.BGM, name, handle);
				Debug.LogError("ABLoadAudio: no clip " + name);
				yield break;
			}

			// Another request for the same id may have finished meanwhile.
			if (AudioController.IsValidAudioID(name)) {
				ResourceMng.SafeRelease(ResPath.BGM, name, handle);
			}
			else {
				AudioCategory category = AudioController.GetCategory(CategoryName);
				if (category == null)
					category = AudioController.NewCategory(CategoryName);

				AudioItem item = AudioController.AddToCategory(category, clip, name);
				item.Loop = mode;
				m_loaded[name] = handle;
			}
		}

		if (onReady != null)
			onReady(name);
	}

	void _Play(string name)
	{
		AudioController.PlayMusic(name);
	}

	void OnDestroy()
	{
		bool controller = AudioController.DoesInstanceExist();
		foreach (KeyValuePair<string, int> pair in m_loaded) {
			if (controller)
				AudioController.RemoveAudioItem(pair.Key);
			ResourceMng.SafeRelease(ResPath.BGM, pair.Key, pair.Value);
		}
		m_loaded.Clear();
	}
}
