using UnityEngine;

/// <summary>
/// The button sound and the sound and music volumes, saved in PlayerPrefs ("SoundVolume",
/// "MusicVolume", 1 when never saved).
/// </summary>
public static class AudioController
{
	public static float SoundVolume = 1f;
	public static float MusicVolume = 1f;

	static AudioSource source;

	public static void LoadVolumes()
	{
		SoundVolume = PlayerPrefs.GetFloat("SoundVolume", 1f);
		MusicVolume = PlayerPrefs.GetFloat("MusicVolume", 1f);
	}

	public static void SaveVolumes()
	{
		PlayerPrefs.SetFloat("SoundVolume", SoundVolume);
		PlayerPrefs.SetFloat("MusicVolume", MusicVolume);
		PlayerPrefs.Save();
	}

	public static void PlayButtonSound()
	{
		// The sound's object goes with its level, so each level makes one and reads the saved
		// volumes then.
		if (source == null)
		{
			source = new GameObject("AudioController").AddComponent<AudioSource>();
			source.clip = Resources.Load("ButtonSound") as AudioClip;
			LoadVolumes();
		}
		source.volume = SoundVolume;
		source.Play();
	}

	/// <summary>
	/// A GUI button that plays the button sound when pressed.
	/// </summary>
	public static bool ButtonSound(this Rect rect, string text, GUIStyle style)
	{
		return Pressed(GUI.Button(rect, text, style));
	}

	public static bool ButtonSound(Rect rect, Texture2D image)
	{
		return Pressed(GUI.Button(rect, image));
	}

	static bool Pressed(bool pressed)
	{
		if (pressed)
			PlayButtonSound();
		return pressed;
	}
}
