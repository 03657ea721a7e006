// Stand-in for the Unity engine: immediate-mode GUI (GUI, GUISkin, GUIStyle) and the GUIText / GUITexture elements.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

	public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }

	public class GUIStyleState
	{
		public Texture2D background;
		public Color textColor = new Color(0, 0, 0);
		internal GUIStyleState Copy() { return new GUIStyleState { background = background, textColor = textColor }; }
	}

	public class GUIStyle
	{
		GUIStyleState normalState = new GUIStyleState(), hoverState = new GUIStyleState(), activeState = new GUIStyleState();
		RectOffset paddingOffset = new RectOffset();

		public string name = "";
		public Font font;
		public int fontSize;
		public FontStyle fontStyle;
		public TextAnchor alignment;
		public bool wordWrap;
		public float fixedWidth, fixedHeight;

		public GUIStyle() { }

		public GUIStyle(GUIStyle other)
		{
			name = other.name; font = other.font; fontSize = other.fontSize; fontStyle = other.fontStyle;
			alignment = other.alignment; wordWrap = other.wordWrap; fixedWidth = other.fixedWidth; fixedHeight = other.fixedHeight;
			normal = other.normal; hoverState = other.hoverState.Copy(); active = other.active; padding = other.padding;
		}

		// Assigning a state or an offset copies it, as in Unity.
		public GUIStyleState normal { get { return normalState; } set { normalState = value.Copy(); } }
		public GUIStyleState hover { get { return hoverState; } }
		public GUIStyleState active { get { return activeState; } set { activeState = value.Copy(); } }
		public RectOffset padding { get { return paddingOffset; } set { paddingOffset = new RectOffset(value.left, value.right, value.top, value.bottom); } }
	}

	public class GUISkin : Object
	{
		public Font font;
		public GUIStyle[] customStyles = new GUIStyle[0];
		public GUIStyle button = new GUIStyle { name = "button" };
		public GUIStyle label = new GUIStyle { name = "label" };
		public GUIStyle horizontalSlider = new GUIStyle { name = "horizontalslider" };
		public GUIStyle horizontalSliderThumb = new GUIStyle { name = "horizontalsliderthumb" };
		public GUIStyle verticalScrollbar = new GUIStyle { name = "verticalscrollbar" };
	}

	public class GUIElement : Behaviour { }

	public class GUIText : GUIElement
	{
		Material ownMaterial;
		public string text = "";
		public Font font;
		public int fontSize;
		public TextAnchor anchor;
		public Material material { get { return ownMaterial ?? (ownMaterial = new Material()); } }
	}

	public class GUITexture : GUIElement
	{
		public Texture texture;
		public Rect pixelInset;
	}

	// Draws nothing: each control is recorded in EngineHost.Drawn. The frame's tap point (EngineHost.Tap)
	// is taken by the first button or slider whose rect, with group and scroll offsets, holds it.
	public static class GUI
	{
		// Where the current group or scroll view puts (0, 0) on the screen, and what of the screen it shows.
		struct Area { public float x, y; public Rect? clip; }

		static GUISkin current;
		static GUISkin builtinSkin;
		static readonly Stack<Area> areas = new Stack<Area>();
		static Area area;
		internal static Vector2? click;

		public static Color color = Color.white;
		public static Color backgroundColor = Color.white;
		public static int depth;

		public static GUISkin skin
		{
			get { return current ?? (current = BuiltinSkin); }
			set { current = value ?? BuiltinSkin; }
		}

		static GUISkin BuiltinSkin { get { return builtinSkin ?? (builtinSkin = new GUISkin { name = "BuiltinSkin" }); } }

		// Before each OnGUI call the skin, colours and areas start afresh, as in Unity.
		internal static void BeginOnGUI()
		{
			current = null;
			color = Color.white;
			backgroundColor = Color.white;
			depth = 0;
			areas.Clear();
			area = new Area();
		}

		internal static void Reset() { BeginOnGUI(); builtinSkin = null; click = null; }

		static Rect ToScreen(Rect r) { return new Rect(r.x + area.x, r.y + area.y, r.width, r.height); }

		static bool Overlaps(Rect a, Rect b) { return a.x < b.x + b.width && b.x < a.x + a.width && a.y < b.y + b.height && b.y < a.y + a.height; }

		static bool TakeClick(Rect screen)
		{
			if (click == null || !screen.Contains(click.Value) || (area.clip != null && !area.clip.Value.Contains(click.Value))) return false;
			click = null;
			return true;
		}

		// Controls wholly outside the group or scroll view are not seen and not recorded. Text: the text,
		// else the given style's name, else the texture's name, else the style background's name.
		static void Record(string kind, Rect screen, string text, GUIStyle style, Texture texture)
		{
			if (area.clip != null && !Overlaps(area.clip.Value, screen)) return;
			if (string.IsNullOrEmpty(text) && style != null) text = style.name;
			if (string.IsNullOrEmpty(text) && texture != null) text = texture.name;
			if (string.IsNullOrEmpty(text) && style != null && style.normal.background != null) text = style.normal.background.name;
			EngineHost.Drawn.Add(new EngineHost.DrawnControl { Kind = kind, Text = text ?? "", Rect = screen });
		}

		public static bool Button(Rect position, string text) { return Button(position, text, null, null); }
		public static bool Button(Rect position, string text, GUIStyle style) { return Button(position, text, null, style); }
		public static bool Button(Rect position, Texture image) { return Button(position, null, image, null); }

		static bool Button(Rect position, string text, Texture image, GUIStyle style)
		{
			Rect screen = ToScreen(position);
			Record("Button", screen, text, style, image);
			return TakeClick(screen);
		}

		public static void Label(Rect position, string text, GUIStyle style) { Record("Label", ToScreen(position), text, style, null); }
		public static void DrawTexture(Rect position, Texture image) { Record("Texture", ToScreen(position), null, null, image); }

		// A tap on the slider sets the value at the tap's x.
		public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue)
		{
			Rect screen = ToScreen(position);
			Record("Slider", screen, null, skin.horizontalSlider, null);
			Vector2 p = click.GetValueOrDefault();
			if (TakeClick(screen) && screen.width > 0)
				value = leftValue + (rightValue - leftValue) * Mathf.Clamp01((p.x - screen.x) / screen.width);
			return value;
		}

		public static void BeginGroup(Rect position)
		{
			Rect screen = ToScreen(position);
			areas.Push(area);
			area = new Area { x = screen.x, y = screen.y, clip = Clip(screen) };
		}

		public static void EndGroup() { area = areas.Pop(); }

		// The content is offset by -scrollPosition and clipped to the view; the position given back is
		// kept within the content, as Unity does.
		public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect, GUIStyle horizontalScrollbar, GUIStyle verticalScrollbar)
		{
			Rect screen = ToScreen(position);
			scrollPosition = new Vector2(
				Math.Clamp(scrollPosition.x, 0, Math.Max(0, viewRect.width - position.width)),
				Math.Clamp(scrollPosition.y, 0, Math.Max(0, viewRect.height - position.height)));
			areas.Push(area);
			area = new Area { x = screen.x - scrollPosition.x - viewRect.x, y = screen.y - scrollPosition.y - viewRect.y, clip = Clip(screen) };
			return scrollPosition;
		}

		public static void EndScrollView() { area = areas.Pop(); }

		static Rect Clip(Rect screen)
		{
			if (area.clip == null) return screen;
			Rect c = area.clip.Value;
			float x0 = Math.Max(c.x, screen.x), y0 = Math.Max(c.y, screen.y);
			float x1 = Math.Min(c.x + c.width, screen.x + screen.width), y1 = Math.Min(c.y + c.height, screen.y + screen.height);
			return new Rect(x0, y0, Math.Max(0, x1 - x0), Math.Max(0, y1 - y0));
		}
	}
}
