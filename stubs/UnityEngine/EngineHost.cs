// Stand-in for the Unity engine: the host side (not a Unity type): frame loop, life cycle, scenes, destroys.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
	public static class EngineHost
	{
		sealed class Scene
		{
			public string name;
			public int index;
			public Action build;
		}

		sealed class PendingDestroy
		{
			public Object obj;
			public float time;
		}

		// Objects built while this is set are templates (views loaded by Resources), not scene objects.
		[ThreadStatic] internal static bool s_AssetMode;

		static readonly List<GameObject> s_SceneObjects = new List<GameObject>();
		static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
		static readonly List<PendingDestroy> s_PendingDestroys = new List<PendingDestroy>();
		static readonly Dictionary<string, Scene> s_ScenesByName = new Dictionary<string, Scene>(StringComparer.OrdinalIgnoreCase);
		static readonly Dictionary<int, Scene> s_ScenesByIndex = new Dictionary<int, Scene>();
		static readonly List<GameObject> s_DeferredActivations = new List<GameObject>();
		static readonly ConcurrentQueue<Action> s_Posted = new ConcurrentQueue<Action>();
		static int s_DeferDepth;
		static bool s_InFrame;
		static bool s_HasQuit;
		static int s_HostThread;
		static int s_DeadBehaviours;
		static Scene s_PendingLoad;
		// A load is running (a LoadLevel from its Awake waits for the end of the next frame).
		static bool s_InLoad;
		static bool s_PendingLoadAdditive;
		static readonly List<AsyncOperation> s_AsyncLoads = new List<AsyncOperation>();

		internal static int s_LoadedLevel;
		internal static string s_LoadedLevelName = "";
		internal static bool s_IsLoadingLevel;

		// ---- Public API for the host (Player, tests) -----------------------------------------

		// Registers what a scene holds: build() creates its root objects. Awake/OnEnable of what
		// build() creates run after build() returns, as when the engine loads a scene.
		public static void RegisterScene(string name, int index, Action build)
		{
			Scene s = new Scene();
			s.name = name;
			s.index = index;
			s.build = build;
			s_ScenesByName[name] = s;
			s_ScenesByIndex[index] = s;
		}

		// One frame: Time, pending Start, FixedUpdate-waits, Update, Invoke, coroutines, LateUpdate,
		// end-of-frame coroutines, destroys, then a requested level load.
		public static void Step(float dt)
		{
			if (s_InFrame) throw new InvalidOperationException("EngineHost.Step called from inside a frame.");
			s_HostThread = Thread.CurrentThread.ManagedThreadId;
			s_InFrame = true;
			try
			{
				Time.Advance(dt);
				RunPosted();
				// No FixedUpdate message is ever sent to scripts here, and this phase runs once
				// per Step. Unity calls FixedUpdate zero or more times per frame on a fixed
				// timestep.
				Coroutines.Run(Coroutines.Wait.FixedUpdate);
				RunStarts();
				RunUpdates(false);
				Invokes.Run();
				Coroutines.Run(Coroutines.Wait.NextFrame);
				RunUpdates(true);
				Coroutines.Run(Coroutines.Wait.EndOfFrame);
				// Destroys run only after the end-of-frame coroutines, so an object destroyed
				// during Update is still present when those coroutines resume. Unity removes such
				// objects after Update, before rendering, and so before end-of-frame coroutines.
				ApplyDestroys();
				RunLevelLoads();
				Purge();
			}
			finally
			{
				s_InFrame = false;
			}
		}

		// Live scene root objects (DontDestroyOnLoad ones included), in creation order.
		public static List<GameObject> RootObjects
		{
			get
			{
				List<GameObject> roots = new List<GameObject>();
				foreach (GameObject go in s_SceneObjects)
					if (!go.m_Destroyed && !go.m_IsAsset && go.m_Transform.m_Parent == null) roots.Add(go);
				return roots;
			}
		}

		public static bool HasQuit { get { return s_HasQuit; } }

		// OnApplicationQuit to every live script (once).
		public static void Quit()
		{
			if (s_HasQuit) return;
			s_HasQuit = true;
			foreach (MonoBehaviour mb in s_Behaviours.ToArray())
			{
				if (Object.IsNull(mb) || mb.m_GameObject == null || !mb.m_GameObject.activeInHierarchy) continue;
				Messages.Call(mb, "OnApplicationQuit", null, false);
			}
		}

		public static bool InFrame { get { return s_InFrame; } }

		// Destroys every scene object at once, forgets pending work and registered scenes,
		// and resets Time (for tests).
		public static void Reset()
		{
			foreach (GameObject go in RootObjects) DestroyNow(go);
			s_SceneObjects.Clear();
			s_Behaviours.Clear();
			s_PendingDestroys.Clear();
			s_DeferredActivations.Clear();
			s_ScenesByName.Clear();
			s_ScenesByIndex.Clear();
			s_AsyncLoads.Clear();
			s_PendingLoad = null;
			s_DeferDepth = 0;
			s_InLoad = false;
			s_HasQuit = false;
			s_LoadedLevel = 0;
			s_LoadedLevelName = "";
			Action ignored;
			while (s_Posted.TryDequeue(out ignored)) { }
			Coroutines.Clear();
			Invokes.Clear();
			Resources.ClearCache();
			Input.Clear();
			Time.Reset();
		}

		// ---- Scene object registry -----------------------------------------------------------

		internal static void RegisterSceneObject(GameObject go)
		{
			if (go.m_InScene) return;
			go.m_InScene = true;
			s_SceneObjects.Add(go);
		}

		internal static IEnumerable<GameObject> SceneObjectsSnapshot()
		{
			for (int i = 0; i < s_SceneObjects.Count; i++)
			{
				GameObject go = s_SceneObjects[i];
				if (!go.m_Destroyed && !go.m_IsAsset) yield return go;
			}
		}

		// Marks a subtree as template or scene objects (when it is moved between the two).
		internal static void SetAssetTree(Transform t, bool asset)
		{
			GameObject go = t.m_GameObject;
			go.m_IsAsset = asset;
			if (!asset) RegisterSceneObject(go);
			foreach (Transform child in t.m_Children) SetAssetTree(child, asset);
		}

		// ---- Components and activation -------------------------------------------------------

		internal static Component AddComponent(GameObject go, Type type)
		{
			foreach (Type required in RequiredComponents(type))
				if (go.GetComponent(required) == null && !required.IsAbstract && required != type)
					go.AddComponent(required);

			Component c;
			try
			{
				c = (Component)Activator.CreateInstance(type, true);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException ?? e);
				return null;
			}
			c.m_GameObject = go;
			go.m_Components.Add(c);
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null && go.activeInHierarchy)
			{
				if (s_DeferDepth > 0) s_DeferredActivations.Add(go);
				else ActivateBehaviour(mb);
			}
			return c;
		}

		static IEnumerable<Type> RequiredComponents(Type type)
		{
			foreach (object attr in type.GetCustomAttributes(true))
			{
				if (attr.GetType().Name != "RequireComponent") continue;
				foreach (FieldInfo f in attr.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				{
					if (f.FieldType != typeof(Type)) continue;
					Type t = f.GetValue(attr) as Type;
					if (t != null && typeof(Component).IsAssignableFrom(t)) yield return t;
				}
			}
		}

		// Called after anything that can change go.activeInHierarchy (SetActive, reparenting).
		internal static void OnActivationChanged(GameObject go, bool wasActive)
		{
			bool now = go.activeInHierarchy;
			if (!wasActive && now) ActivateTree(go);
			else if (wasActive && !now) DeactivateTree(go);
		}

		// Awake (first time) and OnEnable for every script in the active part of the tree.
		internal static void ActivateTree(GameObject root)
		{
			if (s_DeferDepth > 0)
			{
				s_DeferredActivations.Add(root);
				return;
			}
			List<GameObject> objects = new List<GameObject>(root.EnumerateTree(false));
			foreach (GameObject go in objects)
			{
				if (go.m_Destroyed || !go.activeInHierarchy) continue;
				foreach (Component c in go.m_Components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb == null || mb.m_Destroyed) continue;
					if (!go.activeInHierarchy) break;
					ActivateBehaviour(mb);
				}
			}
		}

		static void ActivateBehaviour(MonoBehaviour mb)
		{
			if (!mb.m_Awoken)
			{
				mb.m_Awoken = true;
				s_Behaviours.Add(mb);
				Messages.Call(mb, "Awake", null, false);
			}
			if (mb.m_Enabled && !mb.m_EnableCalled && !mb.m_Destroyed && mb.m_GameObject.activeInHierarchy)
			{
				mb.m_EnableCalled = true;
				Messages.Call(mb, "OnEnable", null, false);
			}
		}

		// OnDisable for every enabled script in the tree; their coroutines stop.
		internal static void DeactivateTree(GameObject root)
		{
			List<GameObject> objects = new List<GameObject>(root.EnumerateTree(true));
			foreach (GameObject go in objects)
			{
				foreach (Component c in go.m_Components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb == null) continue;
					if (mb.m_EnableCalled)
					{
						mb.m_EnableCalled = false;
						Messages.Call(mb, "OnDisable", null, false);
					}
					Coroutines.StopAll(mb);
				}
			}
		}

		internal static void OnEnabledChanged(MonoBehaviour mb)
		{
			if (mb.m_Destroyed || mb.m_GameObject == null || !mb.m_GameObject.activeInHierarchy) return;
			if (mb.m_Enabled)
			{
				if (!mb.m_Awoken) return;
				if (!mb.m_EnableCalled)
				{
					mb.m_EnableCalled = true;
					Messages.Call(mb, "OnEnable", null, false);
				}
			}
			else if (mb.m_EnableCalled)
			{
				mb.m_EnableCalled = false;
				Messages.Call(mb, "OnDisable", null, false);
			}
		}

		// Runs build with Awake/OnEnable held back until it returns (scene loading, cloning).
		internal static void Deferred(Action build)
		{
			s_DeferDepth++;
			try
			{
				build();
			}
			finally
			{
				s_DeferDepth--;
			}
			if (s_DeferDepth == 0) FlushDeferred();
		}

		static void FlushDeferred()
		{
			while (s_DeferredActivations.Count > 0)
			{
				GameObject[] list = s_DeferredActivations.ToArray();
				s_DeferredActivations.Clear();
				foreach (GameObject go in list)
					if (!go.m_Destroyed && go.activeInHierarchy) ActivateTree(go);
			}
		}

		// ---- Frame phases --------------------------------------------------------------------

		static void RunPosted()
		{
			Action a;
			int n = s_Posted.Count;
			while (n-- > 0 && s_Posted.TryDequeue(out a))
			{
				try { a(); }
				catch (Exception e) { Debug.LogException(e); }
			}
		}

		static bool Runnable(MonoBehaviour mb)
		{
			return !mb.m_Destroyed && mb.m_Enabled && mb.m_GameObject != null && mb.m_GameObject.activeInHierarchy;
		}

		static void RunStarts()
		{
			foreach (MonoBehaviour mb in s_Behaviours.ToArray())
			{
				if (mb.m_Started || !Runnable(mb)) continue;
				mb.m_Started = true;
				Messages.Call(mb, "Start", null, false);
			}
		}

		static void RunUpdates(bool late)
		{
			foreach (MonoBehaviour mb in s_Behaviours.ToArray())
			{
				if (!mb.m_Started || !Runnable(mb)) continue;
				if (!mb.m_ActionsBound)
				{
					mb.m_ActionsBound = true;
					mb.m_UpdateAction = Messages.Bind(mb, "Update");
					mb.m_LateUpdateAction = Messages.Bind(mb, "LateUpdate");
				}
				Action a = late ? mb.m_LateUpdateAction : mb.m_UpdateAction;
				if (a == null) continue;
				try { a(); }
				catch (Exception e) { Debug.LogException(e); }
			}
		}

		// ---- Destroy -------------------------------------------------------------------------

		internal static void ScheduleDestroy(Object obj, float delay)
		{
			obj.m_DestroyRequested = true;
			PendingDestroy p = new PendingDestroy();
			p.obj = obj;
			p.time = Time.time + Math.Max(0f, delay);
			s_PendingDestroys.Add(p);
		}

		static void ApplyDestroys()
		{
			for (int pass = 0; pass < 100 && s_PendingDestroys.Count > 0; pass++)
			{
				List<PendingDestroy> due = s_PendingDestroys.FindAll(p => p.time <= Time.time || Object.IsNull(p.obj));
				if (due.Count == 0) break;
				s_PendingDestroys.RemoveAll(p => due.Contains(p));
				foreach (PendingDestroy p in due)
					if (!Object.IsNull(p.obj)) DestroyNow(p.obj);
			}
		}

		internal static void DestroyNow(Object obj)
		{
			if (Object.IsNull(obj)) return;
			GameObject go = obj as GameObject;
			if (go != null) { DestroyGameObject(go); return; }
			if (obj is Transform)
			{
				Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
				return;
			}
			Component c = obj as Component;
			if (c != null) { DestroyComponent(c); return; }
			ScriptableObject so = obj as ScriptableObject;
			if (so != null)
			{
				ScriptableObject.CallMessage(so, "OnDisable");
				ScriptableObject.CallMessage(so, "OnDestroy");
			}
			obj.m_Destroyed = true;
		}

		static void DestroyGameObject(GameObject go)
		{
			if (go.m_Dying) return;
			List<GameObject> tree = new List<GameObject>(go.EnumerateTree(true));
			foreach (GameObject g in tree) g.m_Dying = true;
			if (go.activeInHierarchy) DeactivateTree(go);
			foreach (GameObject g in tree)
			{
				foreach (Component c in g.m_Components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb == null) continue;
					Coroutines.StopAll(mb);
					Invokes.Cancel(mb, null);
					if (mb.m_Awoken && !mb.m_Destroyed) Messages.Call(mb, "OnDestroy", null, false);
				}
			}
			Transform parent = go.m_Transform.m_Parent;
			if (parent != null) parent.m_Children.Remove(go.m_Transform);
			go.m_Transform.m_Parent = null;
			foreach (GameObject g in tree)
			{
				foreach (Component c in g.m_Components)
				{
					c.m_Destroyed = true;
					if (c is MonoBehaviour) s_DeadBehaviours++;
				}
				g.m_Destroyed = true;
			}
		}

		static void DestroyComponent(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null)
			{
				if (mb.m_Dying) return;
				mb.m_Dying = true;
				if (mb.m_EnableCalled)
				{
					mb.m_EnableCalled = false;
					Messages.Call(mb, "OnDisable", null, false);
				}
				Coroutines.StopAll(mb);
				Invokes.Cancel(mb, null);
				if (mb.m_Awoken) Messages.Call(mb, "OnDestroy", null, false);
				s_DeadBehaviours++;
			}
			if (c.m_GameObject != null) c.m_GameObject.m_Components.Remove(c);
			c.m_Destroyed = true;
		}

		static void Purge()
		{
			if (s_DeadBehaviours > 64)
			{
				s_Behaviours.RemoveAll(mb => mb.m_Destroyed);
				s_DeadBehaviours = 0;
			}
			if (s_SceneObjects.Count > 256 && Time.frameCount % 60 == 0)
				s_SceneObjects.RemoveAll(go => go.m_Destroyed);
		}

		// ---- Levels --------------------------------------------------------------------------

		static Scene FindScene(string name)
		{
			Scene s;
			if (name != null && s_ScenesByName.TryGetValue(name, out s)) return s;
			Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
			return null;
		}

		static Scene FindScene(int index)
		{
			Scene s;
			if (s_ScenesByIndex.TryGetValue(index, out s)) return s;
			Debug.LogError("Level " + index + " couldn't be loaded because it has not been added to the build settings.");
			return null;
		}

		// Application.LoadLevel: inside a frame the load happens at the end of the frame;
		// outside one (the host's first load) at once.
		internal static void RequestLoad(string name, bool additive) { RequestLoad(FindScene(name), additive); }
		internal static void RequestLoad(int index, bool additive) { RequestLoad(FindScene(index), additive); }

		static void RequestLoad(Scene s, bool additive)
		{
			if (s == null) return;
			if (!s_InFrame && !s_InLoad)
			{
				LoadNow(s, additive);
				return;
			}
			s_PendingLoad = s;
			s_PendingLoadAdditive = additive;
		}

		internal static AsyncOperation RequestLoadAsync(string name, bool additive) { return RequestLoadAsync(FindScene(name), additive); }
		internal static AsyncOperation RequestLoadAsync(int index, bool additive) { return RequestLoadAsync(FindScene(index), additive); }

		static AsyncOperation RequestLoadAsync(Scene s, bool additive)
		{
			AsyncOperation op = new AsyncOperation();
			if (s == null)
			{
				op.m_Progress = 1f;
				op.m_IsDone = true;
				return op;
			}
			op.m_Scene = s;
			op.m_Additive = additive;
			s_AsyncLoads.Add(op);
			s_IsLoadingLevel = true;
			return op;
		}

		// Scene loads asked for this frame: a LoadLevel, then async loads (each takes a few frames
		// to reach 0.9, then waits for allowSceneActivation).
		static void RunLevelLoads()
		{
			if (s_PendingLoad != null)
			{
				Scene s = s_PendingLoad;
				s_PendingLoad = null;
				LoadNow(s, s_PendingLoadAdditive);
			}
			if (s_AsyncLoads.Count == 0) return;
			AsyncOperation op = s_AsyncLoads[0];
			if (op.m_Progress < 0.9f)
			{
				// Progress rises by a fixed 0.3 per frame here rather than by real loading work.
				// Only the first queued load advances, going 0.3, 0.6, then 0.9 with Math.Min
				// capping it. The scene is built on a later frame once allowSceneActivation is
				// true.
				op.m_Progress = Math.Min(0.9f, op.m_Progress + 0.3f);
				return;
			}
			if (!op.allowSceneActivation) return;
			s_AsyncLoads.RemoveAt(0);
			LoadNow((Scene)op.m_Scene, op.m_Additive);
			op.m_Progress = 1f;
			op.m_IsDone = true;
			s_IsLoadingLevel = s_AsyncLoads.Count > 0;
		}

		static void LoadNow(Scene s, bool additive)
		{
			s_IsLoadingLevel = true;
			s_InLoad = true;
			try
			{
				if (!additive)
				{
					foreach (GameObject root in RootObjects)
						if (!root.m_DontDestroyOnLoad) DestroyNow(root);
					s_PendingDestroys.RemoveAll(p => Object.IsNull(p.obj));
					s_LoadedLevel = s.index;
					s_LoadedLevelName = s.name;
				}
				Deferred(() => {
					if (s.build != null)
					{
						try { s.build(); }
						catch (Exception e) { Debug.LogException(e); }
					}
				});
				foreach (MonoBehaviour mb in s_Behaviours.ToArray())
				{
					if (mb.m_Destroyed || mb.m_GameObject == null || !mb.m_GameObject.activeInHierarchy) continue;
					Messages.Call(mb, "OnLevelWasLoaded", s.index, true);
				}
			}
			finally
			{
				s_InLoad = false;
				s_IsLoadingLevel = s_AsyncLoads.Count > 0;
			}
		}
	}
}
