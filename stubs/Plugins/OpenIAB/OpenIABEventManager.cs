// Stand-in for OpenIAB (OnePF): OpenIABEventManager, the billing events; they are raised on the frame after the call.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace OnePF
{
	/// <summary>
	/// Post queues a callback under a lock and makes sure one DontDestroyOnLoad instance exists,
	/// found or created. Its Update runs DispatchPending, which empties the queue before running
	/// the copy, so a callback that posts again waits for the next dispatch.
	/// </summary>
	public class OpenIABEventManager : MonoBehaviour
	{
		public static event Action billingSupportedEvent;
		public static event Action<string> billingNotSupportedEvent;
		public static event Action<Inventory> queryInventorySucceededEvent;
		public static event Action<string> queryInventoryFailedEvent;
		public static event Action<Purchase> purchaseSucceededEvent;
		public static event Action<int, string> purchaseFailedEvent;
		public static event Action<Purchase> consumePurchaseSucceededEvent;
		public static event Action<string> consumePurchaseFailedEvent;

		static readonly List<Action> s_pending = new List<Action>();
		static OpenIABEventManager s_instance;

		static void EnsureInstance ()
		{
			if (s_instance != null) return;
			s_instance = FindObjectOfType(typeof(OpenIABEventManager)) as OpenIABEventManager;
			if (s_instance == null)
			{
				GameObject go = new GameObject("OpenIABEventManager");
				DontDestroyOnLoad(go);
				s_instance = go.AddComponent<OpenIABEventManager>();
			}
		}

		internal static void Post (Action a)
		{
			lock (s_pending) s_pending.Add(a);
			EnsureInstance();
		}

		/// <summary>Raises the events waiting (the frame loop does it in Update; a test may call it).</summary>
		public static void DispatchPending ()
		{
			Action[] due;
			lock (s_pending)
			{
				due = s_pending.ToArray();
				s_pending.Clear();
			}
			foreach (Action a in due) a();
		}

		void Update () { DispatchPending(); }

		void OnDestroy () { if (s_instance == this) s_instance = null; }

		internal static void RaiseBillingSupported () { if (billingSupportedEvent != null) billingSupportedEvent(); }
		internal static void RaiseQueryInventorySucceeded (Inventory i) { if (queryInventorySucceededEvent != null) queryInventorySucceededEvent(i); }
		internal static void RaisePurchaseSucceeded (Purchase p) { if (purchaseSucceededEvent != null) purchaseSucceededEvent(p); }
		internal static void RaisePurchaseFailed (int code, string e) { if (purchaseFailedEvent != null) purchaseFailedEvent(code, e); }
		internal static void RaiseConsumeSucceeded (Purchase p) { if (consumePurchaseSucceededEvent != null) consumePurchaseSucceededEvent(p); }
		internal static void RaiseConsumeFailed (string e) { if (consumePurchaseFailedEvent != null) consumePurchaseFailedEvent(e); }
	}
}
