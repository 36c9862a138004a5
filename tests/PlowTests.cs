/*
 * These tests drive RemoveStuff through its plow levels. Level resets the engine, the static UI
 * flags and the saved unlock, then builds a loader carrying RemoveStuff and Park, wires its
 * fields, and hides what the level should show later. Clear feeds the plow snow contacts through
 * OnTriggerExit, and Enter feeds it a target or the park through OnTriggerEnter. Each test then
 * checks which objects show, which static flags are set, the saved unlock, and whether a mover
 * left z 0.
 */
using UnityEngine;
using Xunit;

// The plow clears the runway or the road, parks, and the plane or the traffic moves.
public class PlowTests : Scene
{
	/// <summary>
	/// Set by Level, so every test calls Level before touching the plow.
	/// </summary>
	RemoveStuff plow;

	// The plow (loader) carries RemoveStuff and Park; what the level shows later starts hidden.
	void Level(int level, float seconds = 301)
	{
		// The flags are static and outlive a level, so each level starts by clearing them; one
		// test runs five levels in a row.
		Engine.Clear();
		UIClass.done = UIClass.sucess = UIClass.failed = UIClass.timesup = false;
		UIClass.Timing = seconds;
		// The UI and the plow each keep their own static level number, and both must agree.
		UIClass.levelSelected = RemoveStuff.levelnum = level;
		// Only the current level stays saved as unlocked, so a win on level 1 is seen as the value
		// moving to 2.
		PlayerPrefs.DeleteAll();
		PlayerPrefs.SetInt(Constants.Player_Last_Unlock, level);
		GameObject loader = new GameObject("loader");
		// These fields are filled before Wire runs, and Wire skips fields that are already set, so
		// they stay on the loader.
		plow = loader.AddComponent<RemoveStuff>();
		plow.loader = loader;
		plow.objP = loader.AddComponent<Park>();
		Wire(plow);
		// Objects made by Wire have no tag or collider, and Enter needs the collider to send.
		plow.target.tag = "target";
		plow.target1.tag = "target1";
		plow.park1.tag = "park";
		foreach (GameObject o in new[] { plow.target, plow.target1, plow.park1 })
			o.AddComponent<BoxCollider>();
		// Hidden at the start, so that a later true can only come from the plow's own code.
		foreach (GameObject o in new[] { plow.target, plow.target1, plow.park1, plow.piledSnowPlane1, plow.piledSnowTra, plow.menu,
			plow.gameOver, plow.levelcompleted2, plow.parentImage, plow.crain, plow.dumper, plow.can2, plow.snowCrain,
			plow.pla1.c.gameObject, plow.pla2.c.gameObject, plow.cr.c.gameObject })
			o.SetActive(false);
		foreach (hoMove mover in new[] { plow.Aplane1, plow.Aplane2, plow.S1, plow.temp })
		{
			// A new object sits at the origin, so a single waypoint at z 20 lets Moved see the
			// trip.
			mover.waypoints = new[] { new GameObject("path end").transform };
			mover.waypoints[0].position = new Vector3(0, 0, 20);
		}
		// Advances one quarter-second frame once the wiring is done.
		Engine.Frame(0.25f);
	}

	void Clear(string tag, int pieces)
	{
		// Each piece is a new contact named snow with the surface's tag. On level 1, 1115 pieces
		// still leave the target hidden, and the 1116th shows it.
		for (int i = 0; i < pieces; i++)
			plow.gameObject.SendMessage("OnTriggerExit", Contact("snow", tag));
		Engine.Frame(0.25f);
	}

	void Enter(GameObject o)
	{
		plow.gameObject.SendMessage("OnTriggerEnter", o.GetComponent<Collider>());
		Engine.Frame(0.25f);
	}

	static bool Moved(hoMove mover)
	{
		// This is true only once the mover has gone past its start at z 0.
		return mover.transform.position.z > 0;
	}

	[Fact]
	public void ClearedRunwayLetsThePlaneLand()
	{
		Level(1);
		Clear("PlaneRunway", 1115);
		Assert.False(plow.target.activeSelf);
		Clear("PlaneRunway", 1);
		Assert.True(plow.target.activeSelf && plow.arrow.activeSelf);
		Enter(plow.target);
		Assert.True(plow.piledSnowPlane1.activeSelf && plow.park1.activeSelf);
		Assert.False(plow.target.activeSelf || plow.Snow.activeSelf);
		Enter(plow.park1);
		Assert.True(RemoveStuff.success && UIClass.done && plow.menu.activeSelf);
		Assert.False(plow.loader.activeSelf || plow.Aplane2.gameObject.activeSelf);
		Assert.True(plow.pla1.c.gameObject.activeSelf);
		Assert.False(plow.pla1.m.gameObject.activeSelf);
		// One second is four frames of 0.25 s.
		Run(1);
		Assert.True(Moved(plow.Aplane1));
		Assert.Equal(2, PlayerPrefs.GetInt(Constants.Player_Last_Unlock));
	}

	[Fact]
	public void LevelEightClearsTheRoadToTarget1ThenTheRunway()
	{
		Level(8);
		// Level 8 takes 679 road pieces to reach target1, then 1116 runway pieces.
		Clear("PlaneRoad", 679);
		Assert.True(plow.target1.activeSelf);
		Assert.False(plow.target.activeSelf);
		Enter(plow.target1);
		Assert.True(plow.piledSnowTra.activeSelf);
		Assert.False(plow.target1.activeSelf || plow.boxtemp.activeSelf);
		Clear("PlaneRunway", 1116);
		Enter(plow.target);
		Enter(plow.park1);
		Assert.True(RemoveStuff.success && UIClass.sucess && UIClass.done);
		Assert.False(Moved(plow.Aplane1));
		Assert.Equal(9, PlayerPrefs.GetInt(Constants.Player_Last_Unlock));
		Assert.Contains("ad shown: interstitialOnGpEnd", printed.ToString());
	}

	[Fact]
	public void ClearedRoadLetsTheTrafficMove()
	{
		Level(3);
		Clear("PlaneRoad", 679);
		Assert.True(plow.target.activeSelf);
		Enter(plow.target);
		Assert.True(plow.piledSnowTra.activeSelf && plow.park1.activeSelf);
		Enter(plow.park1);
		Assert.True(RemoveStuff.success && UIClass.done);
		Assert.False(plow.cr.c.gameObject.activeSelf);
		Run(1);
		Assert.True(plow.cr.c.gameObject.activeSelf && Moved(plow.S1));
		Assert.False(plow.cr.m.gameObject.activeSelf);
		Assert.Equal(4, PlayerPrefs.GetInt(Constants.Player_Last_Unlock));
	}

	[Fact]
	public void LevelFiveClearsItsLongRoadThenCompletes()
	{
		// The clock runs out while the level-complete screen is on its way.
		Level(5, 3);
		// This road takes 650 pieces to hide both boxes, and 1295 in all to show the target.
		Clear("PlaneRoad", 650);
		Assert.False(plow.box1.activeSelf || plow.box2.activeSelf);
		Assert.True(plow.arrow.activeSelf);
		Clear("PlaneRoad", 645);
		Assert.True(plow.target.activeSelf);
		Enter(plow.target);
		Enter(plow.park1);
		Assert.True(UIClass.done && plow.parentImage.activeSelf && plow.menu.activeSelf);
		Assert.Equal(6, PlayerPrefs.GetInt(Constants.Player_Last_Unlock));
		// That is 18 frames, past the 3 s clock, and the screen is still hidden.
		Run(4.5f);
		Assert.False(plow.levelcompleted2.activeSelf);
		// Two more frames make 5 s, and the screen shows without a time-up.
		Run(0.5f);
		Assert.True(plow.levelcompleted2.activeSelf);
		Assert.False(plow.gameOver.activeSelf || UIClass.timesup);
		Assert.Equal(0, Time.timeScale);
		Assert.False(plow.loader.activeSelf);
		Assert.Equal(6, PlayerPrefs.GetInt(Constants.Player_Last_Unlock));
	}

	[Fact]
	public void RunningOutOfTimeFailsEachKindOfPlowLevel()
	{
		Level(1, 1);
		// Six frames run past the one-second clock.
		Run(1.5f);
		Assert.True(RemoveStuff.failed && UIClass.timesup && plow.menu.activeSelf && plow.pla2.c.gameObject.activeSelf);
		Assert.False(plow.Aplane1.gameObject.activeSelf || plow.loader.activeSelf);
		Run(1);
		Assert.True(Moved(plow.Aplane2));

		Level(3, 1);
		Run(2);
		Assert.True(RemoveStuff.failed && plow.gameOver.activeSelf && Moved(plow.temp));

		Level(5, 1);
		Run(1.5f);
		Assert.True(plow.gameOver.activeSelf && plow.menu.activeSelf);
		// On level 5 a time-up shows game over but leaves failed unset.
		Assert.False(RemoveStuff.failed || plow.loader.activeSelf);
		Assert.Contains("ad shown: interstitialOnGpEnd", printed.ToString());

		Level(6, 1);
		Run(1.5f);
		Assert.True(RemoveStuff.midfailed && plow.pla2.c.gameObject.activeSelf);
		Assert.False(RemoveStuff.failed);

		Level(8, 1);
		Run(1.5f);
		Assert.True(UIClass.failed && RemoveStuff.failed);
		Assert.False(plow.pla2.c.gameObject.activeSelf);
	}

	[Fact]
	public void TheTargetCountsOnlyOnACleanRunwayAndAWinStopsTheClock()
	{
		Level(1, 3);
		// The target is forced on over a runway that still has snow, and entering it must change
		// nothing.
		plow.target.SetActive(true);
		Enter(plow.target);
		Assert.False(plow.piledSnowPlane1.activeSelf || plow.park1.activeSelf);
		Clear("PlaneRunway", 1116);
		Enter(plow.target);
		Enter(plow.park1);
		Assert.True(RemoveStuff.success);
		// Twenty frames run well past the 3 s clock, and the win keeps the time-up away.
		Run(5);
		Assert.False(RemoveStuff.failed || UIClass.timesup);

		// The level restarted after the win plays on.
		Level(1);
		Assert.True(plow.loader.activeSelf);
		Assert.False(plow.menu.activeSelf);
	}

	[Fact]
	public void LevelSixLandsThePlaneIntoTheCranePhase()
	{
		Level(6);
		// Aplane1 is pointed at the plow with the message landed. landDone is still false after 1
		// s and set by 2.5 s.
		plow.Aplane1.receiver = plow.gameObject;
		plow.Aplane1.message = "landed";
		Clear("PlaneRunway", 1116);
		Enter(plow.target);
		Enter(plow.park1);
		Assert.True(RemoveStuff.midsuccess && plow.pla1.c.gameObject.activeSelf);
		Assert.False(RemoveStuff.success || plow.loader.activeSelf || plow.gp.activeSelf);
		Run(1);
		Assert.False(RemoveStuff.landDone || plow.crain.activeSelf);
		Run(1.5f);
		Assert.True(RemoveStuff.landDone && plow.crain.activeSelf && plow.dumper.activeSelf && plow.can2.activeSelf && plow.snowCrain.activeSelf);
		Assert.False(plow.can1.activeSelf || plow.snowLoader.activeSelf || plow.boxtemp.activeSelf || plow.pla1.c.gameObject.activeSelf);
	}

	[Fact]
	public void LevelSevenTrafficMovesIntoTheCranePhase()
	{
		Level(7);
		// In the same way, S1 reports moved to the plow, and that leads into the crane phase.
		plow.S1.receiver = plow.gameObject;
		plow.S1.message = "moved";
		Clear("PlaneRoad", 679);
		Enter(plow.target);
		Enter(plow.park1);
		Assert.True(RemoveStuff.midsuccessRoad);
		Assert.False(RemoveStuff.success || plow.gp.activeSelf);
		Run(2.5f);
		Assert.True(RemoveStuff.landDone && plow.crain.activeSelf && plow.dumper.activeSelf);
		Assert.False(plow.car1.activeSelf || plow.car2.activeSelf || plow.car3.activeSelf || plow.can1.activeSelf);
	}
}
