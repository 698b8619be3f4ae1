// Stand-in for NGUI: EventDelegate, a callback stored as a target and a method name, invoked by reflection.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

[Serializable]
public class EventDelegate
{
	[Serializable]
	public class Parameter
	{
		public UnityEngine.Object obj;
		public string field;
		[NonSerialized] public object value;

		public Parameter () { }
		public Parameter (UnityEngine.Object obj, string field) { this.obj = obj; this.field = field; }
		public Parameter (object val) { value = val; }
	}

	public delegate void Callback ();

	[SerializeField] MonoBehaviour mTarget;
	[SerializeField] string mMethodName;
	[SerializeField] Parameter[] mParameters;

	public bool oneShot = false;

	[NonSerialized] Callback mCachedCallback;
	[NonSerialized] MethodInfo mMethod;

	public EventDelegate () { }
	public EventDelegate (Callback call) { Set(call); }
	public EventDelegate (MonoBehaviour target, string methodName) { Set(target, methodName); }

	public MonoBehaviour target
	{
		get { return mTarget; }
		set { mTarget = value; mCachedCallback = null; mMethod = null; }
	}

	public string methodName
	{
		get { return mMethodName; }
		set { mMethodName = value; mCachedCallback = null; mMethod = null; }
	}

	public bool isValid
	{
		get
		{
			return mCachedCallback != null || ((object)mTarget != null && mTarget != null && !string.IsNullOrEmpty(mMethodName));
		}
	}

	public bool isEnabled
	{
		get
		{
			if (mCachedCallback != null) return true;
			if ((object)mTarget == null || mTarget == null) return false;
			return mTarget.enabled;
		}
	}

	void Set (Callback call)
	{
		Clear();
		if (call == null) return;
		mCachedCallback = call;
		if (call.Target is MonoBehaviour mb)
		{
			mTarget = mb;
			mMethodName = call.Method.Name;
		}
	}

	public void Set (MonoBehaviour target, string methodName)
	{
		Clear();
		mTarget = target;
		mMethodName = methodName;
	}

	public void Clear ()
	{
		mTarget = null;
		mMethodName = null;
		mCachedCallback = null;
		mMethod = null;
		mParameters = null;
	}

	MethodInfo FindMethod ()
	{
		if (mMethod != null) return mMethod;
		if ((object)mTarget == null || string.IsNullOrEmpty(mMethodName)) return null;
		for (Type t = mTarget.GetType(); t != null; t = t.BaseType)
		{
			MethodInfo[] methods = t.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
			foreach (MethodInfo m in methods)
			{
				if (m.Name != mMethodName) continue;
				int count = m.GetParameters().Length;
				int expected = mParameters != null ? mParameters.Length : 0;
				if (count == expected) { mMethod = m; return m; }
			}
		}
		return null;
	}

	/// <summary>Runs the callback. Returns false when there is nothing to call.</summary>
	public bool Execute ()
	{
		if (mCachedCallback != null)
		{
			mCachedCallback();
			return true;
		}
		if ((object)mTarget == null || mTarget == null) return false;
		MethodInfo method = FindMethod();
		if (method == null)
		{
			Debug.LogError("Could not find method '" + mMethodName + "' on " + mTarget.GetType());
			return false;
		}
		object[] args = null;
		if (mParameters != null && mParameters.Length > 0)
		{
			args = new object[mParameters.Length];
			for (int i = 0; i < mParameters.Length; ++i)
			{
				Parameter p = mParameters[i];
				if (p.value != null || p.obj == null) args[i] = p.value;
				else if (string.IsNullOrEmpty(p.field)) args[i] = p.obj;
				else
				{
					Type pt = p.obj.GetType();
					FieldInfo fi = pt.GetField(p.field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
					if (fi != null) args[i] = fi.GetValue(p.obj);
					else
					{
						PropertyInfo pi = pt.GetProperty(p.field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
						args[i] = pi != null ? pi.GetValue(p.obj, null) : null;
					}
				}
			}
		}
		try
		{
			method.Invoke(method.IsStatic ? null : mTarget, args);
		}
		catch (TargetInvocationException ex)
		{
			System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(ex.InnerException ?? ex).Throw();
		}
		return true;
	}

	public override string ToString ()
	{
		if (mTarget != null)
		{
			string typeName = mTarget.GetType().ToString();
			return typeName + "/" + mMethodName;
		}
		return mCachedCallback != null ? "[delegate]" : null;
	}

	public override bool Equals (object obj)
	{
		if (obj == null) return !isValid;
		if (obj is Callback cb)
		{
			if (mCachedCallback != null) return mCachedCallback.Equals(cb);
			return (object)mTarget == cb.Target && mMethodName == cb.Method.Name;
		}
		if (obj is EventDelegate del)
		{
			if (mCachedCallback != null || del.mCachedCallback != null)
				return mCachedCallback != null && mCachedCallback.Equals(del.mCachedCallback);
			return (object)mTarget == (object)del.mTarget && mMethodName == del.mMethodName;
		}
		return false;
	}

	/// <summary>
	/// This stub hashes by method name, while NGUI's EventDelegate returns one fixed hash for every
	/// instance.
	/// </summary>
	public override int GetHashCode () { return mMethodName != null ? mMethodName.GetHashCode() : 0; }

	/// <summary>Runs every delegate of the list; one-shot delegates are removed after they run.</summary>
	public static void Execute (List<EventDelegate> list)
	{
		if (list == null) return;
		for (int i = 0; i < list.Count; )
		{
			EventDelegate del = list[i];
			if (del != null)
			{
				del.Execute();
				if (i >= list.Count) break;
				if (list[i] != del) continue;
				if (del.oneShot)
				{
					list.RemoveAt(i);
					continue;
				}
			}
			++i;
		}
	}

	public static bool IsValid (List<EventDelegate> list)
	{
		if (list == null) return false;
		foreach (EventDelegate del in list) if (del != null && del.isValid) return true;
		return false;
	}

	public static EventDelegate Set (List<EventDelegate> list, Callback callback)
	{
		if (list == null) return null;
		EventDelegate del = new EventDelegate(callback);
		list.Clear();
		list.Add(del);
		return del;
	}

	public static void Set (List<EventDelegate> list, EventDelegate del)
	{
		if (list == null) return;
		list.Clear();
		list.Add(del);
	}

	public static EventDelegate Add (List<EventDelegate> list, Callback callback) { return Add(list, callback, false); }

	public static EventDelegate Add (List<EventDelegate> list, Callback callback, bool oneShot)
	{
		if (list == null) return null;
		foreach (EventDelegate existing in list)
			if (existing != null && existing.Equals(callback)) return existing;
		EventDelegate del = new EventDelegate(callback);
		del.oneShot = oneShot;
		list.Add(del);
		return del;
	}

	public static void Add (List<EventDelegate> list, EventDelegate ev) { Add(list, ev, ev != null && ev.oneShot); }

	public static void Add (List<EventDelegate> list, EventDelegate ev, bool oneShot)
	{
		if (list == null || ev == null) return;
		foreach (EventDelegate existing in list)
			if (existing != null && existing.Equals(ev)) return;
		EventDelegate copy = new EventDelegate(ev.target, ev.methodName);
		copy.mCachedCallback = ev.mCachedCallback;
		copy.mParameters = ev.mParameters;
		copy.oneShot = oneShot;
		list.Add(copy);
	}
}
