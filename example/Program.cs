// The start: does the engine's part for the game's first scenes and no more. It builds each scene's
// objects, wires the scripts' public fields as the scene would and runs frames; the scripts decide
// what happens and which scene comes next.
// Run: dotnet run --project example -- LEVEL [LAST_OPEN]
using System;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	public static int Main(string[] args)
	{
		if (args.Length < 1)
		{
			Console.WriteLine("usage: dotnet run --project example -- LEVEL [LAST_OPEN]");
			return 1;
		}
		int chosen = int.Parse(args[0]);
		if (args.Length > 1)
			PlayerPrefs.SetInt(Constants.Player_Last_Unlock, int.Parse(args[1]));

		// LevelSelection: the Level object holds ten buttons, each with its lock overlay as child 0.
		Scene("LevelSelection");
		GameObject level = new GameObject("Level");
		for (int i = 1; i <= 10; i++)
		{
			GameObject button = new GameObject("level" + i);
			button.transform.parent = level.transform;
			new GameObject("lock").transform.parent = button.transform;
		}
		level.AddComponent<LevelController>().Level = level;
		UIClass ui = Menu();
		ui.lockGO = new GameObject("lock notice");
		ui.lockGO.SetActive(false);
		ui.imageGO = new GameObject("levels image");
		Engine.Frame(0.02f);
		for (int i = 0; i < 10; i++)
			Console.WriteLine("level " + (i + 1) + ": " + (level.transform.GetChild(i).GetChild(0).gameObject.activeSelf ? "locked" : "open"));

		Console.WriteLine("pressing level " + chosen);
		if (level.transform.GetChild(chosen - 1).GetChild(0).gameObject.activeSelf)
		{
			ui.locked();
			Console.WriteLine("lock notice shown: " + ui.lockGO.activeSelf);
			return 0;
		}
		ui.selectLevel(chosen);
		ui.select();

		// Objectives: the briefing text, then the start button.
		Scene(Application.loadedLevelName);
		ui = Menu();
		ui.t = new GameObject("objective").AddComponent<Text>();
		ui.img = new GameObject("loading image");
		Engine.Frame(0.02f);
		Console.WriteLine("objective: " + ui.t.text);
		ui.startLevel();

		// The level: its clock for a few seconds.
		Scene(Application.loadedLevelName);
		ui = Menu();
		ui.TimerMinutesText = new GameObject("clock").AddComponent<Text>();
		for (int frame = 0; frame <= 150; frame++)
		{
			Engine.Frame(0.02f);
			if (frame % 50 == 0)
				Console.WriteLine("clock: " + ui.TimerMinutesText.text);
		}
		return 0;
	}

	static void Scene(string name)
	{
		Engine.Clear();
		Application.loadedLevelName = name;
		Console.WriteLine("-- scene " + name);
	}

	static UIClass Menu()
	{
		GameObject canvas = new GameObject("canvas");
		UIClass ui = canvas.AddComponent<UIClass>();
		ui.click = canvas.AddComponent<AudioSource>();
		return ui;
	}
}
