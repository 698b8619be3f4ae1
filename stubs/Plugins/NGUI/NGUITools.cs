// Stand-in for NGUI: NGUITools, the helpers for children, activation, layers, colliders and sound settings.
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

	/// <summary>A new empty object under the parent, on the parent's layer.</summary>
	public static GameObject AddChild (GameObject parent) { return AddChild(parent, true); }

	public static GameObject AddChild (GameObject parent, bool undo) { return Attach(new GameObject(), parent); }

	/// <summary>An instance of the prefab under the parent, reset to the parent's origin and layer.</summary>
	public static GameObject AddChild (GameObject parent, GameObject prefab)
	{
		GameObject go = Object.Instantiate(prefab) as GameObject;
		return go != null ? Attach(go, parent) : null;
	}

	/// <summary>Takes a game object out of its parent at once, then destroys it.</summary>
	public static void Destroy (Object obj)
	{
		GameObject go = obj as GameObject;
		if (go != null) go.transform.parent = null;
		if (obj != null) Object.Destroy(obj);
	}

	// Puts go under the parent at its origin, with the parent's layer.
	static GameObject Attach (GameObject go, GameObject parent)
	{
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

	public static T AddChild<T> (GameObject parent) where T : Component
	{
		GameObject go = AddChild(parent);
		go.name = typeof(T).Name;
		return go.AddComponent<T>();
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
}
