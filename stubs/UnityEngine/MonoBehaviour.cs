// Stand-in for the Unity engine: MonoBehaviour (coroutines, Invoke, life-cycle state).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		// Life-cycle state, driven by EngineHost.
		internal bool m_Awoken;
		internal bool m_Started;
		// OnEnable has run and OnDisable has not run since.
		internal bool m_EnableCalled;
		internal readonly List<Coroutine> m_Coroutines = new List<Coroutine>();
		internal Action m_UpdateAction;
		internal Action m_LateUpdateAction;
		internal bool m_ActionsBound;

		// ---- Coroutines ----------------------------------------------------------------------

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (routine == null) throw new ArgumentNullException("routine");
			return Coroutines.Start(this, routine, null);
		}

		public void StopCoroutine(Coroutine routine) { Coroutines.Stop(this, c => ReferenceEquals(c, routine)); }
		public void StopAllCoroutines() { Coroutines.Stop(this, c => true); }

		// ---- Invoke --------------------------------------------------------------------------

		public void Invoke(string methodName, float time) { Invokes.Add(this, methodName, time, -1f); }
		public void CancelInvoke() { Invokes.Cancel(this, null); }
		public void CancelInvoke(string methodName) { Invokes.Cancel(this, methodName); }
	}
}
