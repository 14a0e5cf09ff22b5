using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The example's game scene built in a fresh temporary save folder, driven by the example's own
/// commands. Tests that use it belong to the "Host" collection, as the engine stand-in is one per
/// process. Dispose deletes the save folder.
/// </summary>
public class GameHost : IDisposable
{
	public string SaveFolder { get; }

	public GameHost()
	{
		SaveFolder = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
		Restart();
		// Seeded, so that a test plays the same whichever ran before it.
		UnityEngine.Random.InitState(1);
	}

	/// <summary>
	/// A new game after its first frame: the engine has its player database, and nothing runs yet.
	/// </summary>
	public static GameHost FirstFrame()
	{
		GameHost game = new GameHost();
		Host.Step();
		return game;
	}

	/// <summary>
	/// A new game past its first tutorial (the Cat picked, the run started), with the later tutorials
	/// marked seen so that none stops play; a test that wants one sets its flag back.
	/// </summary>
	public static GameHost Playing()
	{
		GameHost game = new GameHost();
		game.Run("wait 1\nclick PopupTutorial/ButtonLeft\nwait 1\ntap\nwait 0.5");
		PlayerDatabase pdb = game.Engine.pdb;
		pdb.tutorial_upgrade = pdb.tutorial_use_skill = pdb.tutorial_loseboss = pdb.tutorial_7medals = true;
		pdb.tutorial_rebirth = pdb.tutorial_guardian = pdb.tutorial_equipment = pdb.tutorial_job = pdb.tutorial_refine_stone = true;
		return game;
	}

	/// <summary>
	/// Drops the running scene and starts again in the same save folder, as a second start would.
	/// </summary>
	public void Restart()
	{
		Host.Reset();
		Host.DataPath = SaveFolder;
		SceneGame.Register();
		Host.LoadScene(SceneGame.Name);
	}

	/// <summary>
	/// Runs commands, one a line (as the example reads them), and returns what they printed.
	/// </summary>
	public string Run(string commands)
	{
		StringWriter output = new StringWriter();
		foreach (string line in commands.Split('\n'))
		{
			Program.Run(line, output);
		}
		return output.ToString();
	}

	/// <summary>
	/// The lines the screen command prints: "Path/To/Text: text".
	/// </summary>
	public List<string> Screen()
	{
		List<string> lines = new List<string>(Run("screen").Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries));
		lines.RemoveAt(0);
		return lines;
	}

	/// <summary>
	/// The text at PATH (a name, or Parent/Child), null when there is no such text.
	/// </summary>
	public string Text(string path)
	{
		GameObject go = Host.Find(path);
		return go != null && go.TryGetComponent(out Text text) ? text.text : null;
	}

	public GameObject Find(string path)
	{
		return Host.Find(path);
	}

	public Engine Engine
	{
		get { return Resources.FindObjectsOfTypeAll<Engine>()[0]; }
	}

	public void Dispose()
	{
		Host.Reset();
		if (Directory.Exists(SaveFolder))
		{
			Directory.Delete(SaveFolder, true);
		}
	}
}
