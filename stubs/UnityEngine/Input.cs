// Stand-in for the Unity engine: Input (state the host sets each frame), Touch, TouchPhase, KeyCode.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase
	{
		Began = 0,
		Moved = 1,
		Stationary = 2,
		Ended = 3,
		Canceled = 4
	}

	public struct Touch
	{
		public Touch(int fingerId, Vector2 position, TouchPhase phase)
		{
			this.fingerId = fingerId;
			this.position = position;
			this.rawPosition = position;
			this.phase = phase;
			this.deltaPosition = Vector2.zero;
			this.deltaTime = 0f;
			this.tapCount = 1;
		}

		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 rawPosition { get; set; }
		public Vector2 deltaPosition { get; set; }
		public float deltaTime { get; set; }
		public int tapCount { get; set; }
		public TouchPhase phase { get; set; }
	}

	// The host sets input between frames (or from a posted action inside one): SetMousePosition,
	// SetMouseButton, SetKey/TapKey, SetTouch/SetTouches. An event set between frames is seen by the
	// next frame; one set inside a frame is seen by that frame. The one-frame states (button/key
	// down and up, touch Began/Moved/Ended/Canceled) end by themselves when Time.frameCount moves
	// on, so the host need not reset anything. EndFrame() clears them at once if wanted.
	public static class Input
	{
		static readonly object s_Lock = new object();
		static Vector3 s_MousePosition;
		static readonly bool[] s_MouseHeld = new bool[3];
		static readonly int[] s_MouseDownFrame = { -1, -1, -1 };
		static readonly int[] s_MouseUpFrame = { -1, -1, -1 };
		static readonly HashSet<KeyCode> s_KeysHeld = new HashSet<KeyCode>();
		static readonly Dictionary<KeyCode, int> s_KeyDownFrame = new Dictionary<KeyCode, int>();
		static readonly Dictionary<KeyCode, int> s_KeyUpFrame = new Dictionary<KeyCode, int>();
		static readonly List<Touch> s_Touches = new List<Touch>();
		static int s_TouchFrame = -1;
		static string s_InputString = "";

		// The frame in which an event set now is seen.
		static int EventFrame { get { return Time.frameCount + (EngineHost.InFrame ? 0 : 1); } }
		static int Frame { get { return Time.frameCount; } }

		public static Vector3 mousePosition { get { lock (s_Lock) return s_MousePosition; } }

		public static bool GetMouseButton(int button) { lock (s_Lock) return button >= 0 && button < 3 && (s_MouseHeld[button] || s_MouseDownFrame[button] == Frame); }
		public static bool GetMouseButtonDown(int button) { lock (s_Lock) return button >= 0 && button < 3 && s_MouseDownFrame[button] == Frame; }
		public static bool GetMouseButtonUp(int button) { lock (s_Lock) return button >= 0 && button < 3 && s_MouseUpFrame[button] == Frame; }

		public static bool GetKeyDown(KeyCode key) { lock (s_Lock) return GetKeyDownLocked(key); }
		static bool GetKeyDownLocked(KeyCode key) { int f; return s_KeyDownFrame.TryGetValue(key, out f) && f == Frame; }

		// Brings the touch list to the current frame: a touch from an earlier frame that Began or
		// Moved is now Stationary; one that Ended or was Canceled is gone.
		static void AgeTouches()
		{
			if (s_TouchFrame >= Frame) return;
			for (int i = s_Touches.Count - 1; i >= 0; i--)
			{
				Touch t = s_Touches[i];
				if (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled)
					s_Touches.RemoveAt(i);
				else if (t.phase != TouchPhase.Stationary)
				{
					t.phase = TouchPhase.Stationary;
					t.deltaPosition = Vector2.zero;
					s_Touches[i] = t;
				}
			}
			s_TouchFrame = Frame;
		}

		public static int touchCount { get { lock (s_Lock) { if (s_TouchFrame > Frame) return 0; AgeTouches(); return s_Touches.Count; } } }
		public static Touch GetTouch(int index)
		{
			lock (s_Lock)
			{
				if (s_TouchFrame <= Frame) AgeTouches();
				if (s_TouchFrame > Frame || index < 0 || index >= s_Touches.Count) throw new System.ArgumentException("Index out of bounds.");
				return s_Touches[index];
			}
		}

		// ---- Host side ----

		public static void SetMousePosition(Vector3 position) { lock (s_Lock) s_MousePosition = position; }

		// Pressing marks the button down for one frame; releasing marks it up for one frame.
		public static void SetMouseButton(int button, bool held)
		{
			if (button < 0 || button >= 3) return;
			lock (s_Lock)
			{
				if (held && !s_MouseHeld[button]) s_MouseDownFrame[button] = EventFrame;
				if (!held && s_MouseHeld[button]) s_MouseUpFrame[button] = EventFrame;
				s_MouseHeld[button] = held;
			}
		}

		// Position and left button in one call.
		public static void SetMouse(Vector3 position, bool leftHeld)
		{
			SetMousePosition(position);
			SetMouseButton(0, leftHeld);
		}

		// A press and release of the left button at a point within one frame (down and up both seen).
		public static void Click(Vector3 position)
		{
			lock (s_Lock)
			{
				s_MousePosition = position;
				s_MouseDownFrame[0] = EventFrame;
				s_MouseUpFrame[0] = EventFrame;
			}
		}

		// A press and release of a key within one frame (down seen, as a tap of the back key).
		public static void TapKey(KeyCode key)
		{
			lock (s_Lock)
			{
				s_KeyDownFrame[key] = EventFrame;
				s_KeyUpFrame[key] = EventFrame;
			}
		}

		// Forgets everything (held buttons and keys too).
		public static void Clear()
		{
			lock (s_Lock)
			{
				for (int i = 0; i < 3; i++) { s_MouseHeld[i] = false; s_MouseDownFrame[i] = -1; s_MouseUpFrame[i] = -1; }
				s_KeysHeld.Clear();
				s_KeyDownFrame.Clear();
				s_KeyUpFrame.Clear();
				s_Touches.Clear();
				s_TouchFrame = -1;
				s_InputString = "";
			}
		}
	}

	public enum KeyCode
	{
		None = 0,
		Delete = 127,
		Clear = 12,
		Escape = 27,
		Home = 278,
		End = 279,
		F2 = 283,
		Hash = 35,
		Equals = 61,
		A = 97,
		B = 98,
		C = 99,
		D = 100,
		E = 101,
		H = 104,
		L = 108,
		N = 110,
		Q = 113,
		R = 114,
		T = 116,
		X = 120,
		Z = 122,
		LeftCommand = 310,
		LeftApple = 310,
		RightCommand = 309,
		RightApple = 309
	}
}
