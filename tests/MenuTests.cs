/*
 * Checks the menu-side scripts in scenes built in code. It covers which level buttons open from
 * the saved mark, which scene each button loads, each level's briefing and clock, pause and
 * resume, the result notices and the Escape exit prompt. Tests step time with Engine.Frame or Run
 * and read activeSelf flags, statics, PlayerPrefs and the stub lines in printed.
 */
using System;
using UnityEngine;
using Xunit;

// Level selection, menus, the briefing and clock, pause, result notices, the exit prompt.
public class MenuTests : Scene
{
	/// <summary>
	/// Statics outlive each xUnit test instance. PlayerPrefs is left as it is, so a test that needs
	/// an empty save clears it itself.
	/// </summary>
	public MenuTests()
	{
		UIClass.sucess = UIClass.failed = UIClass.timesup = UIClass.done = false;
		RemoveStuff.landDone = false;
		UIClass.Timing = 0;
		Application.loadedLevelName = "";
	}

	// The Level object holds ten buttons in level order, each with its lock overlay as child 0.
	static GameObject Selection()
	{
		GameObject level = new GameObject("Level");
		for (int i = 1; i <= 10; i++)
		{
			GameObject button = new GameObject("level" + i);
			button.transform.parent = level.transform;
			new GameObject("lock").transform.parent = button.transform;
		}
		new GameObject("menu").AddComponent<LevelController>().Level = level;
		Engine.Frame(0.25f);
		return level;
	}

	/// <summary>
	/// i counts from 0; a button is open only when its lock overlay, child 0, is hidden and it has
	/// a BoxCollider.
	/// </summary>
	static bool Open(GameObject level, int i)
	{
		Transform button = level.transform.GetChild(i);
		return !button.GetChild(0).gameObject.activeSelf && button.GetComponent<BoxCollider>() != null;
	}

	UIClass Menu(int level)
	{
		// Set before the object exists, so the value is in place when the next frame runs the
		// script's Awake and Start.
		UIClass.levelSelected = level;
		return Wire(new GameObject("ui").AddComponent<UIClass>());
	}

	[Fact]
	public void LevelSelectionOpensTheSavedLevels()
	{
		PlayerPrefs.DeleteAll();
		GameObject level = Selection();
		// An empty save gets mark 1 written and only level 1 opened.
		Assert.Equal(1, PlayerPrefs.GetInt(Constants.Player_Last_Unlock));
		Assert.True(Open(level, 0));
		Assert.False(Open(level, 1));

		Engine.Clear();
		PlayerPrefs.SetInt(Constants.Player_Last_Unlock, 3);
		level = Selection();
		Assert.True(Open(level, 0) && Open(level, 1) && Open(level, 2));
		Assert.False(Open(level, 3));
	}

	[Fact]
	public void MenuButtonsLoadTheirScenes()
	{
		UIClass ui = Menu(0);
		// The click is stopped first, so each press must start it again.
		Action<Action> press = button => { ui.click.Stop(); button(); Assert.True(ui.click.isPlaying); };
		press(ui.select);
		// With no level chosen, select loads nothing, and the name keeps the empty value the
		// constructor set.
		Assert.Equal("", Application.loadedLevelName);
		press(() => ui.selectLevel(4));
		press(ui.select);
		Assert.Equal("Objectives", Application.loadedLevelName);
		Time.timeScale = 0;
		press(ui.startLevel);
		Assert.Equal("level4", Application.loadedLevelName);
		Assert.Equal(1, Time.timeScale);
		press(() => ui.back("mainMenu"));
		Assert.Equal("mainMenu", Application.loadedLevelName);
		press(ui.levelMenu);
		Assert.Equal("LevelSelection", Application.loadedLevelName);
		Time.timeScale = 0;
		press(ui.mainMenu);
		Assert.Equal("mainMenu", Application.loadedLevelName);
		Assert.Equal(1, Time.timeScale);
		Application.loadedLevel = 7;
		press(ui.Restart);
		Assert.Contains("scene loaded: #7", printed.ToString());
		press(ui.locked);
		Assert.True(ui.lockGO.activeSelf);
		Assert.False(ui.imageGO.activeSelf);
		press(ui.ok);
		Assert.False(ui.lockGO.activeSelf);
		Assert.True(ui.imageGO.activeSelf);
		press(ui.MoreApps);
		press(ui.RateUS);
		Assert.Contains("URL opened: https://play.google.com/store/apps/developer", printed.ToString());
		Assert.Contains("URL opened: https://play.google.com/store/apps/details", printed.ToString());
	}

	[Fact]
	public void EachLevelGetsItsBriefingAndClock()
	{
		var briefings = new System.Collections.Generic.HashSet<string>();
		UIClass ui = null;
		for (int level = 1; level <= 10; level++)
		{
			Engine.Clear();
			ui = Menu(level);
			Engine.Frame(0.02f);
			briefings.Add(ui.t.text);
			// The clock's digits are spaced out: level 10 starts at 2:30, levels 6 to 9 at 10:00
			// and levels 1 to 5 at 5:00.
			Assert.Equal(level == 10 ? "0 2 : 3 0" : level >= 6 ? "1 0 : 0 0" : "0 5 : 0 0", ui.TimerMinutesText.text);
			Assert.True(RemoveStuff.levelnum == level && PickThings.levelnum == level && Dump.levelnum == level);
		}
		Assert.Equal(10, briefings.Count);
		Assert.DoesNotContain(null, briefings);

		// After the loop ui belongs to level 10, and one more second brings 2:30 down to 2:29. A
		// 0.5 s clock run for a second is then expected at 0.25, not -0.5.
		Run(1);
		Assert.Equal("0 2 : 2 9", ui.TimerMinutesText.text);
		UIClass.Timing = 0.5f;
		Run(1);
		Assert.Equal(0.25f, UIClass.Timing);
	}

	[Fact]
	public void PauseStopsTheGameAndResumeRestartsIt()
	{
		UIClass ui = Menu(2);
		// Started first, so pause is seen to stop each sound and resume to restart it.
		ui.GPMusic.Play();
		ui.Sloader.Play();
		ui.SDumper.Play();
		ui.SCrain.Play();
		ui.pausemenu.SetActive(false);
		ui.pauseGame();
		Assert.False(ui.GPMusic.isPlaying || ui.Sloader.isPlaying || ui.SDumper.isPlaying || ui.SCrain.isPlaying);
		Assert.True(ui.pausemenu.activeSelf && ui.parent.activeSelf);
		Assert.False(ui.canDC.activeSelf);
		Assert.Equal(0, Time.timeScale);
		Assert.Contains("ad shown: interstitialOnPause", printed.ToString());
		ui.resumeGame();
		Assert.True(ui.GPMusic.isPlaying && ui.Sloader.isPlaying && ui.SDumper.isPlaying && ui.SCrain.isPlaying);
		Assert.False(ui.pausemenu.activeSelf || ui.parent.activeSelf);
		Assert.True(ui.canDC.activeSelf);
		Assert.Equal(1, Time.timeScale);

		// From level 6, resume keeps canDC hidden while loader is active and shows it once loader
		// is hidden.
		UIClass.levelSelected = 6;
		ui.pauseGame();
		ui.resumeGame();
		Assert.False(ui.canDC.activeSelf);
		ui.loader.SetActive(false);
		ui.pauseGame();
		ui.resumeGame();
		Assert.True(ui.canDC.activeSelf);
	}

	[Fact]
	public void ResultFlagsShowTheirNoticesOnce()
	{
		UIClass ui = Menu(1);
		foreach (GameObject panel in new[] { ui.parent, ui.success, ui.gameover, ui.time, ui.doneTask })
			panel.SetActive(false);
		// All result flags are raised at once: one frame must show every notice and clear all five
		// flags, so no notice shows twice.
		UIClass.sucess = RemoveStuff.success = true;
		UIClass.failed = RemoveStuff.failed = true;
		UIClass.timesup = true;
		ui.GPMusic.Play();
		Engine.Frame(0.25f);
		Assert.True(ui.parent.activeSelf && ui.success.activeSelf && ui.gameover.activeSelf && ui.time.activeSelf);
		Assert.False(UIClass.sucess || RemoveStuff.success || UIClass.failed || RemoveStuff.failed || UIClass.timesup);
		Assert.False(ui.GPMusic.isPlaying);
		Assert.True(ui.failPlay.isPlaying);
		Run(5.5f);
		Assert.False(ui.time.activeSelf || ui.parent.activeSelf);
		Assert.Equal(2, printed.ToString().Split("ad shown: interstitialOnGpEnd").Length - 1);

		UIClass.done = true;
		Engine.Frame(0.25f);
		Assert.True(ui.doneTask.activeSelf && ui.successPlay.isPlaying);
		ui.parent.SetActive(true);
		Run(5.5f);
		Assert.False(ui.doneTask.activeSelf || ui.parent.activeSelf);
	}

	[Fact]
	public void TheTimeUpNoticeHidesTheOverlayOnlyOnItsLevels()
	{
		UIClass ui = Menu(2);
		// On level 2, time-up hides its notice and keeps the overlay; from level 6 it hides the
		// overlay too, unless RemoveStuff.landDone is set.
		UIClass.timesup = true;
		Run(6);
		Assert.False(ui.time.activeSelf);
		Assert.True(ui.parent.activeSelf);

		UIClass.levelSelected = 6;
		UIClass.timesup = true;
		Run(6);
		Assert.False(ui.parent.activeSelf);

		ui.parent.SetActive(true);
		RemoveStuff.landDone = true;
		UIClass.timesup = true;
		Run(6);
		Assert.True(ui.parent.activeSelf);
	}

	[Fact]
	public void EscapeOpensTheExitPrompt()
	{
		exiting exit = Wire(new GameObject("exit").AddComponent<exiting>());
		exit.exitlayer.SetActive(false);
		Engine.Frame(0.25f);
		Assert.False(exit.exitlayer.activeSelf);
		Input.held.Add(KeyCode.Escape);
		// GetKeyDown is true only in the frame the key goes down, so holding Escape for 0.5 s
		// opens the prompt and shows the exit ad once.
		Run(0.5f);
		Input.held.Clear();
		Assert.True(exit.exitlayer.activeSelf && exit.click.isPlaying);
		Assert.Equal(1, printed.ToString().Split("ad shown: interstitialOnExit at gameExit").Length - 1);
		exit.no();
		Assert.False(exit.exitlayer.activeSelf);
		// A frame with no key clears the keys remembered from the last frame; without it the next
		// Escape would not count as going down.
		Engine.Frame(0.25f);
		Input.held.Add(KeyCode.Escape);
		Engine.Frame(0.25f);
		Input.held.Clear();
		Assert.True(exit.exitlayer.activeSelf);
		exit.no();
		// no closes the prompt without quitting; yes is what prints quit.
		Assert.DoesNotContain("quit", printed.ToString());
		exit.yes();
		Assert.Contains("quit", printed.ToString());
	}
}
