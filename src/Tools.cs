using UnityEngine;

/// <summary>
/// Lays the 320x480 portrait design out on the screen: every length is scaled by the screen's
/// height. A centre flag measures that axis from the screen's centre and centres the rect on that
/// point, so x 0 centres it and -x mirrors it; the short forms centre x.
/// </summary>
public static class Tools
{
	public struct BoolVector2
	{
		public bool x;
		public bool y;
	}

	public const float DesignHeight = 480f;

	public static float ScreenHeightCoefficient
	{
		get { return Screen.height / DesignHeight; }
	}

	public static float ScaleScalar(this float value)
	{
		return value * ScreenHeightCoefficient;
	}

	public static float ScaleScalar(this int value)
	{
		return ScaleScalar((float)value);
	}

	public static Rect ScaledRect(float x, float y, float width, float height, bool centerX, bool centerY)
	{
		float k = ScreenHeightCoefficient;
		// E.g. centred x at 640x960 (k 2): x 45, width 60 gives 320 + 90 - 60 = 350.
		return new Rect(centerX ? Screen.width / 2f + (x - width / 2f) * k : x * k,
		                centerY ? Screen.height / 2f + (y - height / 2f) * k : y * k,
		                width * k, height * k);
	}

	public static Rect ScaledRect(float x, float y, float width, float height)
	{
		return ScaledRect(x, y, width, height, true, false);
	}

	public static Rect ScaleRect(this Rect rect, bool centerX, bool centerY)
	{
		return ScaledRect(rect.x, rect.y, rect.width, rect.height, centerX, centerY);
	}

	public static Rect ScaleRect(this Rect rect, bool centerX = true)
	{
		return ScaleRect(rect, centerX, false);
	}

	public static Rect ScaleRect(Rect rect, BoolVector2 center)
	{
		return ScaleRect(rect, center.x, center.y);
	}

	public static Rect ScaledRect(this Rect rect, bool centerX = true)
	{
		return ScaleRect(rect, centerX, false);
	}

	/// <summary>
	/// The rect moved by (dx, dy), e.g. a list entry's part moved down by the entry's padding.
	/// </summary>
	public static Rect ScaledRect(this Rect rect, float dx, float dy, bool centerX = false)
	{
		return ScaledRect(rect.x + dx, rect.y + dy, rect.width, rect.height, centerX, false);
	}

	public static Rect ScaledRect(this Rect rect, float dx, float dy, float width, float height)
	{
		return ScaledRect(rect.x + dx, rect.y + dy, width, height, false, false);
	}

	/// <summary>
	/// A rect from its x alone: at (x + dx, dy) with that size.
	/// </summary>
	public static Rect ScaledRect(this float x, float dx, float dy, float width, float height)
	{
		return new Rect(x, 0, 0, 0).ScaledRect(dx, dy, width, height);
	}

	/// <summary>
	/// Touch positions have their origin bottom-left, GUI rects top-left.
	/// </summary>
	public static bool IsInsideRect(Vector2 touchPosition, Rect guiRect)
	{
		return guiRect.Contains(new Vector2(touchPosition.x, Screen.height - touchPosition.y));
	}

	public static void SetFont(GUIText text, Font font)
	{
		text.font = font;
	}
}
