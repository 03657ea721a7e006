// Stand-in for the Unity engine: Application (platform, level loading), Screen, Time and Debug.
using System;

namespace UnityEngine
{
	public enum RuntimePlatform { IPhonePlayer = 8 }

	public class AsyncOperation { }

	public static class Application
	{
		internal static int? pendingLevel;

		public static RuntimePlatform platform { get { return RuntimePlatform.IPhonePlayer; } }
		public static int loadedLevel { get; internal set; }
		// True from a LoadLevel / LoadLevelAsync call until the load, at the end of the frame.
		public static bool isLoadingLevel { get { return pendingLevel != null; } }

		public static void LoadLevel(int index) { pendingLevel = index; }
		public static AsyncOperation LoadLevelAsync(int index) { pendingLevel = index; return new AsyncOperation(); }
	}

	public static class Screen
	{
		public static int width { get; private set; } = 320;
		public static int height { get; private set; } = 480;
		public static void SetResolution(int width, int height, bool fullscreen) { Screen.width = width; Screen.height = height; }
	}

	public static class Time
	{
		// Set by the engine at each frame's start: deltaTime = EngineHost.FrameStep * timeScale.
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float timeScale = 1f;
	}

	// Log lines go to the standard error stream.
	public static class Debug
	{
		public static void Log(object message) { Console.Error.WriteLine(message); }
		// Pauses the editor; a player goes on.
		public static void Break() { }
	}
}
