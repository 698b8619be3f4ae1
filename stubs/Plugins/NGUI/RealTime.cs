// Stand-in for NGUI: RealTime, frame time that ignores Time.timeScale.
using UnityEngine;

public class RealTime : MonoBehaviour
{
	/// <summary>This frame's Time.deltaTime with Time.timeScale taken out (0 while time is stopped).</summary>
	public static float deltaTime
	{
		get
		{
			float scale = Time.timeScale;
			return scale > 0f ? Time.deltaTime / scale : 0f;
		}
	}
}
