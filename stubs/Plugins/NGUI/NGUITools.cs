// Stand-in for NGUI: NGUITools, the helpers for children, activation, layers, colliders and sound settings.
using System.Collections.Generic;
using UnityEngine;

public static class NGUITools
{
	static float mGlobalVolume = 1f;
	static bool mLoaded = false;

	/// <summary>UI sound volume, kept in PlayerPrefs under "Sound" as NGUI does.</summary>
	public static float soundVolume
	{
		get
		{
			if (!mLoaded)
			{
				mLoaded = true;
				mGlobalVolume = PlayerPrefs.GetFloat("Sound", 1f);
			}
			return mGlobalVolume;
		}
		set
		{
			if (mGlobalVolume != value)
			{
				mLoaded = true;
				mGlobalVolume = value;
				PlayerPrefs.SetFloat("Sound", value);
			}
		}
	}

	/// <summary>Nothing sounds here.</summary>
	public static AudioSource PlaySound (AudioClip clip) { return null; }
	public static AudioSource PlaySound (AudioClip clip, float volume) { return null; }
	public static AudioSource PlaySound (AudioClip clip, float volume, float pitch) { return null; }

	public static string GetHierarchy (GameObject obj)
	{
		if (obj == null) return "";
		string path = obj.name;
		Transform t = obj.transform.parent;
		while (t != null)
		{
			path = t.name + "\\" + path;
			t = t.parent;
		}
		return path;
	}

	/// <summary>Sets the collider of a widget to cover the widget bounds of the object.</summary>
	public static void UpdateWidgetCollider (GameObject go) { UpdateWidgetCollider(go, false); }

	public static void UpdateWidgetCollider (GameObject go, bool considerInactive)
	{
		if (go == null) return;
		Vector3 min, max;
		NGUIMath.CalculateRelativeWidgetMinMax(go.transform, go.transform, considerInactive, out min, out max);
		BoxCollider box = go.GetComponent<BoxCollider>();
		if (box != null)
		{
			box.center = (min + max) * 0.5f;
			box.size = new Vector3(max.x - min.x, max.y - min.y, 0f);
			return;
		}
		BoxCollider2D box2 = go.GetComponent<BoxCollider2D>();
		if (box2 != null)
		{
			box2.size = new Vector2(max.x - min.x, max.y - min.y);
		}
	}

	public static bool IsChild (Transform parent, Transform child)
	{
		if (parent == null || child == null) return false;
		while (child != null)
		{
			if (child == parent) return true;
			child = child.parent;
		}
		return false;
	}

	/// <summary>A new empty object under the parent, on the parent's layer.</summary>
	public static GameObject AddChild (GameObject parent) { return AddChild(parent, true); }

	public static GameObject AddChild (GameObject parent, bool undo)
	{
		GameObject go = new GameObject();
		if (parent != null)
		{
			Transform t = go.transform;
			t.parent = parent.transform;
			t.localPosition = Vector3.zero;
			t.localRotation = Quaternion.identity;
			t.localScale = Vector3.one;
			go.layer = parent.layer;
		}
		return go;
	}

	/// <summary>An instance of the prefab under the parent, reset to the parent's origin and layer.</summary>
	public static GameObject AddChild (GameObject parent, GameObject prefab)
	{
		GameObject go = Object.Instantiate(prefab) as GameObject;
		if (go != null && parent != null)
		{
			Transform t = go.transform;
			t.parent = parent.transform;
			t.localPosition = Vector3.zero;
			t.localRotation = Quaternion.identity;
			t.localScale = Vector3.one;
			go.layer = parent.layer;
		}
		return go;
	}

	public static T AddChild<T> (GameObject parent) where T : Component
	{
		GameObject go = AddChild(parent);
		go.name = typeof(T).Name;
		return go.AddComponent<T>();
	}

	public static int CalculateRaycastDepth (GameObject go)
	{
		UIWidget w = go.GetComponent<UIWidget>();
		if (w != null) return w.raycastDepth;
		UIWidget[] widgets = go.GetComponentsInChildren<UIWidget>();
		if (widgets.Length == 0) return 0;
		int depth = int.MaxValue;
		foreach (UIWidget wi in widgets) if (wi.enabled && wi.raycastDepth < depth) depth = wi.raycastDepth;
		return depth;
	}

	public static int CalculateNextDepth (GameObject go)
	{
		int depth = -1;
		UIWidget[] widgets = go.GetComponentsInChildren<UIWidget>();
		foreach (UIWidget w in widgets) if (w.depth > depth) depth = w.depth;
		return depth + 1;
	}

	public static int AdjustDepth (GameObject go, int adjustment)
	{
		if (go == null) return 0;
		UIPanel panel = go.GetComponent<UIPanel>();
		if (panel != null)
		{
			foreach (UIPanel p in go.GetComponentsInChildren<UIPanel>(true)) p.depth = p.depth + adjustment;
			return 1;
		}
		foreach (UIWidget w in go.GetComponentsInChildren<UIWidget>(true)) w.depth = w.depth + adjustment;
		return 2;
	}

	public static T FindInParents<T> (GameObject go) where T : Component
	{
		if (go == null) return null;
		return FindInParents<T>(go.transform);
	}

	public static T FindInParents<T> (Transform trans) where T : Component
	{
		while (trans != null)
		{
			T comp = trans.GetComponent<T>();
			if (comp != null) return comp;
			trans = trans.parent;
		}
		return null;
	}

	public static T FindActive<T> () where T : Component
	{
		return Object.FindObjectOfType(typeof(T)) as T;
	}

	public static GameObject GetRoot (GameObject go)
	{
		if (go == null) return null;
		Transform t = go.transform;
		while (t.parent != null) t = t.parent;
		return t.gameObject;
	}

	public static void Destroy (Object obj)
	{
		if (obj == null) return;
		if (obj is GameObject go) go.transform.parent = null;
		Object.Destroy(obj);
	}

	public static void DestroyImmediate (Object obj)
	{
		if (obj != null) Object.DestroyImmediate(obj);
	}

	static void Activate (Transform t) { Activate(t, false); }

	static void Activate (Transform t, bool compatibilityMode)
	{
		SetActiveSelf(t.gameObject, true);
		if (compatibilityMode)
		{
			// A child that is active already means the children keep their own state.
			for (int i = 0, imax = t.childCount; i < imax; ++i)
			{
				if (t.GetChild(i).gameObject.activeSelf) return;
			}
			// All children are inactive: the old (Unity 3.5) scheme, where they follow the parent.
			for (int i = 0, imax = t.childCount; i < imax; ++i) Activate(t.GetChild(i), true);
		}
	}

	static void Deactivate (Transform t) { SetActiveSelf(t.gameObject, false); }

	/// <summary>
	/// Activates or deactivates the object. Activating also activates the children when every one of
	/// them is inactive (NGUI's compatibility mode), all the way down.
	/// </summary>
	public static void SetActive (GameObject go, bool state) { SetActive(go, state, true); }

	public static void SetActive (GameObject go, bool state, bool compatibilityMode)
	{
		if (go == null) return;
		if (state) Activate(go.transform, compatibilityMode);
		else Deactivate(go.transform);
	}

	public static void SetActiveChildren (GameObject go, bool state)
	{
		Transform t = go.transform;
		if (state)
		{
			for (int i = 0, imax = t.childCount; i < imax; ++i) Activate(t.GetChild(i));
		}
		else
		{
			for (int i = 0, imax = t.childCount; i < imax; ++i) Deactivate(t.GetChild(i));
		}
	}

	public static bool GetActive (Behaviour mb)
	{
		return mb != null && mb.enabled && mb.gameObject.activeInHierarchy;
	}

	public static bool GetActive (GameObject go)
	{
		return go != null && go.activeInHierarchy;
	}

	public static void SetActiveSelf (GameObject go, bool state)
	{
		if (go != null) go.SetActive(state);
	}

	/// <summary>Puts the object and all its children on the layer.</summary>
	public static void SetLayer (GameObject go, int layer)
	{
		if (go == null) return;
		go.layer = layer;
		Transform t = go.transform;
		for (int i = 0, imax = t.childCount; i < imax; ++i) SetLayer(t.GetChild(i).gameObject, layer);
	}

	public static void MarkParentAsChanged (GameObject go) { }

	public static void SetDirty (Object obj) { }

	public static Color ApplyPMA (Color c)
	{
		if (c.a != 1f)
		{
			c.r *= c.a;
			c.g *= c.a;
			c.b *= c.a;
		}
		return c;
	}

	public static string StripSymbols (string text) { return NGUIText.StripSymbols(text); }

	public static T[] FindActiveObjects<T> (GameObject go) where T : Component
	{
		List<T> list = new List<T>();
		foreach (T c in go.GetComponentsInChildren<T>()) list.Add(c);
		return list.ToArray();
	}
}
