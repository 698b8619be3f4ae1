using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

// Notification Center
public sealed class UINotificationCenter
{
	#region Fields

	private static UINotificationCenter _instance;

	// The Dictionary of Notifications
	Dictionary<NOTIFICATION, List<Observer>> m_notifications = new Dictionary<NOTIFICATION, List<Observer>>();
	#endregion

	#region Static Properties

	public static UINotificationCenter Instance
	{
		get {
			if( _instance == null ){ _instance = new UINotificationCenter(); }
			return _instance;
		}
	}

	#endregion

	/// <summary>
	/// Holds either a method name or a callback; the other is null.
	/// </summary>
	private class Observer
	{
		public MonoBehaviour m_ObserverScript;
		public string m_Function;
		public Action m_Action;

		public Observer(MonoBehaviour observer, string function, Action action)
		{
			m_ObserverScript = observer;
			m_Function = function;
			m_Action = action;
		}
	}

	#region Methods

	// Add an observer
	public void AddObserver(MonoBehaviour observerScript, string function, NOTIFICATION notice)
	{
		Observer observer = new Observer(observerScript ,function, null);
		List<Observer> observers;

		if(m_notifications.TryGetValue(notice, out observers) == false)
		{
			observers = new List<Observer>();
			m_notifications.Add(notice, observers);
		}

		// Duplicates are not checked, so subscribing twice means being called twice.
		observers.Add(observer);
	}

	// Add an observer
	public void AddObserver(MonoBehaviour observerScript, NOTIFICATION notice, Action action)
	{
		Observer observer = new Observer(observerScript ,null, action);
		List<Observer> observers;

		if(m_notifications.TryGetValue(notice, out observers) == false)
		{
			observers = new List<Observer>();
			m_notifications.Add(notice, observers);
		}
		observers.Add(observer);
	}

	// Remove an observer
	public void RemoveObserver(MonoBehaviour observerScript, NOTIFICATION notice)
	{
		List<Observer> observers;

		if (m_notifications.TryGetValue(notice, out observers))
		{
			// Drops every entry this script holds for the notice, whether it was added by method
			// name or by callback.
			observers.RemoveAll(x=>(x.m_ObserverScript.Equals(observerScript)));
		}
	}

	// Post a notification to Observers
	public void PostNotification(NOTIFICATION notification, params System.Object[] args)
	{
		List<Observer> observers = null;

		// Search for notifications
		if(m_notifications.TryGetValue(notification, out observers) == false)
			return;

		// Call ALL observers who are waiting for this Notification, from end to start
		for(int i=observers.Count; i>0;--i)
		{
			// Walking from the last index down means the most recently added observer is called
			// first.
			var observer = observers[i-1];

			if( observer.m_Action != null )	observer.m_Action();

			if( observer.m_Function == null )
				continue;

			Type observerType = observer.m_ObserverScript.GetType();
			// Private and static methods are found too; for a static method the target is ignored.
			MethodInfo info = observerType.GetMethod(observer.m_Function,BindingFlags.NonPublic|BindingFlags.Instance|BindingFlags.Static|BindingFlags.Public);

			// A method name that is not found is skipped without logging.
			if(info == null)
				continue;

			try
			{
				// Arguments must match the method's parameters in count and type. An exception
				// thrown inside the method arrives wrapped in TargetInvocationException, which is
				// not caught here and stops the remaining observers.
				info.Invoke(observer.m_ObserverScript, args);
			}
			catch(System.Reflection.TargetException)
			{
				// We do an Error here too; because you want to know if something went wrong
				Debug.LogError("Target Method: " + info.Name + " is wrong.");
			}
			catch(System.ArgumentException)
			{
				// We do an Error here too; because you want to know if something went wrong
				Debug.LogError("Target Method: " + info.Name + " has wrong parameter matches.");
			}
			catch(System.Reflection.TargetParameterCountException)
			{
				// We do an Error here too; because you want to know if something went wrong
				// Check if the parameters that you gave matches the real parameters
				Debug.LogError("Target Method: " + info.Name + " has different number of parameters.");
			}
		}
	}

	// Clear all the observer
	public void ClearAll()
	{
		foreach(var n in m_notifications.Keys)
		{
			var list = m_notifications[n];
			if(list!=null) list.Clear();
		}

		m_notifications.Clear();
	}
	#endregion
}
