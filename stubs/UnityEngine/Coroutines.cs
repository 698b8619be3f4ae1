// Stand-in for the Unity engine: coroutines (yield instructions, the scheduler) and Invoke.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float m_Seconds;
		public WaitForSeconds(float seconds) { m_Seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}

	public sealed class WaitForFixedUpdate : YieldInstruction
	{
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour m_Owner;
		internal IEnumerator m_Root;
		internal string m_MethodName;
		internal bool m_Done;
		internal bool m_Running;
		internal Coroutines.Wait m_Wait;
		internal int m_ResumeFrame;
		internal float m_ResumeTime;
		internal object m_WaitObject;
		internal List<Coroutine> m_Waiters;

		internal Coroutine() { }
	}

	// The coroutine scheduler. Each coroutine runs to its first yield when started, then resumes
	// in the phase of the frame that its yield asks for.
	internal static class Coroutines
	{
		internal enum Wait { None, NextFrame, Seconds, EndOfFrame, FixedUpdate, Child, Done }

		static readonly List<Coroutine> s_All = new List<Coroutine>();
		static readonly Dictionary<Type, Func<object, bool>> s_IsDone = new Dictionary<Type, Func<object, bool>>();

		internal static int Count { get { return s_All.Count; } }

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			GameObject go = owner.gameObject;
			if (Object.IsNull(owner) || go == null || !go.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + (go != null ? go.name : "") + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine();
			c.m_Owner = owner;
			c.m_Root = routine;
			c.m_MethodName = methodName;
			owner.m_Coroutines.Add(c);
			s_All.Add(c);
			Advance(c);
			return c;
		}

		internal static void Stop(MonoBehaviour owner, Predicate<Coroutine> match)
		{
			if (owner.m_Coroutines.Count == 0) return;
			foreach (Coroutine c in owner.m_Coroutines.ToArray())
			{
				if (!match(c)) continue;
				c.m_Done = true;
				c.m_Wait = Wait.None;
				owner.m_Coroutines.Remove(c);
			}
		}

		internal static void StopAll(MonoBehaviour owner) { Stop(owner, c => true); }

		static void Finish(Coroutine c)
		{
			c.m_Done = true;
			c.m_Wait = Wait.None;
			if (c.m_Owner != null) c.m_Owner.m_Coroutines.Remove(c);
			List<Coroutine> waiters = c.m_Waiters;
			c.m_Waiters = null;
			if (waiters == null) return;
			foreach (Coroutine w in waiters)
				if (!w.m_Done && w.m_Wait == Wait.Child && ReferenceEquals(w.m_WaitObject, c))
					Advance(w);
		}

		// Runs the coroutine until its next yield and records what it waits for.
		static void Advance(Coroutine c)
		{
			if (c.m_Running || c.m_Done) return;
			c.m_Wait = Wait.None;
			c.m_WaitObject = null;
			while (true)
			{
				if (c.m_Done) return;
				if (Object.IsNull(c.m_Owner)) { Finish(c); return; }
				bool more;
				c.m_Running = true;
				try
				{
					more = c.m_Root.MoveNext();
				}
				catch (Exception e)
				{
					Debug.LogException(e);
					more = false;
				}
				finally
				{
					c.m_Running = false;
				}
				if (c.m_Done) return;
				if (!more) { Finish(c); return; }

				object y = c.m_Root.Current;
				if (y == null)
				{
					c.m_Wait = Wait.NextFrame;
					c.m_ResumeFrame = Time.frameCount + 1;
					return;
				}
				WaitForSeconds wfs = y as WaitForSeconds;
				if (wfs != null)
				{
					c.m_Wait = Wait.Seconds;
					c.m_ResumeTime = Time.time + wfs.m_Seconds;
					return;
				}
				if (y is WaitForEndOfFrame) { c.m_Wait = Wait.EndOfFrame; return; }
				// WaitForFixedUpdate resumes in the one FixedUpdate phase that each Step runs,
				// before Start and Update. Unity resumes it after each FixedUpdate call of its
				// fixed-timestep loop, which can run zero or several times in one frame.
				if (y is WaitForFixedUpdate) { c.m_Wait = Wait.FixedUpdate; c.m_ResumeFrame = Time.frameCount + 1; return; }

				Coroutine child = y as Coroutine;
				if (child == null)
				{
					IEnumerator nested = y as IEnumerator;
					if (nested != null)
					{
						child = Start(c.m_Owner, nested, null);
						if (child == null) continue;
					}
				}
				if (child != null)
				{
					if (child.m_Done) continue;
					if (child.m_Waiters == null) child.m_Waiters = new List<Coroutine>();
					child.m_Waiters.Add(c);
					c.m_Wait = Wait.Child;
					c.m_WaitObject = child;
					return;
				}
				// Here any object with a bool isDone property or field holds the coroutine until
				// that value turns true. Unity honours only its own yield types, such as
				// AsyncOperation, and waits a single frame for other objects.
				if (IsDoneGetter(y.GetType()) != null)
				{
					c.m_Wait = Wait.Done;
					c.m_WaitObject = y;
					return;
				}
				// Anything else waits one frame, as the engine does.
				c.m_Wait = Wait.NextFrame;
				c.m_ResumeFrame = Time.frameCount + 1;
				return;
			}
		}

		static Func<object, bool> IsDoneGetter(Type type)
		{
			Func<object, bool> getter;
			lock (s_IsDone)
			{
				if (s_IsDone.TryGetValue(type, out getter)) return getter;
			}
			const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
			PropertyInfo p = type.GetProperty("isDone", flags);
			if (p != null && p.PropertyType == typeof(bool) && p.GetGetMethod(true) != null)
				getter = o => (bool)p.GetValue(o, null);
			else
			{
				FieldInfo f = type.GetField("isDone", flags);
				if (f != null && f.FieldType == typeof(bool))
					getter = o => (bool)f.GetValue(o);
			}
			lock (s_IsDone) s_IsDone[type] = getter;
			return getter;
		}

		static bool Ready(Coroutine c, Wait phase)
		{
			switch (c.m_Wait)
			{
				case Wait.NextFrame: return phase == Wait.NextFrame && Time.frameCount >= c.m_ResumeFrame;
				case Wait.Seconds: return phase == Wait.NextFrame && Time.time >= c.m_ResumeTime;
				case Wait.EndOfFrame: return phase == Wait.EndOfFrame;
				case Wait.FixedUpdate: return phase == Wait.FixedUpdate && Time.frameCount >= c.m_ResumeFrame;
				case Wait.Child: return phase == Wait.NextFrame && ((Coroutine)c.m_WaitObject).m_Done;
				case Wait.Done:
					if (phase != Wait.NextFrame) return false;
					try { return IsDoneGetter(c.m_WaitObject.GetType())(c.m_WaitObject); }
					catch (Exception e) { Debug.LogException(e); return true; }
				default: return false;
			}
		}

		// Resumes the coroutines waiting for this phase (NextFrame = after Update: null,
		// WaitForSeconds, isDone objects; EndOfFrame; FixedUpdate).
		internal static void Run(Wait phase)
		{
			if (s_All.Count == 0) return;
			Coroutine[] snapshot = s_All.ToArray();
			foreach (Coroutine c in snapshot)
			{
				if (c.m_Done) continue;
				if (Object.IsNull(c.m_Owner)) { c.m_Done = true; continue; }
				if (Ready(c, phase)) Advance(c);
			}
			s_All.RemoveAll(c => c.m_Done);
		}

		internal static void Clear()
		{
			foreach (Coroutine c in s_All) c.m_Done = true;
			s_All.Clear();
		}
	}

	// Invoke / InvokeRepeating: calls a method by name after a delay in game time.
	internal static class Invokes
	{
		sealed class Entry
		{
			public MonoBehaviour owner;
			public string method;
			public float time;
			public float rate;
			public bool cancelled;
		}

		static readonly List<Entry> s_Entries = new List<Entry>();

		internal static void Add(MonoBehaviour owner, string methodName, float delay, float repeatRate)
		{
			Entry e = new Entry();
			e.owner = owner;
			e.method = methodName;
			e.time = Time.time + Math.Max(0f, delay);
			e.rate = repeatRate;
			s_Entries.Add(e);
		}

		internal static void Cancel(MonoBehaviour owner, string methodName)
		{
			foreach (Entry e in s_Entries)
				if (ReferenceEquals(e.owner, owner) && (methodName == null || e.method == methodName))
					e.cancelled = true;
			s_Entries.RemoveAll(e => e.cancelled);
		}

		internal static void Run()
		{
			if (s_Entries.Count == 0) return;
			Entry[] snapshot = s_Entries.ToArray();
			foreach (Entry e in snapshot)
			{
				if (e.cancelled) continue;
				if (Object.IsNull(e.owner)) { e.cancelled = true; continue; }
				if (Time.time < e.time) continue;
				if (e.rate >= 0f) e.time = e.rate > 0f ? e.time + e.rate : Time.time + 1e-6f;
				else e.cancelled = true;
				MethodInfo m = Messages.FindMethod(e.owner.GetType(), e.method, 0);
				if (m == null || m.GetParameters().Length != 0)
				{
					Debug.LogError("Trying to Invoke method: " + e.owner.GetType().Name + "." + e.method + " couldn't be called.");
					e.cancelled = true;
					continue;
				}
				try
				{
					object r = Messages.Invoke(m, e.owner, null);
					IEnumerator routine = r as IEnumerator;
					if (routine != null && e.owner.gameObject.activeInHierarchy) Coroutines.Start(e.owner, routine, e.method);
				}
				catch (Exception ex)
				{
					Debug.LogException(ex);
				}
			}
			s_Entries.RemoveAll(e => e.cancelled);
		}

		internal static void Clear() { s_Entries.Clear(); }
	}
}
