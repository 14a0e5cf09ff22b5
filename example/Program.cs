using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// The start: builds the game scene with ./save as the save folder, then reads commands, one a line, from
/// the file given or from standard input, and echoes each with "> " so the output reads as a transcript.
/// </summary>
public static class Program
{
	public static void Main(string[] args)
	{
		Host.DataPath = Path.Combine(Directory.GetCurrentDirectory(), "save");
		SceneGame.Register();
		Host.LoadScene(SceneGame.Name);
		TextReader input = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
		string line;
		while (!Host.QuitRequested && (line = input.ReadLine()) != null)
		{
			Run(line, Console.Out);
		}
	}

	/// <summary>
	/// Runs one command: wait S, click PATH, drag PATH PATH, key K, tap, pause, resume, seed N, screen.
	/// </summary>
	public static void Run(string line, TextWriter output)
	{
		string[] words = line.Trim().Split(' ', 2);
		if (words[0] == "" || words[0].StartsWith("#"))
		{
			return;
		}
		output.WriteLine("> " + line.Trim());
		try
		{
			Command(words[0], words.Length > 1 ? words[1].Trim() : "", output);
		}
		catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException)
		{
			output.WriteLine("cannot read: " + line.Trim());
		}
		if (Host.QuitRequested)
		{
			output.WriteLine("(the game quit)");
		}
	}

	static void Command(string name, string rest, TextWriter output)
	{
		switch (name)
		{
			case "wait":
				Host.Wait(float.Parse(rest, CultureInfo.InvariantCulture));
				break;
			case "click":
				GameObject button = Shown(rest, output);
				if (button != null)
				{
					Wire(button);
					Host.PointerDown(button);
					Host.PointerUp(button);
				}
				break;
			case "drag":
				string[] paths = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
				GameObject dragged = Shown(paths[0], output);
				GameObject onto = Shown(paths[1], output);
				if (dragged != null && onto != null)
				{
					Host.Drag(dragged, onto);
				}
				break;
			case "key":
				Host.PressKey(Enum.Parse<KeyCode>(rest, true));
				break;
			case "tap":
				Host.MouseUp();
				break;
			case "pause":
				Host.Pause();
				break;
			case "resume":
				Host.Resume();
				break;
			case "seed":
				UnityEngine.Random.InitState(int.Parse(rest));
				break;
			case "screen":
				foreach ((string path, string text) in Host.ActiveTexts())
				{
					output.WriteLine(path + ": " + text.Replace("\n", "\\n"));
				}
				break;
			default:
				output.WriteLine("unknown command: " + name);
				break;
		}
	}

	static GameObject Shown(string path, TextWriter output)
	{
		GameObject go = Host.Find(path);
		if (go == null || !go.activeInHierarchy)
		{
			output.WriteLine(path + (go == null ? ": no such object" : ": not on screen"));
			return null;
		}
		return go;
	}

	/// <summary>
	/// As the inspector did: an object with no pointer handler gets a button behaviour, and a button wired
	/// to nothing sends its clicks to the nearest clickable script above it, else to the engine.
	/// </summary>
	public static void Wire(GameObject go)
	{
		if (go.TryGetComponent(out IPointerDownHandler _) || go.TryGetComponent(out IPointerUpHandler _))
		{
			if (!go.TryGetComponent(out GenericButtonBehaviour _))
			{
				return;
			}
		}
		GenericButtonBehaviour button = go.GetComponent<GenericButtonBehaviour>();
		if (button.clickable != null || button.engine != null)
		{
			return;
		}
		for (Transform t = go.transform; t != null; t = t.parent)
		{
			if (t.gameObject.TryGetComponent(out ClickableGenericButton clickable))
			{
				button.clickable = clickable;
				return;
			}
		}
		button.engine = Resources.FindObjectsOfTypeAll<Engine>()[0];
	}
}
