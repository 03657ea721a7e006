using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

/// <summary>
/// The host's part: sets the screen, has the engine stand-in build the levels, feeds it taps, drags
/// and keys, runs its frames and prints what it drew.
/// </summary>
public static class Host
{
	public static void Start(int width = 640, int height = 960, int level = 0)
	{
		EngineHost.Reset();
		UnityEngine.Screen.SetResolution(width, height, false);
		EngineHost.LevelBuilder = Levels.Build;
		EngineHost.LoadLevel(level);
		Frames(3);
	}

	static void Frames(int count)
	{
		for (int i = 0; i < count; i++)
			EngineHost.Frame();
	}

	public static EngineHost.DrawnControl Find(string text)
	{
		return EngineHost.Drawn.FirstOrDefault(control => control.Text == text);
	}

	public static bool Tap(string text)
	{
		EngineHost.DrawnControl control = Find(text);
		if (control == null)
			return false;
		Tap(control.Rect.x + control.Rect.width / 2, control.Rect.y + control.Rect.height / 2);
		return true;
	}

	public static void Tap(float x, float y)
	{
		EngineHost.Tap(x, y);
		Frames(3);
	}

	public static void Drag(float x, float y, float dx, float dy)
	{
		EngineHost.Drag(x, y, dx, dy);
		// Eight input frames, then the frames in which a scroll list glides to a stop.
		Frames(16);
	}

	public static void Key(string keyCodeName)
	{
		EngineHost.Key((KeyCode)System.Enum.Parse(typeof(KeyCode), keyCodeName, true));
		Frames(2);
	}

	public static void Wait(float seconds)
	{
		EngineHost.Wait(seconds);
	}

	static string F(float value)
	{
		return value.ToString("0.##", CultureInfo.InvariantCulture);
	}

	public static string Screen()
	{
		var screen = new StringBuilder("level " + Application.loadedLevel + "\n");
		foreach (EngineHost.DrawnControl control in EngineHost.Drawn)
			screen.AppendFormat("{0} \"{1}\" ({2}, {3}, {4}, {5})\n", control.Kind, control.Text,
				F(control.Rect.x), F(control.Rect.y), F(control.Rect.width), F(control.Rect.height));
		foreach (Behaviour shown in EngineHost.Shown())
		{
			Transform t = shown.transform;
			GUIText text = shown as GUIText;
			screen.AppendFormat("{0} {1}{2} at ({3}, {4}) scale ({5}, {6})\n", shown.GetType().Name, shown.gameObject.name,
				text != null ? " \"" + text.text + "\"" : "", F(t.position.x), F(t.position.y), F(t.localScale.x), F(t.localScale.y));
		}
		return screen.ToString();
	}
}
