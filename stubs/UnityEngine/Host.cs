// Stand-in for the Unity engine, which cannot run here: the time, input and platform facts that
// Unity's player sets each frame. Here the host, the Player, sets them.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime;
		public static float time;
	}

	public static class Application
	{
		// This is a built player, never the editor.
		public static bool isEditor { get { return false; } }
	}

	public enum KeyCode { UpArrow, DownArrow, LeftArrow, RightArrow, S }

	public enum TouchPhase { Moved }

	public enum Space { World }

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 deltaPosition;
	}

	public static class Input
	{
		// The host fills these at the start of each frame: keys pressed and released in this
		// frame, the left mouse button held or released in it, and the fingers that moved.
		public static List<KeyCode> keysDown = new List<KeyCode>();
		public static List<KeyCode> keysUp = new List<KeyCode>();
		public static bool mouseButton;
		public static bool mouseButtonUp;
		public static Vector3 mousePosition;
		public static List<Touch> touches = new List<Touch>();

		public static int touchCount { get { return touches.Count; } }

		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return keysUp.Contains(key); }
		// Only the left button, 0, is fed.
		public static bool GetMouseButton(int button) { return button == 0 && mouseButton; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && mouseButtonUp; }
		public static Touch GetTouch(int index) { return touches[index]; }
	}
}
