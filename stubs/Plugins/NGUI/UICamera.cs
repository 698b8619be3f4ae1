// Stand-in for NGUI: UICamera, the UI event system's state (current scheme and camera).
using System.Collections.Generic;
using UnityEngine;

public class UICamera : MonoBehaviour
{
	public enum ControlScheme
	{
		Mouse,
		Touch,
		Controller,
	}

	public class MouseOrTouch
	{
		public GameObject current;
	}

	public static List<UICamera> list = new List<UICamera>();

	public static ControlScheme currentScheme = ControlScheme.Mouse;
	public static UICamera current = null;

	protected virtual void Awake () { }

	protected virtual void OnEnable () { list.Add(this); }

	protected virtual void OnDisable () { list.Remove(this); }
}
