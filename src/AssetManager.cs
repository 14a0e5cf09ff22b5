using UnityEngine;

/// <summary>
/// Sprites from Resources by path.
/// </summary>
public class AssetManager
{
	public static Sprite GetSprite(string path)
	{
		return Resources.Load<Sprite>(path);
	}
}
