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
		static int s_InputStringFrame = -1;

		// The frame in which an event set now is seen.
		static int EventFrame { get { return Time.frameCount + (EngineHost.InFrame ? 0 : 1); } }
		static int Frame { get { return Time.frameCount; } }

		public static bool multiTouchEnabled { get; set; } = true;
		public static bool simulateMouseWithTouches { get; set; } = true;
		public static bool touchSupported { get { return true; } }
		public static bool mousePresent { get; set; } = true;
		public static bool anyKey
		{
			get { lock (s_Lock) return s_KeysHeld.Count > 0 || s_MouseHeld[0] || s_MouseHeld[1] || s_MouseHeld[2]; }
		}
		public static bool anyKeyDown
		{
			get
			{
				lock (s_Lock)
				{
					foreach (int f in s_KeyDownFrame.Values) if (f == Frame) return true;
					for (int i = 0; i < 3; i++) if (s_MouseDownFrame[i] == Frame) return true;
					return false;
				}
			}
		}
		public static string inputString { get { lock (s_Lock) return s_InputStringFrame == Frame ? s_InputString : ""; } }
		public static Vector3 acceleration { get; set; }
		public static DeviceOrientation deviceOrientation { get; set; } = DeviceOrientation.LandscapeLeft;
		public static IMECompositionMode imeCompositionMode { get; set; }
		public static string compositionString { get { return ""; } }
		public static Vector2 compositionCursorPos { get; set; }

		public static Vector3 mousePosition { get { lock (s_Lock) return s_MousePosition; } }

		public static bool GetMouseButton(int button) { lock (s_Lock) return button >= 0 && button < 3 && (s_MouseHeld[button] || s_MouseDownFrame[button] == Frame); }
		public static bool GetMouseButtonDown(int button) { lock (s_Lock) return button >= 0 && button < 3 && s_MouseDownFrame[button] == Frame; }
		public static bool GetMouseButtonUp(int button) { lock (s_Lock) return button >= 0 && button < 3 && s_MouseUpFrame[button] == Frame; }

		public static bool GetKey(KeyCode key) { lock (s_Lock) return s_KeysHeld.Contains(key) || GetKeyDownLocked(key); }
		public static bool GetKeyDown(KeyCode key) { lock (s_Lock) return GetKeyDownLocked(key); }
		public static bool GetKeyUp(KeyCode key) { lock (s_Lock) { int f; return s_KeyUpFrame.TryGetValue(key, out f) && f == Frame; } }
		static bool GetKeyDownLocked(KeyCode key) { int f; return s_KeyDownFrame.TryGetValue(key, out f) && f == Frame; }
		public static bool GetKey(string name) { KeyCode k; return TryKey(name, out k) && GetKey(k); }
		public static bool GetKeyDown(string name) { KeyCode k; return TryKey(name, out k) && GetKeyDown(k); }
		public static bool GetKeyUp(string name) { KeyCode k; return TryKey(name, out k) && GetKeyUp(k); }
		public static bool GetButton(string buttonName) { return false; }
		public static bool GetButtonDown(string buttonName) { return false; }
		public static bool GetButtonUp(string buttonName) { return false; }
		public static float GetAxis(string axisName) { return 0f; }
		public static float GetAxisRaw(string axisName) { return 0f; }
		public static void ResetInputAxes() { Clear(); }

		static bool TryKey(string name, out KeyCode key)
		{
			key = KeyCode.None;
			if (string.IsNullOrEmpty(name)) return false;
			switch (name.ToLowerInvariant())
			{
				case "escape": key = KeyCode.Escape; return true;
				case "return": case "enter": key = KeyCode.Return; return true;
				case "space": key = KeyCode.Space; return true;
				case "backspace": key = KeyCode.Backspace; return true;
				case "tab": key = KeyCode.Tab; return true;
			}
			if (name.Length == 1 && char.IsLetter(name[0])) { key = (KeyCode)char.ToLowerInvariant(name[0]); return true; }
			return System.Enum.TryParse(name, true, out key);
		}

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
		public static Touch[] touches { get { lock (s_Lock) { if (s_TouchFrame > Frame) return new Touch[0]; AgeTouches(); return s_Touches.ToArray(); } } }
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

		public static void SetKey(KeyCode key, bool held)
		{
			lock (s_Lock)
			{
				if (held && s_KeysHeld.Add(key)) s_KeyDownFrame[key] = EventFrame;
				if (!held && s_KeysHeld.Remove(key)) s_KeyUpFrame[key] = EventFrame;
			}
		}

		// A key pressed and released within one frame: GetKeyDown and GetKeyUp are both true in it.
		public static void TapKey(KeyCode key)
		{
			lock (s_Lock)
			{
				s_KeyDownFrame[key] = EventFrame;
				s_KeyUpFrame[key] = EventFrame;
			}
		}

		public static void AddInputString(string text)
		{
			lock (s_Lock)
			{
				int f = EventFrame;
				if (s_InputStringFrame != f) { s_InputString = ""; s_InputStringFrame = f; }
				s_InputString += text;
			}
		}

		// Replaces the touches (seen from the event frame on; phases age as described above).
		public static void SetTouches(params Touch[] touches)
		{
			lock (s_Lock)
			{
				s_Touches.Clear();
				if (touches != null) s_Touches.AddRange(touches);
				s_TouchFrame = EventFrame;
			}
		}

		// Adds or replaces (by fingerId) one touch; deltaPosition is taken from the one it replaces.
		public static void SetTouch(Touch touch)
		{
			lock (s_Lock)
			{
				if (s_TouchFrame <= Frame) AgeTouches();
				s_TouchFrame = EventFrame;
				for (int i = 0; i < s_Touches.Count; i++)
				{
					if (s_Touches[i].fingerId == touch.fingerId)
					{
						touch.deltaPosition = touch.position - s_Touches[i].position;
						s_Touches[i] = touch;
						return;
					}
				}
				s_Touches.Add(touch);
			}
		}

		// Ends the one-frame states now (down/up flags, Began/Ended touches).
		public static void EndFrame()
		{
			lock (s_Lock)
			{
				for (int i = 0; i < 3; i++) { s_MouseDownFrame[i] = -1; s_MouseUpFrame[i] = -1; }
				s_KeyDownFrame.Clear();
				s_KeyUpFrame.Clear();
				s_InputString = "";
				s_TouchFrame = -1;
				AgeTouches();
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

	public enum IMECompositionMode
	{
		Auto = 0,
		On = 1,
		Off = 2
	}

	public enum KeyCode
	{
		None = 0,
		Backspace = 8,
		Delete = 127,
		Tab = 9,
		Clear = 12,
		Return = 13,
		Pause = 19,
		Escape = 27,
		Space = 32,
		Keypad0 = 256,
		Keypad1 = 257,
		Keypad2 = 258,
		Keypad3 = 259,
		Keypad4 = 260,
		Keypad5 = 261,
		Keypad6 = 262,
		Keypad7 = 263,
		Keypad8 = 264,
		Keypad9 = 265,
		KeypadPeriod = 266,
		KeypadDivide = 267,
		KeypadMultiply = 268,
		KeypadMinus = 269,
		KeypadPlus = 270,
		KeypadEnter = 271,
		KeypadEquals = 272,
		UpArrow = 273,
		DownArrow = 274,
		RightArrow = 275,
		LeftArrow = 276,
		Insert = 277,
		Home = 278,
		End = 279,
		PageUp = 280,
		PageDown = 281,
		F1 = 282,
		F2 = 283,
		F3 = 284,
		F4 = 285,
		F5 = 286,
		F6 = 287,
		F7 = 288,
		F8 = 289,
		F9 = 290,
		F10 = 291,
		F11 = 292,
		F12 = 293,
		F13 = 294,
		F14 = 295,
		F15 = 296,
		Alpha0 = 48,
		Alpha1 = 49,
		Alpha2 = 50,
		Alpha3 = 51,
		Alpha4 = 52,
		Alpha5 = 53,
		Alpha6 = 54,
		Alpha7 = 55,
		Alpha8 = 56,
		Alpha9 = 57,
		Exclaim = 33,
		DoubleQuote = 34,
		Hash = 35,
		Dollar = 36,
		Ampersand = 38,
		Quote = 39,
		LeftParen = 40,
		RightParen = 41,
		Asterisk = 42,
		Plus = 43,
		Comma = 44,
		Minus = 45,
		Period = 46,
		Slash = 47,
		Colon = 58,
		Semicolon = 59,
		Less = 60,
		Equals = 61,
		Greater = 62,
		Question = 63,
		At = 64,
		LeftBracket = 91,
		Backslash = 92,
		RightBracket = 93,
		Caret = 94,
		Underscore = 95,
		BackQuote = 96,
		A = 97,
		B = 98,
		C = 99,
		D = 100,
		E = 101,
		F = 102,
		G = 103,
		H = 104,
		I = 105,
		J = 106,
		K = 107,
		L = 108,
		M = 109,
		N = 110,
		O = 111,
		P = 112,
		Q = 113,
		R = 114,
		S = 115,
		T = 116,
		U = 117,
		V = 118,
		W = 119,
		X = 120,
		Y = 121,
		Z = 122,
		Numlock = 300,
		CapsLock = 301,
		ScrollLock = 302,
		RightShift = 303,
		LeftShift = 304,
		RightControl = 305,
		LeftControl = 306,
		RightAlt = 307,
		LeftAlt = 308,
		LeftCommand = 310,
		LeftApple = 310,
		LeftWindows = 311,
		RightCommand = 309,
		RightApple = 309,
		RightWindows = 312,
		AltGr = 313,
		Help = 315,
		Print = 316,
		SysReq = 317,
		Break = 318,
		Menu = 319,
		Mouse0 = 323,
		Mouse1 = 324,
		Mouse2 = 325,
		Mouse3 = 326,
		Mouse4 = 327,
		Mouse5 = 328,
		Mouse6 = 329,
		JoystickButton0 = 330,
		JoystickButton1 = 331,
		JoystickButton2 = 332,
		JoystickButton3 = 333,
		JoystickButton4 = 334,
		JoystickButton5 = 335,
		JoystickButton6 = 336,
		JoystickButton7 = 337,
		JoystickButton8 = 338,
		JoystickButton9 = 339,
		JoystickButton10 = 340,
		JoystickButton11 = 341,
		JoystickButton12 = 342,
		JoystickButton13 = 343,
		JoystickButton14 = 344,
		JoystickButton15 = 345,
		JoystickButton16 = 346,
		JoystickButton17 = 347,
		JoystickButton18 = 348,
		JoystickButton19 = 349
	}
}
