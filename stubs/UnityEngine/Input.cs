// Stand-in for the Unity engine: Input (touches and keys), fed by EngineHost.Tap / Drag / Key.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		internal Touch(Vector2 position, Vector2 deltaPosition, TouchPhase phase) { this.position = position; this.deltaPosition = deltaPosition; this.phase = phase; }
		// Screen pixels, origin bottom-left.
		public Vector2 position { get; private set; }
		public Vector2 deltaPosition { get; private set; }
		public TouchPhase phase { get; private set; }
	}

	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z
	}

	public static class Input
	{
		internal static Touch[] current = new Touch[0];
		internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

		public static int touchCount { get { return current.Length; } }
		public static Touch[] touches { get { return (Touch[])current.Clone(); } }
		// True in the frame after EngineHost.Key(key).
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
	}
}
