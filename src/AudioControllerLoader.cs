using UnityEngine;

public class AudioControllerLoader : MonoBehaviour
{
	static AudioControllerLoader s_instance = null;

	static bool	s_loaded = false;
	public static bool IsLoaded { get { return s_loaded; } }

	System.Action m_callBack;

	/// <summary>
	/// Instance.
	/// </summary>
	public static AudioControllerLoader Instance
	{
		// Reuses any loader in the scene, else creates one on a new GameObject.
		get
		{
			if (null == s_instance)
			{
				s_instance = FindObjectOfType(typeof(AudioControllerLoader)) as AudioControllerLoader;
				if (null == s_instance)
				{
					GameObject go = new GameObject("[AudioControllerLoader]");
					s_instance = go.AddComponent<AudioControllerLoader>();
				}
			}

			return s_instance;
		}
	}

	/// <summary>
	/// Load the specified _CallBack.
	/// </summary>
	/// <param name="_CallBack">_ call back.</param>
	public void Load(System.Action _CallBack)
	{
		// A second Load before loading ends replaces the first callback, which then never runs.
		m_callBack = _CallBack;

		// Once loaded, the callback runs synchronously inside Load.
		if (s_loaded)
			_OnAudioLoadEnd();
		else
			ResourceMng.Load<AudioController>(ResPath.ETC, "audiocontroller", _OnAudioLoadEnd);
	}

	/// <summary>
	/// Raises the destroy event.
	/// </summary>
	void OnDestroy()
	{
		// Lets the next Instance access create a fresh loader after this one destroys itself.
		s_instance = null;
	}

	/// <summary>
	/// Raises the audio load end event.
	/// </summary>
	/// <param name="obj">Object.</param>
	void _OnAudioLoadEnd(UnityEngine.Object obj = null)
	{
		// Static, so it outlives this object.
		s_loaded = true;

		if (m_callBack != null)
		{
			// The callback runs before the saved volumes below are applied.
			m_callBack();
			m_callBack = null;
		}

		// 기본 볼륨 셋팅
		AudioController.SetCategoryVolume("BGM", PlayerPrefs.GetFloat("BGMVolume", 1.0f));
		AudioController.SetCategoryVolume("SFX", PlayerPrefs.GetFloat("SFXVolume", 1.0f));
		NGUITools.soundVolume = PlayerPrefs.GetFloat("SFXVolume", 1.0f);

		Destroy(gameObject);
	}
}
