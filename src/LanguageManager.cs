using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// English texts by key, read once from Resources/English.txt: one "key=value" a line, split at
/// the first '=', "\n" in a value a newline, blank lines and lines starting with '#' skipped. A key
/// with no entry is its own text.
/// </summary>
public class LanguageManager
{
	static Dictionary<string, string> arrayText;

	public static string GetStringUI(string key)
	{
		if (arrayText == null)
		{
			LoadTexts();
		}
		string value;
		if (key != null && arrayText.TryGetValue(key, out value))
		{
			return value;
		}
		return key;
	}

	static void LoadTexts()
	{
		arrayText = new Dictionary<string, string>();
		TextAsset asset = Resources.Load<TextAsset>("English");
		if (asset == null)
		{
			Debug.Log("English texts not found");
			return;
		}
		string[] lines = asset.text.Split('\n');
		foreach (string raw in lines)
		{
			string line = raw.TrimEnd('\r');
			if (line.Trim().Length == 0 || line.StartsWith("#"))
			{
				continue;
			}
			int index = line.IndexOf('=');
			if (index < 0)
			{
				continue;
			}
			arrayText[line.Substring(0, index)] = line.Substring(index + 1).Replace("\\n", "\n");
		}
	}
}
