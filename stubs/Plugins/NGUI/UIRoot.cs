// Stand-in for NGUI: UIRoot, the top of a UI tree and its scaling settings.
using System.Collections.Generic;
using UnityEngine;

public class UIRoot : MonoBehaviour
{
	public enum Scaling
	{
		Flexible,
		Constrained,
		ConstrainedOnMobiles,
	}

	public static List<UIRoot> list = new List<UIRoot>();

	public Scaling scalingStyle = Scaling.Flexible;
	public int manualHeight = 720;
	public int minimumHeight = 320;
	public int maximumHeight = 1536;

	public Scaling activeScaling { get { return scalingStyle == Scaling.ConstrainedOnMobiles ? Scaling.Constrained : scalingStyle; } }

	/// <summary>The virtual height the UI is laid out in.</summary>
	public int activeHeight
	{
		get
		{
			if (activeScaling == Scaling.Flexible)
			{
				int h = Screen.height;
				if (h < minimumHeight) return minimumHeight;
				if (h > maximumHeight) return maximumHeight;
				return h > 0 ? h : manualHeight;
			}
			return manualHeight;
		}
	}

	protected virtual void OnEnable () { list.Add(this); }

	protected virtual void OnDisable () { list.Remove(this); }
}
