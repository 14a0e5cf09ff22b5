using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Sprites from Resources by path, loaded once and kept.
/// </summary>
public class AssetManager
{
	static Dictionary<string, Sprite> arraySprite = new Dictionary<string, Sprite>();

	public static Sprite GetSprite(string path)
	{
		Sprite sprite;
		if (!arraySprite.TryGetValue(path, out sprite) || sprite == null)
		{
			sprite = Resources.Load<Sprite>(path);
			arraySprite[path] = sprite;
		}
		return sprite;
	}
}
