using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// Handle-based loader and cache over the downloaded asset bundles. One bundle holds one asset:
/// Load(folder, name) opens
/// persistentDataPath/Resources/Bundle/android/(folder)/android_(folder)_(name).unity3d (lower
/// case, the layout AssetBundleManager and UnitLoader use) and takes the asset called name.
/// A Component type is handed over as an instance of the prefab (pooled again by SafeRelease with
/// that instance); any other type as the asset itself, which callers instantiate if they need to.
/// Loads are answered on a later frame, and not before InPatch is false: until the patch ends the
/// bundle files may still be written, so requests wait.
/// </summary>
public static class ResourceMng
{
	public const string PLATFORM = "android";
	public const string BUNDLE_EXTENSION = ".unity3d";

	class Handle
	{
		public string key;
		public bool delivered;
		public BundleContainer container;
		public Component instance;
	}

	static Dictionary<string, BundleContainer> s_bundles = new Dictionary<string, BundleContainer>();
	static Dictionary<string, ResLoadData> s_loading = new Dictionary<string, ResLoadData>();
	static Dictionary<int, Handle> s_handles = new Dictionary<int, Handle>();
	static int s_lastHandle = 0;
	static bool s_inPatch = true;
	static Loader s_loader = null;

	/// <summary>
	/// True from the start until the patch ends (UITitle._OnEndPatch): loads wait meanwhile.
	/// </summary>
	public static bool InPatch
	{
		get { return s_inPatch; }
		set { s_inPatch = value; }
	}

	/// <summary>
	/// Local file of a bundle.
	/// </summary>
	public static string BundlePath(string bundle, string asset)
	{
		string folder = bundle.Trim('/').ToLower();
		return Application.persistentDataPath + "/Resources/Bundle/" + PLATFORM + "/" + folder + "/"
			+ (PLATFORM + "_" + folder + "_" + asset + BUNDLE_EXTENSION).ToLower();
	}

	static string Key(string bundle, string asset)
	{
		return (bundle.Trim('/') + "/" + asset).ToLower();
	}

	/// <summary>
	/// Requests an asset; onLoaded gets it (null when the bundle or asset is missing) on a later
	/// frame. Returns the handle (above 0) that SafeRelease takes.
	/// </summary>
	public static int Load<T>(string bundle, string asset, Action<UnityEngine.Object> onLoaded) where T : UnityEngine.Object
	{
		int id = ++s_lastHandle;
		Handle handle = new Handle();
		handle.key = Key(bundle, asset);
		s_handles.Add(id, handle);

		ResLoadData data;
		if (!s_loading.TryGetValue(handle.key, out data)) {
			data = new ResLoadData();
			data._resType = typeof(T);
			data._path = bundle;
			data._name = asset;
			s_loading.Add(handle.key, data);
		}
		data._callBacks[id] = onLoaded;

		EnsureLoader();
		return id;
	}

	public static void SafeRelease(string bundle, string asset, int id)
	{
		SafeRelease(bundle, asset, id, null);
	}

	/// <summary>
	/// Gives a handle back. A load still waiting is cancelled; an instance goes back to the pool of
	/// its bundle, hidden.
	/// </summary>
	public static void SafeRelease(string bundle, string asset, int id, UnityEngine.Object instance)
	{
		Handle handle;
		if (!s_handles.TryGetValue(id, out handle))
			return;
		s_handles.Remove(id);

		ResLoadData data;
		if (s_loading.TryGetValue(handle.key, out data) && data._callBacks.Remove(id)) {
			if (data._callBacks.Count == 0)
				s_loading.Remove(handle.key);
			return;
		}
		if (!handle.delivered || handle.container == null)
			return;

		// The instance handed out for this handle, when the caller does not pass it back.
		Component com = instance as Component;
		if (com == null)
			com = handle.instance;

		BundleContainer container;
		bool cached = s_bundles.TryGetValue(handle.key, out container) && container == handle.container;
		if (!cached) {
			// Its bundle was cleared meanwhile.
			if (com != null)
				UnityEngine.Object.Destroy(com.gameObject);
			return;
		}

		if (com != null) {
			com.gameObject.SetActive(false);
			com.transform.parent = EnsureLoader().transform;
		}
		container.Restore(com);
	}

	/// <summary>
	/// Closes cached bundles together with their pooled instances: with onlyUnused those no handle
	/// holds, else all of them. Loads still waiting are kept.
	/// </summary>
	public static void Clear(bool onlyUnused)
	{
		List<string> keys = new List<string>(s_bundles.Keys);
		foreach (string key in keys) {
			BundleContainer container = s_bundles[key];
			if (onlyUnused && container.IsUsed)
				continue;

			s_bundles.Remove(key);
			try {
				container.Clear();
			}
			catch (Exception e) {
				Debug.LogError("ResourceMng.Clear " + key + ": " + e.Message);
			}
		}
	}

	static Loader EnsureLoader()
	{
		if (s_loader == null) {
			GameObject go = new GameObject("[ResourceMng]");
			UnityEngine.Object.DontDestroyOnLoad(go);
			s_loader = go.AddComponent<Loader>();
		}
		return s_loader;
	}

	/// <summary>
	/// Answers the waiting loads; called every frame by the Loader.
	/// </summary>
	static void Process()
	{
		if (s_loading.Count == 0)
			return;

		List<string> keys = new List<string>(s_loading.Keys);
		foreach (string key in keys) {
			ResLoadData data;
			if (!s_loading.TryGetValue(key, out data))
				continue;

			BundleContainer container;
			if (!s_bundles.TryGetValue(key, out container)) {
				if (s_inPatch)
					continue;
				container = Open(data);
				if (container != null)
					s_bundles[key] = container;
			}

			s_loading.Remove(key);
			List<KeyValuePair<int, Action<UnityEngine.Object>>> callBacks = new List<KeyValuePair<int, Action<UnityEngine.Object>>>(data._callBacks);
			foreach (KeyValuePair<int, Action<UnityEngine.Object>> pair in callBacks)
				Deliver(container, data, pair.Key, pair.Value);
		}
	}

	static BundleContainer Open(ResLoadData data)
	{
		string path = BundlePath(data._path, data._name);
		if (!File.Exists(path)) {
			Debug.LogError("ResourceMng: no bundle file " + path);
			return null;
		}

		AssetBundle bundle = null;
		try {
			bundle = AssetBundle.CreateFromMemoryImmediate(File.ReadAllBytes(path));
		}
		catch (Exception e) {
			Debug.LogError("ResourceMng: can not read " + path + ": " + e.Message);
		}
		if (bundle == null) {
			Debug.LogError("ResourceMng: not a bundle " + path);
			return null;
		}

		BundleContainer container;
		try {
			container = new BundleContainer(data._resType, data._name, bundle);
		}
		catch (Exception e) {
			Debug.LogError("ResourceMng: can not load " + data._name + " from " + path + ": " + e.Message);
			bundle.Unload(true);
			return null;
		}
		if (Peek(container) == null)
			Debug.LogError(string.Format("ResourceMng: {0} holds no {1} named {2}", path, data._resType.Name, data._name));
		return container;
	}

	/// <summary>
	/// The main asset, without counting a use.
	/// </summary>
	static UnityEngine.Object Peek(BundleContainer container)
	{
		UnityEngine.Object main = container.GetMainAsset();
		container.Restore(null);
		return main;
	}

	static void Deliver(BundleContainer container, ResLoadData data, int id, Action<UnityEngine.Object> onLoaded)
	{
		Handle handle;
		// Released while an earlier callback ran.
		if (!s_handles.TryGetValue(id, out handle))
			return;

		UnityEngine.Object obj = null;
		if (container != null) {
			if (typeof(Component).IsAssignableFrom(data._resType)) {
				Component com = Instance(container);
				if (com != null) {
					handle.instance = com;
					obj = com;
				}
			}
			else {
				obj = container.GetMainAsset();
				handle.instance = null;
			}
			handle.container = container;
		}
		handle.delivered = true;

		if (onLoaded == null)
			return;
		try {
			onLoaded(obj);
		}
		catch (Exception e) {
			Debug.LogError(e.ToString());
		}
	}

	/// <summary>
	/// A live instance, pooled or new, shown again; null when the asset is no Component.
	/// </summary>
	static Component Instance(BundleContainer container)
	{
		if (!(Peek(container) is Component))
			return null;

		// Pooled instances may have been destroyed with a parent since: skip those.
		for (int i = 0; i < 64; ++i) {
			Component com = container.GetInstance();
			if (com != null) {
				if (s_loader != null && com.transform.parent == s_loader.transform)
					com.transform.parent = null;
				com.gameObject.SetActive(true);
				return com;
			}
			container.Restore(null);
		}
		return null;
	}

	/// <summary>
	/// Hidden object that runs the loads and keeps the pooled instances across scenes.
	/// </summary>
	public class Loader : MonoBehaviour
	{
		void Update()
		{
			Process();
		}
	}
}
