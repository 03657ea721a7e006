// Stand-in for the Unity engine: Resources.Load and the asset types (textures, fonts, audio clips, skins; materials).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public class Texture : Object
	{
		public int width { get; internal set; }
		public int height { get; internal set; }
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class Font : Object { }

	public class AudioClip : Object { }

	public class Material : Object
	{
		public Color color = Color.white;
		public Vector2 mainTextureOffset;
	}

	public static class Resources
	{
		// The folder the build copies src/Assets/Resources to.
		public static string Root = Path.Combine(AppContext.BaseDirectory, "Resources");
		static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		internal static void Reset() { loaded.Clear(); }

		// The asset at Root/path with its kind by extension (.png, .ttf, .wav, .guiskin); null where no file is.
		// The same path gives the same object, as Unity's assets are shared.
		public static Object Load(string path)
		{
			Object asset;
			if (loaded.TryGetValue(path, out asset)) return asset;
			string file = Path.Combine(Root, path);
			string name = Path.GetFileName(path);
			if (File.Exists(file + ".png")) asset = LoadPng(file + ".png");
			else if (File.Exists(file + ".ttf")) asset = new Font();
			else if (File.Exists(file + ".wav")) asset = new AudioClip();
			else if (File.Exists(file + ".guiskin")) asset = LoadSkin(file + ".guiskin");
			else return null;
			asset.name = name;
			loaded[path] = asset;
			return asset;
		}

		// Width and height are read from the PNG's IHDR chunk (big-endian, at bytes 16 and 20).
		static Texture2D LoadPng(string file)
		{
			var b = new byte[24];
			using (var s = File.OpenRead(file)) if (s.Length < 24) return new Texture2D(0, 0); else s.ReadExactly(b, 0, 24);
			Func<int, int> be = i => (b[i] << 24) | (b[i + 1] << 16) | (b[i + 2] << 8) | b[i + 3];
			return new Texture2D(be(16), be(20));
		}

		// Line 1: the skin font's resource path (may be empty); then one custom style name a line. Each
		// custom style gets a blank texture, named after it, as normal and hover background.
		static GUISkin LoadSkin(string file)
		{
			string[] lines = File.ReadAllLines(file);
			var skin = new GUISkin();
			if (lines.Length > 0 && lines[0].Trim() != "") skin.font = Load(lines[0].Trim()) as Font;
			var styles = new List<GUIStyle>();
			for (int i = 1; i < lines.Length; i++)
			{
				string styleName = lines[i].Trim();
				if (styleName == "") continue;
				var style = new GUIStyle { name = styleName };
				style.normal.background = new Texture2D(1, 1) { name = styleName };
				style.hover.background = new Texture2D(1, 1) { name = styleName };
				styles.Add(style);
			}
			skin.customStyles = styles.ToArray();
			return skin;
		}
	}
}
