using UnityEngine;

/// <summary>
/// Log of the battle code. DebugLog prints only while GD.showIngameLog is on; errors always print.
/// </summary>
public class SelectorLog
{
	static SelectorLog s_instance = null;
	public static SelectorLog Instance
	{
		get {
			if (s_instance == null)
				s_instance = new SelectorLog();
			return s_instance;
		}
	}

	public void DebugLog(string msg)
	{
		GDInstance gd = SelectorData.GD;
		if (gd == null || gd.showIngameLog)
			Debug.Log(msg);
	}

	public void DebugErrorLog(string msg)
	{
		Debug.LogError(msg);
	}
}
