using UnityEngine;
using UnityEngine.UI;
using System;

/// <summary>
/// Small shared helpers: clock readings, colors and text sizing.
/// </summary>
public class Misc
{
	/// <summary>
	/// Clock readings count from this date, so they stay well above 0 (a stored 0 means "never")
	/// and fit an int.
	/// </summary>
	static readonly DateTime epoch = new DateTime(2015, 1, 1, 0, 0, 0, DateTimeKind.Utc);

	public static int GetCurrentMinutes()
	{
		return (int)(DateTime.UtcNow - epoch).TotalMinutes;
	}

	public static int GetCurrentSeconds()
	{
		return (int)(DateTime.UtcNow - epoch).TotalSeconds;
	}

	public static float GetDistanceFloat(float a, float b)
	{
		return Mathf.Abs(a - b);
	}

	/// <summary>
	/// Red, green and blue from 0 to 255, alpha from 0 to 1.
	/// </summary>
	public static Color GetColor(float r, float g, float b, float a = 1f)
	{
		return new Color(r / 255f, g / 255f, b / 255f, a);
	}

	/// <summary>
	/// Sets the alpha of the object's Image, Text and SpriteRenderer, keeping their colors.
	/// </summary>
	public static void SetColorAlpha(GameObject obj, float alpha)
	{
		Image image;
		if (obj.TryGetComponent<Image>(out image))
		{
			Color c = image.color;
			c.a = alpha;
			image.color = c;
		}
		Text text;
		if (obj.TryGetComponent<Text>(out text))
		{
			Color c = text.color;
			c.a = alpha;
			text.color = c;
		}
		SpriteRenderer sprite;
		if (obj.TryGetComponent<SpriteRenderer>(out sprite))
		{
			Color c = sprite.color;
			c.a = alpha;
			sprite.color = c;
		}
	}

	/// <summary>
	/// Sets the width of the text's rectangle to the width its content needs.
	/// </summary>
	public static void TextContentWidthFitter(Text text)
	{
		RectTransform rect = text.rectTransform;
		rect.sizeDelta = new Vector2(text.preferredWidth, rect.sizeDelta.y);
	}

	/// <summary>
	/// Sets the height of the text's rectangle to the height its content needs at its width.
	/// </summary>
	public static void TextContentHeightFitter(Text text)
	{
		RectTransform rect = text.rectTransform;
		rect.sizeDelta = new Vector2(rect.sizeDelta.x, text.preferredHeight);
	}
}
