// Stand-in for iTween: MoveBy and ShakePosition/ShakeRotation run for their time on the target and then send "oncomplete".
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Each call adds a new iTween component that waits out the delay, sends onstart, interpolates over
/// time in Update, then sends oncomplete and removes itself. Motion is linear whatever easetype
/// says, and looptype is ignored, unlike iTween, which eases with easeOutExpo by default.
/// </summary>
public class iTween : MonoBehaviour
{
	public string type, method;
	public float time, delay;
	public bool isRunning;

	[NonSerialized] Hashtable tweenArguments;
	[NonSerialized] float runningTime;
	[NonSerialized] float delayLeft;
	[NonSerialized] Vector3 startPosition;
	[NonSerialized] Vector3 moveBy;
	[NonSerialized] Vector3 startEuler;
	[NonSerialized] bool started;

	/// <summary>Pairs of name and value into a Hashtable (iTween.Hash("x", 1, "time", 2)).</summary>
	public static Hashtable Hash (params object[] args)
	{
		Hashtable hashTable = new Hashtable(args.Length / 2);
		if (args.Length % 2 != 0)
		{
			Debug.LogError("Tween Error: Hash requires an even number of arguments!");
			return null;
		}
		int i = 0;
		while (i < args.Length - 1)
		{
			hashTable.Add(args[i], args[i + 1]);
			i += 2;
		}
		return hashTable;
	}

	public static void MoveBy (GameObject target, Hashtable args)
	{
		args = CleanArgs(args);
		args["type"] = "move";
		args["method"] = "by";
		Launch(target, args);
	}

	public static void ShakePosition (GameObject target, Hashtable args)
	{
		args = CleanArgs(args);
		args["type"] = "shake";
		args["method"] = "position";
		Launch(target, args);
	}

	public static void ShakeRotation (GameObject target, Hashtable args)
	{
		args = CleanArgs(args);
		args["type"] = "shake";
		args["method"] = "rotation";
		Launch(target, args);
	}

	static Hashtable CleanArgs (Hashtable args)
	{
		Hashtable argsCopy = new Hashtable(args.Count);
		foreach (DictionaryEntry item in args) argsCopy[item.Key is string s ? s.ToLowerInvariant() : item.Key] = item.Value;
		// The callback names are case-sensitive.
		foreach (DictionaryEntry item in args)
			if (item.Value is string && item.Key is string k && (k.ToLowerInvariant() == "oncomplete" || k.ToLowerInvariant() == "onstart" || k.ToLowerInvariant() == "onupdate"))
				argsCopy[k.ToLowerInvariant()] = item.Value;
		return argsCopy;
	}

	static void Launch (GameObject target, Hashtable args)
	{
		if (target == null) return;
		args["target"] = target;
		iTween tween = target.AddComponent<iTween>();
		tween.Init(args);
	}

	static float ToFloat (object o, float defaultValue)
	{
		if (o == null) return defaultValue;
		try { return Convert.ToSingle(o, System.Globalization.CultureInfo.InvariantCulture); }
		catch (Exception) { return defaultValue; }
	}

	void Init (Hashtable args)
	{
		tweenArguments = args;
		type = (string)args["type"];
		method = (string)args["method"];
		time = ToFloat(args["time"], 1f);
		delay = ToFloat(args["delay"], 0f);
		delayLeft = delay;

		Transform t = transform;
		if (type == "move")
		{
			Vector3 by = args.Contains("amount") && args["amount"] is Vector3 v ? v : Vector3.zero;
			if (args.Contains("x")) by.x = ToFloat(args["x"], 0f);
			if (args.Contains("y")) by.y = ToFloat(args["y"], 0f);
			if (args.Contains("z")) by.z = ToFloat(args["z"], 0f);
			moveBy = by;
			if (args.Contains("speed"))
			{
				float speed = ToFloat(args["speed"], 0f);
				if (speed > 0f) time = by.magnitude / speed;
			}
		}
		isRunning = true;
	}

	void TweenStart ()
	{
		started = true;
		Transform t = transform;
		startPosition = t.localPosition;
		startEuler = t.localEulerAngles;
		CallBack("onstart");
	}

	void Update ()
	{
		if (tweenArguments == null)
		{
			// A copy made by Instantiate has no arguments: it does nothing.
			Destroy(this);
			return;
		}
		if (!isRunning) return;

		float delta = Time.deltaTime;
		if (tweenArguments.Contains("ignoretimescale") && tweenArguments["ignoretimescale"] is bool b && b)
		{
			float scale = Time.timeScale;
			// With a zero timeScale, delta becomes 0 and the tween stalls; iTween's
			// ignoretimescale uses real time and keeps running while paused.
			delta = scale > 0f ? delta / scale : 0f;
		}

		if (delayLeft > 0f)
		{
			delayLeft -= delta;
			if (delayLeft > 0f) return;
			delta = -delayLeft;
			delayLeft = 0f;
		}

		if (!started) TweenStart();

		runningTime += delta;
		float percentage = time > 0f ? Math.Min(1f, runningTime / time) : 1f;
		Apply(percentage);

		if (percentage >= 1f)
		{
			isRunning = false;
			TweenComplete();
		}
	}

	void Apply (float percentage)
	{
		Transform t = transform;
		if (type == "move")
		{
			// Adds the amount in the parent's axes; iTween's MoveBy defaults to the object's own
			// space and so follows its rotation.
			t.localPosition = startPosition + moveBy * percentage;
		}
		else if (type == "shake")
		{
			Vector3 amount = tweenArguments["amount"] is Vector3 v ? v : Vector3.zero;
			float left = 1f - percentage;
			// A fixed pattern rather than random jitter, so runs repeat.
			float sign = ((int)(runningTime * 60f) % 2 == 0) ? 1f : -1f;
			Vector3 offset = amount * (left * sign);
			if (method == "position") t.localPosition = percentage >= 1f ? startPosition : startPosition + offset;
			else t.localEulerAngles = percentage >= 1f ? startEuler : startEuler + offset;
		}
	}

	void TweenComplete ()
	{
		CallBack("oncomplete");
		Dispose();
	}

	void CallBack (string callbackType)
	{
		if (!tweenArguments.Contains(callbackType)) return;
		object cb = tweenArguments[callbackType];
		GameObject target = tweenArguments.Contains(callbackType + "target") ? tweenArguments[callbackType + "target"] as GameObject : gameObject;
		if (target == null) target = gameObject;
		object param = tweenArguments.Contains(callbackType + "params") ? tweenArguments[callbackType + "params"] : null;
		if (cb is string name)
		{
			target.SendMessage(name, param, SendMessageOptions.DontRequireReceiver);
		}
		else if (cb is Action a)
		{
			a();
		}
	}

	void Dispose ()
	{
		isRunning = false;
		Destroy(this);
	}
}
