/*
 * Drives the crane, truck, dump and belt scripts in scenes built in code and checks what they
 * show, hide, save and print. Tests build the objects and run a first frame so Awake and Start see
 * them. They then send trigger messages by name, as collisions would, and step time with
 * Engine.Frame or Run. Assertions read activeSelf flags, tags, rotations, PlayerPrefs and the stub
 * lines in printed, such as the ads shown.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The crane loads the truck, the truck backs to the dump, the dump empties it, the belt scrolls.
public class CraneTests : Scene
{
	Collider truck = Contact("truck", "dumperBack");

	public CraneTests()
	{
		// Statics outlive each xUnit test instance, so a win, timeout or unlock left by an earlier
		// test would otherwise show here.
		UIClass.done = UIClass.timesup = false;
		Dump.success = false;
		PlayerPrefs.DeleteAll();
	}

	static void Start(int level, float seconds)
	{
		UIClass.levelSelected = PickThings.levelnum = Dump.levelnum = level;
		UIClass.Timing = seconds;
		// Marks the level itself as the last open one, so a win should move the mark to level + 1,
		// as 9 becomes 10 in LevelNineTakesSixLoadsAndOpensLevelTen; Dumper then overrides the
		// mark to test replays.
		PlayerPrefs.SetInt(Constants.Player_Last_Unlock, level);
	}

	// The scoop carries PickThings; its parent and grandparent are the arm's joints, above them the base.
	static PickThings Crane(int level, float seconds = 301)
	{
		Start(level, seconds);
		// arm starts null, so the base has no parent; each part hangs under the one before, which
		// leaves arm at the scoop.
		Transform arm = null;
		foreach (string name in new[] { "base", "upper joint", "lower joint", "scoop" })
		{
			GameObject part = new GameObject(name);
			part.transform.parent = arm;
			arm = part.transform;
		}
		PickThings crane = Wire(arm.gameObject.AddComponent<PickThings>());
		foreach (Slider slider in new[] { crane.rotation, crane.picker, crane.halfFront, crane.fullFront })
			slider.value = 0.5f;
		GameObject[] piles = { crane.sn1, crane.sn2, crane.sn3, crane.sn4, crane.sn5, crane.sn6 };
		for (int i = 0; i < 6; i++)
		{
			// Load passes pile.GetComponent<Collider>(), which finds this BoxCollider as a
			// Collider subclass; without it the trigger would carry null.
			piles[i].name = "snow" + (i + 1);
			piles[i].tag = "droppedSnow1";
			piles[i].AddComponent<BoxCollider>();
		}
		foreach (GameObject o in new[] { crane.cu, crane.snowTemp1, crane.snowTemp2, crane.snowTemp3, crane.snowTemp4, crane.snowTemp5,
			crane.snowMain, crane.snowR, crane.success, crane.gameOver, crane.parentImage, crane.dumpPlace, crane.arrowDP, crane.gpd, crane.camDumper })
			o.SetActive(false);
		Engine.Frame(0.25f);
		return crane;
	}

	void Load(PickThings crane, GameObject pile)
	{
		crane.gameObject.SendMessage("OnTriggerEnter", pile.GetComponent<Collider>());
		crane.gameObject.SendMessage("OnTriggerEnter", truck);
		crane.gameObject.SendMessage("OnTriggerExit", truck);
		Engine.Frame(0.25f);
	}

	[Fact]
	public void ThreeLoadsFillTheTruckAndHandOverToIt()
	{
		PickThings crane = Crane(2);
		crane.gameObject.SendMessage("OnTriggerEnter", crane.sn1.GetComponent<Collider>());
		// Picking sn1 hides it, shows cu and retags sn2 and sn3 as droppedSnow2 until the drop
		// into the truck tags them back.
		Assert.True(crane.cu.activeSelf && crane.sn2.CompareTag("droppedSnow2") && crane.sn3.CompareTag("droppedSnow2"));
		Assert.False(crane.sn1.activeSelf);
		crane.gameObject.SendMessage("OnTriggerEnter", truck);
		Assert.True(crane.snowTemp1.activeSelf && crane.sn2.CompareTag("droppedSnow1"));
		Assert.False(crane.cu.activeSelf);
		crane.gameObject.SendMessage("OnTriggerExit", truck);
		Load(crane, crane.sn2);
		Assert.True(crane.snowTemp2.activeSelf);
		Assert.False(crane.snowTemp1.activeSelf || crane.dumpPlace.activeSelf);
		Load(crane, crane.sn3);
		// On level 2 the third load hands over to the truck: its camera, the dump place, the arrow
		// and gpd show, while cri, camCrain and gpc hide.
		Assert.True(crane.snowMain.activeSelf && crane.camDumper.activeSelf && crane.dumpPlace.activeSelf && crane.arrowDP.activeSelf && crane.gpd.activeSelf);
		Assert.False(crane.cri.activeSelf || crane.camCrain.activeSelf || crane.gpc.activeSelf);
	}

	[Fact]
	public void AnEmptyScoopAddsNoLoad()
	{
		PickThings crane = Crane(2);
		crane.gameObject.SendMessage("OnTriggerEnter", truck);
		Assert.False(crane.snowTemp1.activeSelf);
		Load(crane, crane.sn1);
		Assert.True(crane.snowTemp1.activeSelf);
		Assert.False(crane.snowTemp2.activeSelf);
	}

	[Fact]
	public void SlidersTurnTheArmWithinItsLimits()
	{
		PickThings crane = Crane(2);
		Transform scoop = crane.transform, lower = scoop.parent, upper = lower.parent, arm = upper.parent;
		// The lower joint's rotation, as the scene holds it, has w below 0.
		lower.rotation = new Quaternion(0.4f, 0, 0, -0.9165f);
		scoop.rotation = Quaternion.identity;
		Action<Slider, float, Func<float>, float, Action> turn = (slider, value, component, limit, release) =>
		{
			// Moves the slider to one end. After 15 s the component must sit within 0.03 of its
			// limit and differ from its start at two decimals; release must then put the slider
			// back at 0.5 and stop the component moving.
			float before = component();
			slider.value = value;
			Run(15);
			Assert.InRange(component(), limit - 0.03f, limit + 0.03f);
			Assert.NotEqual(before, component(), 2);
			release();
			before = component();
			Run(1);
			Assert.Equal(0.5f, slider.value);
			Assert.Equal(before, component());
		};
		// Tests both ends of each slider: picker is read on the scoop, halfFront on the lower
		// joint, fullFront on the upper joint and rotation on the base.
		turn(crane.picker, 0, () => scoop.rotation.x, -0.5f, crane.onValueLeaveP);
		turn(crane.picker, 1, () => scoop.rotation.x, -0.05f, crane.onValueLeaveP);
		turn(crane.halfFront, 0, () => lower.rotation.x, 0.55f, crane.onValueLeaveHF);
		turn(crane.halfFront, 1, () => lower.rotation.x, 0.2f, crane.onValueLeaveHF);
		turn(crane.fullFront, 0, () => upper.rotation.x, -0.4f, crane.onValueLeaveFF);
		turn(crane.fullFront, 1, () => upper.rotation.x, -0.05f, crane.onValueLeaveFF);
		turn(crane.rotation, 0, () => arm.rotation.y, 0.7f, crane.onValueLeaveR);
		turn(crane.rotation, 1, () => arm.rotation.y, -0.7f, crane.onValueLeaveR);
	}

	[Fact]
	public void LevelNineTakesSixLoadsAndOpensLevelTen()
	{
		PickThings crane = Crane(9);
		Load(crane, crane.sn1);
		Load(crane, crane.sn2);
		Assert.False(crane.snowR.activeSelf);
		Load(crane, crane.sn3);
		// Level 9 shows snowR from the third load on and keeps gpc active, unlike level 2, where
		// the third load hands over.
		Assert.True(crane.snowR.activeSelf && crane.snowTemp3.activeSelf);
		Assert.True(crane.gpc.activeSelf);
		Load(crane, crane.sn4);
		Load(crane, crane.sn5);
		Assert.False(crane.success.activeSelf);
		Load(crane, crane.sn6);
		Engine.Frame(0.25f);
		Assert.True(crane.snowMain.activeSelf && crane.success.activeSelf && crane.parentImage.activeSelf && UIClass.done);
		Assert.Equal(10, PlayerPrefs.GetInt(Constants.Player_Last_Unlock));
		Run(1);
		Assert.Equal(10, PlayerPrefs.GetInt(Constants.Player_Last_Unlock));
		// One more second must neither raise the mark again nor show the end ad twice; Split gives
		// one more part than there are matches.
		Assert.Equal(1, printed.ToString().Split("ad shown: interstitialOnGpEnd").Length - 1);
	}

	[Fact]
	public void RunningOutOfTimeEndsTheCraneInGameOver()
	{
		// A 1 s clock, set before the first frame and followed by 1.5 s more, is expected to run
		// out.
		PickThings crane = Crane(2, 1);
		Run(1.5f);
		Assert.True(UIClass.timesup && crane.gameOver.activeSelf && crane.parentImage.activeSelf && crane.failPlay.isPlaying);
		Assert.False(crane.gpc.activeSelf || crane.gpd.activeSelf);

		Engine.Clear();
		// timesup is static and still true from the first run, so it is cleared before level 9 is
		// checked the same way.
		UIClass.timesup = false;
		crane = Crane(9, 1);
		Run(1.5f);
		Assert.True(UIClass.timesup && crane.gameOver.activeSelf);
		Assert.False(crane.success.activeSelf);
	}

	[Fact]
	public void TheTruckReachesTheDump()
	{
		Dumping truck = Wire(new GameObject("truck").AddComponent<Dumping>());
		truck.dumpButton.SetActive(false);
		truck.camera1.SetActive(false);
		truck.dumper.accelBack = 1;
		truck.dumpPlace.transform.position = new Vector3(10, 0, 0);
		Action<string> reach = tag => truck.gameObject.SendMessage("OnTriggerEnter", Contact(tag, tag));
		Engine.Frame(0.25f);
		// Facing +x, where the dump was put, is a 90° yaw: Quaternion.Euler(0, 90, 0) has y = sin
		// 45° ≈ 0.7071.
		Assert.Equal(0.7071f, truck.arrow.transform.rotation.y, 3);
		reach("reverse");
		Assert.True(truck.textReverse.activeSelf);
		reach("reverseDone");
		Assert.False(truck.textReverse.activeSelf);
		reach("reverse");
		reach("target");
		Assert.Equal(0, truck.dumper.accelBack);
		Assert.False(truck.dumper.active || truck.textReverse.activeSelf || truck.arrow.activeSelf || truck.cameraDUMp.activeSelf);
		Assert.True(truck.dumpButton.activeSelf && truck.camera1.activeSelf);
	}

	Dump Dumper(int level, int lastOpen, float seconds = 301)
	{
		GameObject o = new GameObject("dumper");
		o.AddComponent<Animation>();
		Dump dump = Wire(o.AddComponent<Dump>());
		Start(level, seconds);
		PlayerPrefs.SetInt(Constants.Player_Last_Unlock, lastOpen);
		// Each press should take 11.1 off this scale: 33.5 becomes 22.4, then 11.3, then 0.2 after
		// three presses, the 0.2 that the fourth-press test still expects.
		dump.snowDumper.transform.localScale = new Vector3(33.5f, 33.5f, 33.5f);
		foreach (GameObject panel in new[] { dump.snowDumping, dump.parentImage, dump.gameOver, dump.levelcompleted2 })
			panel.SetActive(false);
		Engine.Frame(0.25f);
		return dump;
	}

	[Fact]
	public void ThreePressesEmptyTheTruckAndWinTheLevel()
	{
		Dump dump = Dumper(4, 4);
		for (int press = 1; press <= 3; press++)
		{
			dump.dumpPress();
			Assert.True(dump.dumpingSound.isPlaying);
			Assert.True(dump.snoweffect.activeSelf);
			Run(1);
			Assert.Equal(33.5f - 11.1f * press, dump.snowDumper.transform.localScale.x, 3);
			Assert.True(dump.snowDumping.activeSelf);
		}
		Run(2);
		Assert.False(Dump.success);
		// The win comes more than 3 s but at most 4 s after the third press, counting that press's
		// own Run(1).
		Run(1);
		Assert.True(Dump.success && UIClass.done && dump.parentImage.activeSelf);
		Assert.False(dump.gpd.activeSelf || dump.levelcompleted2.activeSelf);
		Assert.Equal(5, PlayerPrefs.GetInt(Constants.Player_Last_Unlock));
		Run(5);
		Assert.True(dump.levelcompleted2.activeSelf && dump.successPlay.isPlaying);
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(5, PlayerPrefs.GetInt(Constants.Player_Last_Unlock));

		// The next level's clock still runs out.
		Engine.Clear();
		// Engine.Clear puts timeScale back to 1 after the win stopped time. Dump.success stays
		// true, since only the constructor resets it, yet level 5's clock must still end in game
		// over.
		dump = Dumper(5, 5, 1);
		Run(1.5f);
		Assert.True(dump.gameOver.activeSelf);
	}

	[Fact]
	public void AFourthPressAddsNothingAndAReplayOpensNothing()
	{
		Dump dump = Dumper(2, 5);
		for (int press = 1; press <= 3; press++)
		{
			dump.dumpPress();
			Run(1);
		}
		dump.dumpingSound.Stop();
		dump.dumpPress();
		Run(3);
		Assert.False(dump.dumpingSound.isPlaying);
		Assert.Equal(0.2f, dump.snowDumper.transform.localScale.x, 3);
		Assert.True(Dump.success);
		// Replaying level 2 with level 5 already open must leave the mark at 5, not lower it.
		Assert.Equal(5, PlayerPrefs.GetInt(Constants.Player_Last_Unlock));
	}

	[Fact]
	public void RunningOutOfTimeBeforeDumpingIsGameOver()
	{
		Dump dump = Dumper(4, 4, 1);
		Run(1.5f);
		Assert.True(UIClass.timesup && dump.gameOver.activeSelf && dump.parentImage.activeSelf && dump.failPlay.isPlaying);
		Assert.False(dump.gpc.activeSelf || dump.gpd.activeSelf || Dump.success);
	}

	[Fact]
	public void TheBeltScrollsWithTheCrane()
	{
		GameObject belt = new GameObject("belt");
		Material material = belt.AddComponent<Renderer>().material;
		TextureOffSetRotation scroll = Wire(belt.AddComponent<TextureOffSetRotation>());
		scroll.crain.accelFwd = 1;
		Run(2);
		// Forward throttle moves the offset one way and reverse the other, and each change shows
		// after a single 0.25 s frame.
		Assert.Equal(-200, material.GetTextureOffset("_MainTex").y);
		scroll.crain.accelFwd = -1;
		Engine.Frame(0.25f);
		Assert.Equal(225, material.GetTextureOffset("_MainTex").y);
		scroll.crain.accelFwd = 0;
		Engine.Frame(0.25f);
		Assert.Equal(5, material.GetTextureOffset("_MainTex").y);
	}
}
