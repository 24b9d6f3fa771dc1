// Stand-in for Unity's Input: keys, the mouse and touches, as the host sets them for each frame.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode
	{
		None, Backspace, Tab, Return, Escape, Space,
		A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow, DownArrow, RightArrow, LeftArrow
	}

	public struct Touch
	{
		internal Touch (Vector2 position, TouchPhase phase) { this.position = position; this.phase = phase; }
		public Vector2 position { get; }
		public TouchPhase phase { get; }
	}

	public static class Input
	{
		internal static HashSet<KeyCode> down = new HashSet<KeyCode> (), up = new HashSet<KeyCode> (), pendingUp = new HashSet<KeyCode> ();
		internal static bool mouseHeld, mouseWasHeld, mouseDown, mouseUp;
		internal static List<Touch> touches = new List<Touch> ();

		public static bool GetKeyDown (KeyCode key) => down.Contains (key);
		public static bool GetKeyUp (KeyCode key) => up.Contains (key);
		/// <summary>
		/// Only button 0 is tracked here, so any other button always gives false, unlike Unity,
		/// which also reports buttons 1 and 2.
		/// </summary>
		public static bool GetMouseButtonDown (int button) => button == 0 && mouseDown;
		public static bool GetMouseButtonUp (int button) => button == 0 && mouseUp;
		public static Vector3 mousePosition { get; internal set; }
		public static int touchCount => touches.Count;
		public static Touch GetTouch (int index) => touches[index];

		internal static void EndFrame ()
		{
			down.Clear ();
			up = pendingUp;
			pendingUp = new HashSet<KeyCode> ();
			mouseWasHeld = mouseHeld;
			mouseDown = mouseUp = false;
		}

		internal static void Reset ()
		{
			down.Clear ();
			up.Clear ();
			pendingUp.Clear ();
			mouseHeld = mouseWasHeld = mouseDown = mouseUp = false;
			mousePosition = Vector3.zero;
			touches.Clear ();
		}
	}
}
