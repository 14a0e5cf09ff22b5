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
		foreach (string raw in Resources.Load<TextAsset>("English").text.Split('\n'))
		{
			string line = raw.TrimEnd('\r');
			int index = line.IndexOf('=');
			if (index > 0 && !line.StartsWith("#"))
			{
				arrayText[line.Substring(0, index)] = line.Substring(index + 1).Replace("\\n", "\n");
			}
		}
	}
}
