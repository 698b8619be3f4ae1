// Stand-in for the Unity engine: Animator, Animation and their assets (parameter and state bookkeeping only).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class AnimationEvent
	{
		public float time { get; set; }
		public string functionName { get; set; }
	}

	public sealed class AnimationClip : Object
	{
		readonly List<AnimationEvent> m_Events = new List<AnimationEvent>();

		public AnimationClip() { name = ""; }

		public float length { get; set; } = 1f;
		public WrapMode wrapMode { get; set; }
		public AnimationEvent[] events { get { return m_Events.ToArray(); } set { m_Events.Clear(); if (value != null) m_Events.AddRange(value); } }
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
		public float length { get { return clip != null ? clip.length : 0f; } }
		internal float startedAt;
	}

	// Legacy animation: states are kept; a played state ends by the clock unless it loops.
	public sealed class Animation : Behaviour, IEnumerable
	{
		readonly List<AnimationState> m_States = new List<AnimationState>();

		public AnimationClip clip { get; set; }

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

		bool Start(AnimationState s, PlayMode mode)
		{
			if (s == null) return false;
			if (mode == PlayMode.StopAll) foreach (AnimationState o in m_States) if (o != s) o.enabled = false;
			s.enabled = true;
			s.time = s.speed < 0f ? s.length : 0f;
			s.startedAt = Time.time;
			return true;
		}

		public IEnumerator GetEnumerator() { return m_States.ToArray().GetEnumerator(); }
	}

	// Parameters are kept per name; Play/CrossFade set the current state. Nothing is animated.
	public sealed class Animator : Behaviour
	{
		readonly Dictionary<int, int> m_Ints = new Dictionary<int, int>();
		readonly Dictionary<int, string> m_Names = new Dictionary<int, string>();

		public float speed { get; set; } = 1f;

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

		/// <summary>
		/// Empty in this stub, so calling it evaluates nothing and fires no events; in Unity,
		/// Animator.Update steps the controller's state machine by deltaTime. Values given to
		/// SetInteger are only stored under their hash and never drive any state.
		/// </summary>
		public void Update(float deltaTime) { }
	}
}
