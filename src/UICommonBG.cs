/*
 * Switches between background objects and loads their textures on demand. SetBG hides all
 * backgrounds and stores the index. PreLoadBG then requests one texture per UITexture child, named
 * after that child, from the texture_uibackground group. Each load callback assigns the texture to
 * the children with a matching name and shows the background. ClearBG empties every texture,
 * releases the tracked loads and unloads unused assets.
 */
using UnityEngine;
using System.Collections.Generic;

public class UICommonBG : MonoBehaviour {

	public string[] BGNames;

	public GameObject[] backGroundObject;

	public List<UITexture> backTextures;

	private Dictionary<int, string>		m_texInstances		= null;

	private int loadindex = -1;

	void Awake()
	{
		m_texInstances		= new Dictionary<int, string>();
	}

	public void SetBG(int idx) {
		// Index 1 shows background 1 and hides 3 and 6, and index 11 only turns on background 3.
		// Neither case hides the others or loads any textures. Both need backGroundObject to hold
		// at least seven entries.
		if(idx == 1)
		{
			NGUITools.SetActive(backGroundObject[1], true);
			NGUITools.SetActive(backGroundObject[3], false);
			NGUITools.SetActive(backGroundObject[6], false);
			
			return;
		}
		if(idx == 11)
		{
			NGUITools.SetActive(backGroundObject[3], true);
			
			return;
		}

		foreach(GameObject go in backGroundObject)
		{
			NGUITools.SetActive(go, false);
		}
		loadindex = idx;
		
		// An out-of-range index leaves every background hidden and loads nothing.
		if(loadindex >= backGroundObject.Length || loadindex < 0)
			return;
		
		PreLoadBG();
	}

	private void PreLoadBG()
	{
		UITexture[] textures = backGroundObject[loadindex].GetComponentsInChildren<UITexture>(true);
		if(textures.Length > 0)
		{
			foreach(UITexture tex in textures)
			{
				LoadBGTextur(tex.name);
			}
		}
	}

	private void _LoadedBG(Object obj)
	{
		// Uses loadindex as it is when the load completes, not when it was requested.
		UITexture[] textures = backGroundObject[loadindex].GetComponentsInChildren<UITexture>(true);
		if(textures.Length > 0)
		{
			foreach(UITexture tex in textures)
			{
				if(tex.name == obj.name)
					tex.mainTexture = obj as Texture2D;
			}
		}

		NGUITools.SetActive(backGroundObject[loadindex], true);
	}

	public void ClearBG()
	{
		foreach(GameObject go in backGroundObject)
		{
			UITexture[] textures = go.GetComponentsInChildren<UITexture>(true);
			foreach(UITexture tex in textures)
			{
				tex.mainTexture = null;
			}
		}

		foreach(KeyValuePair<int, string> pair in m_texInstances)
		{
			ResourceMng.SafeRelease("texture_uibackground", pair.Value, pair.Key);
		}
		
		m_texInstances.Clear();
		System.GC.Collect();
		Resources.UnloadUnusedAssets();
	}

	private void LoadBGTextur(string texName)
	{
		int instanceID = ResourceMng.Load<Texture2D>("texture_uibackground", texName, _LoadedBG);
		// Only positive, not-yet-seen instance ids are kept, so ClearBG releases each once.
		if(instanceID > 0 && !m_texInstances.ContainsKey(instanceID))
		{
			m_texInstances.Add(instanceID, texName);
		}
	}
}
