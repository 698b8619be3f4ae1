// Stand-in for the Unity engine: Animator, Animation and their assets (parameter and state bookkeeping only), and AnimationCurve/Keyframe with real evaluation.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Keyframe
	{
		public Keyframe(float time, float value) { this.time = time; this.value = value; inTangent = 0f; outTangent = 0f; tangentMode = 0; }
		public Keyframe(float time, float value, float inTangent, float outTangent) { this.time = time; this.value = value; this.inTangent = inTangent; this.outTangent = outTangent; tangentMode = 0; }

		public float time { get; set; }
		public float value { get; set; }
		public float inTangent { get; set; }
		public float outTangent { get; set; }
		public int tangentMode { get; set; }
	}

	[Serializable]
	public class AnimationCurve
	{
		List<Keyframe> m_Keys = new List<Keyframe>();

		public AnimationCurve() { }
		public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }

		public Keyframe[] keys
		{
			get { return m_Keys.ToArray(); }
			set { m_Keys = new List<Keyframe>(value ?? new Keyframe[0]); m_Keys.Sort((a, b) => a.time.CompareTo(b.time)); }
		}
		public int length { get { return m_Keys.Count; } }
		public Keyframe this[int index] { get { return m_Keys[index]; } }
		public WrapMode preWrapMode { get; set; } = WrapMode.ClampForever;
		public WrapMode postWrapMode { get; set; } = WrapMode.ClampForever;

		public int AddKey(float time, float value) { return AddKey(new Keyframe(time, value)); }
		public int AddKey(Keyframe key)
		{
			for (int i = 0; i < m_Keys.Count; i++) if (m_Keys[i].time == key.time) return -1;
			m_Keys.Add(key);
			m_Keys.Sort((a, b) => a.time.CompareTo(b.time));
			return m_Keys.IndexOf(key);
		}
		public int MoveKey(int index, Keyframe key) { m_Keys.RemoveAt(index); return AddKey(key); }
		public void RemoveKey(int index) { m_Keys.RemoveAt(index); }
		public void SmoothTangents(int index, float weight) { }

		// Cubic Hermite between keys, as Unity evaluates; clamped outside the key range.
		public float Evaluate(float time)
		{
			int n = m_Keys.Count;
			if (n == 0) return 0f;
			if (n == 1) return m_Keys[0].value;
			Keyframe first = m_Keys[0], last = m_Keys[n - 1];
			float span = last.time - first.time;
			if (span > 0f && (time < first.time || time > last.time))
			{
				WrapMode wrap = time < first.time ? preWrapMode : postWrapMode;
				if (wrap == WrapMode.Loop) time = first.time + Mathf.Repeat(time - first.time, span);
				else if (wrap == WrapMode.PingPong) time = first.time + Mathf.PingPong(time - first.time, span);
			}
			if (time <= first.time) return first.value;
			if (time >= last.time) return last.value;
			int i = 0;
			while (i < n - 2 && time > m_Keys[i + 1].time) i++;
			Keyframe k0 = m_Keys[i], k1 = m_Keys[i + 1];
			float dt = k1.time - k0.time;
			if (dt <= 0f) return k1.value;
			if (float.IsInfinity(k0.outTangent) || float.IsInfinity(k1.inTangent)) return k0.value;
			float t = (time - k0.time) / dt;
			float t2 = t * t, t3 = t2 * t;
			float h00 = 2f * t3 - 3f * t2 + 1f;
			float h10 = t3 - 2f * t2 + t;
			float h01 = -2f * t3 + 3f * t2;
			float h11 = t3 - t2;
			return h00 * k0.value + h10 * dt * k0.outTangent + h01 * k1.value + h11 * dt * k1.inTangent;
		}

		public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
		{
			float tangent = (valueEnd - valueStart) / (timeEnd - timeStart);
			return new AnimationCurve(new Keyframe(timeStart, valueStart, 0f, tangent), new Keyframe(timeEnd, valueEnd, tangent, 0f));
		}
		public static AnimationCurve EaseInOut(float timeStart, float valueStart, float timeEnd, float valueEnd)
		{
			return new AnimationCurve(new Keyframe(timeStart, valueStart, 0f, 0f), new Keyframe(timeEnd, valueEnd, 0f, 0f));
		}
	}

	public sealed class AnimationEvent
	{
		public float time { get; set; }
		public string functionName { get; set; }
		public string stringParameter { get; set; }
		public float floatParameter { get; set; }
		public int intParameter { get; set; }
		public Object objectReferenceParameter { get; set; }
	}

	public sealed class AnimationClip : Object
	{
		readonly List<AnimationEvent> m_Events = new List<AnimationEvent>();

		public AnimationClip() { name = ""; }

		public float length { get; set; } = 1f;
		public float frameRate { get; set; } = 60f;
		public WrapMode wrapMode { get; set; }
		public bool legacy { get; set; } = true;
		public Bounds localBounds { get; set; }
		public AnimationEvent[] events { get { return m_Events.ToArray(); } set { m_Events.Clear(); if (value != null) m_Events.AddRange(value); } }

		public void AddEvent(AnimationEvent evt) { m_Events.Add(evt); }
		public void SetCurve(string relativePath, Type type, string propertyName, AnimationCurve curve)
		{
			if (curve != null && curve.length > 0) length = Math.Max(length, curve[curve.length - 1].time);
		}
		public void ClearCurves() { }
		public void EnsureQuaternionContinuity() { }
		public void SampleAnimation(GameObject go, float time) { }
	}

	public sealed class AnimationState
	{
		internal AnimationState(AnimationClip clip, string name) { this.clip = clip; this.name = name; speed = 1f; weight = 1f; wrapMode = clip != null ? clip.wrapMode : WrapMode.Default; }

		public AnimationClip clip { get; private set; }
		public string name { get; set; }
		public bool enabled { get; set; }
		public float weight { get; set; }
		public WrapMode wrapMode { get; set; }
		public float time { get; set; }
		public float speed { get; set; }
		public int layer { get; set; }
		public AnimationBlendMode blendMode { get; set; }
		public float length { get { return clip != null ? clip.length : 0f; } }
		public float normalizedTime { get { float l = length; return l > 0f ? time / l : 0f; } set { time = value * length; } }
		public float normalizedSpeed { get { float l = length; return l > 0f ? speed / l : 0f; } set { speed = value * length; } }
		internal float startedAt;
		public void AddMixingTransform(Transform mix) { }
		public void AddMixingTransform(Transform mix, bool recursive) { }
		public void RemoveMixingTransform(Transform mix) { }
	}

	// Legacy animation: states are kept; a played state ends by the clock unless it loops.
	public sealed class Animation : Behaviour, IEnumerable
	{
		readonly List<AnimationState> m_States = new List<AnimationState>();

		public AnimationClip clip { get; set; }
		public bool playAutomatically { get; set; } = true;
		public WrapMode wrapMode { get; set; }
		public bool animatePhysics { get; set; }
		public bool animateOnlyIfVisible { get; set; } = true;
		public AnimationCullingType cullingType { get; set; }
		public Bounds localBounds { get; set; }

		AnimationState Find(string name)
		{
			foreach (AnimationState s in m_States) if (s.name == name) return s;
			return null;
		}
		AnimationState Default()
		{
			if (clip == null) return m_States.Count > 0 ? m_States[0] : null;
			AnimationState s = Find(clip.name);
			if (s == null) { s = new AnimationState(clip, clip.name); m_States.Add(s); }
			return s;
		}

		public AnimationState this[string name] { get { return Find(name); } }
		public int GetClipCount() { return m_States.Count; }
		public AnimationClip GetClip(string name) { AnimationState s = Find(name); return s != null ? s.clip : null; }
		public void AddClip(AnimationClip clip, string newName)
		{
			if (clip == null) return;
			RemoveClip(newName);
			m_States.Add(new AnimationState(clip, newName));
		}
		public void AddClip(AnimationClip clip, string newName, int firstFrame, int lastFrame) { AddClip(clip, newName); }
		public void AddClip(AnimationClip clip, string newName, int firstFrame, int lastFrame, bool addLoopFrame) { AddClip(clip, newName); }
		public void RemoveClip(AnimationClip clip) { m_States.RemoveAll(s => s.clip == clip); }
		public void RemoveClip(string clipName) { m_States.RemoveAll(s => s.name == clipName); }

		static bool Running(AnimationState s)
		{
			if (!s.enabled) return false;
			WrapMode w = s.wrapMode;
			if (w == WrapMode.Loop || w == WrapMode.PingPong || w == WrapMode.ClampForever) return true;
			float elapsed = (Time.time - s.startedAt) * Math.Abs(s.speed);
			if (elapsed < s.length) return true;
			s.enabled = false;
			return false;
		}

		public bool isPlaying
		{
			get
			{
				foreach (AnimationState s in m_States) if (Running(s)) return true;
				return false;
			}
		}
		public bool IsPlaying(string name) { AnimationState s = Find(name); return s != null && Running(s); }

		bool Start(AnimationState s, PlayMode mode)
		{
			if (s == null) return false;
			if (mode == PlayMode.StopAll) foreach (AnimationState o in m_States) if (o != s) o.enabled = false;
			s.enabled = true;
			s.time = s.speed < 0f ? s.length : 0f;
			s.startedAt = Time.time;
			return true;
		}
		public bool Play() { return Start(Default(), PlayMode.StopSameLayer); }
		public bool Play(PlayMode mode) { return Start(Default(), mode); }
		public bool Play(string animation) { return Start(Find(animation), PlayMode.StopSameLayer); }
		public bool Play(string animation, PlayMode mode) { return Start(Find(animation), mode); }
		public void CrossFade(string animation) { Play(animation); }
		public void CrossFade(string animation, float fadeLength) { Play(animation); }
		public void CrossFade(string animation, float fadeLength, PlayMode mode) { Play(animation, mode); }
		public void Blend(string animation) { Play(animation); }
		public void Blend(string animation, float targetWeight) { Play(animation); }
		public void Blend(string animation, float targetWeight, float fadeLength) { Play(animation); }
		public AnimationState PlayQueued(string animation) { Play(animation); return Find(animation); }
		public AnimationState PlayQueued(string animation, QueueMode queue) { Play(animation); return Find(animation); }
		public AnimationState PlayQueued(string animation, QueueMode queue, PlayMode mode) { Play(animation, mode); return Find(animation); }
		public AnimationState CrossFadeQueued(string animation) { return PlayQueued(animation); }
		public AnimationState CrossFadeQueued(string animation, float fadeLength) { return PlayQueued(animation); }
		public AnimationState CrossFadeQueued(string animation, float fadeLength, QueueMode queue) { return PlayQueued(animation); }
		public AnimationState CrossFadeQueued(string animation, float fadeLength, QueueMode queue, PlayMode mode) { return PlayQueued(animation, queue, mode); }
		public void Stop() { foreach (AnimationState s in m_States) s.enabled = false; }
		public void Stop(string name) { AnimationState s = Find(name); if (s != null) s.enabled = false; }
		public void Rewind() { foreach (AnimationState s in m_States) { s.time = 0f; s.startedAt = Time.time; } }
		public void Rewind(string name) { AnimationState s = Find(name); if (s != null) { s.time = 0f; s.startedAt = Time.time; } }
		public void Sample() { }
		public void SyncLayer(int layer) { }

		public IEnumerator GetEnumerator() { return m_States.ToArray().GetEnumerator(); }
	}

	public enum AnimationCullingType
	{
		AlwaysAnimate = 0,
		BasedOnRenderers = 1
	}

	public class RuntimeAnimatorController : Object
	{
		public AnimationClip[] animationClips { get; set; } = new AnimationClip[0];
	}

	public struct AnimatorStateInfo
	{
		internal int m_Name;
		internal float m_NormalizedTime;
		internal float m_Length;
		internal bool m_Loop;

		public int nameHash { get { return m_Name; } }
		public int shortNameHash { get { return m_Name; } }
		public int fullPathHash { get { return m_Name; } }
		public float normalizedTime { get { return m_NormalizedTime; } }
		public float length { get { return m_Length; } }
		public bool loop { get { return m_Loop; } }
		public int tagHash { get { return 0; } }
		public bool IsName(string name) { return Animator.StringToHash(name) == m_Name; }
		public bool IsTag(string tag) { return false; }
	}

	public struct AnimatorClipInfo
	{
		public AnimationClip clip { get; set; }
		public float weight { get; set; }
	}

	public enum AnimatorCullingMode
	{
		AlwaysAnimate = 0,
		BasedOnRenderers = 1
	}

	public enum AnimatorUpdateMode
	{
		Normal = 0,
		AnimatePhysics = 1,
		UnscaledTime = 2
	}

	// Parameters are kept per name; Play/CrossFade set the current state. Nothing is animated.
	public sealed class Animator : Behaviour
	{
		readonly Dictionary<int, int> m_Ints = new Dictionary<int, int>();
		readonly Dictionary<int, float> m_Floats = new Dictionary<int, float>();
		readonly Dictionary<int, bool> m_Bools = new Dictionary<int, bool>();
		readonly HashSet<int> m_Triggers = new HashSet<int>();
		readonly Dictionary<int, string> m_Names = new Dictionary<int, string>();
		readonly Dictionary<int, int> m_States = new Dictionary<int, int>();
		readonly Dictionary<int, float> m_StateStarted = new Dictionary<int, float>();
		readonly Dictionary<int, float> m_LayerWeights = new Dictionary<int, float>();

		public RuntimeAnimatorController runtimeAnimatorController { get; set; }
		public float speed { get; set; } = 1f;
		public bool applyRootMotion { get; set; }
		public AnimatorCullingMode cullingMode { get; set; }
		public AnimatorUpdateMode updateMode { get; set; }
		public int layerCount { get { return 1; } }
		public bool isInitialized { get { return true; } }
		public bool hasRootMotion { get { return false; } }

		public static int StringToHash(string name) { return name == null ? 0 : StableHash(name); }

		static int StableHash(string s)
		{
			unchecked
			{
				int h = (int)2166136261;
				foreach (char c in s) h = (h ^ c) * 16777619;
				return h;
			}
		}

		int Key(string name) { int h = StringToHash(name); m_Names[h] = name; return h; }

		public void SetInteger(string name, int value) { m_Ints[Key(name)] = value; }
		public void SetInteger(int id, int value) { m_Ints[id] = value; }
		public int GetInteger(string name) { int v; return m_Ints.TryGetValue(StringToHash(name), out v) ? v : 0; }
		public int GetInteger(int id) { int v; return m_Ints.TryGetValue(id, out v) ? v : 0; }
		public void SetFloat(string name, float value) { m_Floats[Key(name)] = value; }
		public void SetFloat(string name, float value, float dampTime, float deltaTime) { SetFloat(name, value); }
		public void SetFloat(int id, float value) { m_Floats[id] = value; }
		public float GetFloat(string name) { float v; return m_Floats.TryGetValue(StringToHash(name), out v) ? v : 0f; }
		public float GetFloat(int id) { float v; return m_Floats.TryGetValue(id, out v) ? v : 0f; }
		public void SetBool(string name, bool value) { m_Bools[Key(name)] = value; }
		public void SetBool(int id, bool value) { m_Bools[id] = value; }
		public bool GetBool(string name) { bool v; return m_Bools.TryGetValue(StringToHash(name), out v) && v; }
		public bool GetBool(int id) { bool v; return m_Bools.TryGetValue(id, out v) && v; }
		public void SetTrigger(string name) { m_Triggers.Add(Key(name)); }
		public void SetTrigger(int id) { m_Triggers.Add(id); }
		public void ResetTrigger(string name) { m_Triggers.Remove(StringToHash(name)); }
		public void ResetTrigger(int id) { m_Triggers.Remove(id); }
		// For a host or a test: whether a trigger is set and not yet reset.
		public bool IsTriggerSet(string name) { return m_Triggers.Contains(StringToHash(name)); }

		public void Play(string stateName) { Play(stateName, -1, 0f); }
		public void Play(string stateName, int layer) { Play(stateName, layer, 0f); }
		public void Play(string stateName, int layer, float normalizedTime) { Play(Key(stateName), layer, normalizedTime); }
		public void Play(int stateNameHash, int layer, float normalizedTime)
		{
			int l = Math.Max(0, layer);
			m_States[l] = stateNameHash;
			m_StateStarted[l] = Time.time;
		}
		public void CrossFade(string stateName, float transitionDuration) { Play(stateName); }
		public void CrossFade(string stateName, float transitionDuration, int layer) { Play(stateName, layer); }
		public void CrossFade(string stateName, float transitionDuration, int layer, float normalizedTime) { Play(stateName, layer, normalizedTime); }
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			AnimatorStateInfo info = new AnimatorStateInfo();
			int state;
			if (m_States.TryGetValue(layerIndex, out state))
			{
				info.m_Name = state;
				info.m_Length = 1f;
				info.m_NormalizedTime = (Time.time - m_StateStarted[layerIndex]) * speed;
			}
			return info;
		}
		public AnimatorStateInfo GetNextAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo(); }
		public bool IsInTransition(int layerIndex) { return false; }
		public float GetLayerWeight(int layerIndex) { float w; return m_LayerWeights.TryGetValue(layerIndex, out w) ? w : (layerIndex == 0 ? 1f : 0f); }
		public void SetLayerWeight(int layerIndex, float weight) { m_LayerWeights[layerIndex] = weight; }
		public string GetLayerName(int layerIndex) { return layerIndex == 0 ? "Base Layer" : ""; }
		public void Rebind() { }
		public void Update(float deltaTime) { }
		public void StopPlayback() { }
		public void StartPlayback() { }
	}
}
