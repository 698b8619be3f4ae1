// Stand-in for NGUI: UICamera, the UI event system's state (current scheme, touch, hovered object).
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

	public enum ClickNotification
	{
		None,
		Always,
		BasedOnDelta,
	}

	public enum EventType
	{
		World_3D,
		UI_3D,
		World_2D,
		UI_2D,
	}

	public class MouseOrTouch
	{
		public Vector2 pos;
		public Vector2 lastPos;
		public Vector2 delta;
		public Vector2 totalDelta;
		public Camera pressedCam;
		public GameObject last;
		public GameObject current;
		public GameObject pressed;
		public GameObject dragged;
		public float pressTime = 0f;
		public float clickTime = 0f;
		public ClickNotification clickNotification = ClickNotification.Always;
		public bool touchBegan = true;
		public bool pressStarted = false;
		public bool dragStarted = false;
	}

	public delegate void OnScreenResize ();
	public delegate void OnCustomInput ();

	public static List<UICamera> list = new List<UICamera>();

	public static ControlScheme currentScheme = ControlScheme.Mouse;
	public static int currentTouchID = -100;
	public static MouseOrTouch currentTouch = null;
	public static Vector2 lastTouchPosition = Vector2.zero;
	public static Camera currentCamera = null;
	public static UICamera current = null;
	public static GameObject fallThrough;
	public static GameObject genericEventHandler;
	public static bool inputHasFocus = false;
	public static bool isDragging = false;
	public static GameObject selectedObject;
	public static OnCustomInput onCustomInput;

	static GameObject mHover;

	public EventType eventType = EventType.UI_3D;
	public bool useMouse = true;
	public bool useTouch = true;
	public bool allowMultiTouch = true;
	public bool useKeyboard = true;
	public bool useController = true;
	public float mouseDragThreshold = 4f;
	public float mouseClickThreshold = 10f;
	public float touchDragThreshold = 40f;
	public float touchClickThreshold = 40f;
	public float rangeDistance = -1f;

	/// <summary>The object under the pointer; the host sets it when it sends hover events.</summary>
	public static GameObject hoveredObject
	{
		get { return mHover; }
		set { mHover = value; }
	}

	public static GameObject controllerNavigationObject { get { return selectedObject; } }

	public static int touchCount { get { return currentTouch != null ? 1 : 0; } }

	public static bool isOverUI { get { return mHover != null; } }

	public static UICamera first { get { return list.Count > 0 ? list[0] : null; } }

	public static UICamera FindCameraForLayer (int layer)
	{
		foreach (UICamera cam in list) if (cam != null && cam.gameObject.layer == layer) return cam;
		return null;
	}

	public static void Notify (GameObject go, string funcName, object obj)
	{
		if (go != null && go.activeInHierarchy)
		{
			go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
		}
	}

	public static MouseOrTouch GetTouch (int id)
	{
		if (currentTouch == null) currentTouch = new MouseOrTouch();
		return currentTouch;
	}

	protected virtual void Awake () { }

	protected virtual void OnEnable () { list.Add(this); }

	protected virtual void OnDisable () { list.Remove(this); }
}
