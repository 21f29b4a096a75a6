/*
 * The tests drive the game through Program.Run as typed commands, with scenes built by
 * Scenes.Build, then check texts, what is shown, PlayerPrefs values and printed output. Scripts,
 * Host, Time and PlayerPrefs keep their state in statics, so Play resets that state for each test
 * and test parallelization is turned off. Load builds a scene and runs one frame so that Start has
 * run before anything is asserted. Output swaps Console.Out to capture what the commands and
 * Debug.Log print.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>Runs the scripts as the example joins them, from a fresh start each test.</summary>
public abstract class Play
{
	/// <summary>
	/// xUnit builds a new instance for every test, so this reset runs before each one; without it,
	/// prefs, a paused time scale and the static shot and kill counters would carry between tests.
	/// </summary>
	protected Play ()
	{
		PlayerPrefs.DeleteAll ();
		Time.timeScale = 1;
		Gun.count_bullet = AS_Bullet.target_count = 0;
		Host.quit = false;
		Application.identifier = "com.example.sniper";
		Host.builder = Scenes.Build;
	}

	protected static string Scene => Application.loadedLevelName;

	protected static void Load (string scene)
	{
		Host.Load (scene);
		// One frame runs Start on the new scene's scripts, as Program.Main does after its first
		// Load.
		Host.Frame (0.02f);
	}

	protected static void Mission ()
	{
		Load ("Level_1");
		Run ("click Start");
	}

	/// <summary>
	/// Each pause outlasts the reload: with no upgrade, Gun waits 2.5 s between shots, so a 2.6 s
	/// pause lets every Fire count.
	/// </summary>
	protected static void KillAll (float pause) => Run ("click Fire", "hit Enemy1", "wait " + pause, "click Fire", "hit Enemy2", "wait " + pause, "click Fire", "hit Enemy3");

	protected static string Run (params string[] lines) => Output (() => Array.ForEach (lines, Program.Run));

	/// <summary>
	/// Debug.Log and the commands write to Console.Out, so swapping it captures everything printed
	/// while the action runs.
	/// </summary>
	protected static string Output (Action action)
	{
		var output = new StringWriter ();
		var console = Console.Out;
		Console.SetOut (output);
		action ();
		Console.SetOut (console);
		return output.ToString ();
	}

	protected static bool Shown (string name) => Host.Find (name) != null;

	/// <summary>
	/// This throws when no active object has that name, so call it only on objects that are shown.
	/// </summary>
	protected static string Text (string name) => Host.Find (name).GetComponent<Text> ().text;

	protected static int Int (string key) => PlayerPrefs.GetInt (key);
}

public class JobTests : Play
{
	[Fact]
	public void PlayOpensTheWorldsWithTheClickSoundAndExitQuits ()
	{
		Load ("Home");
		Assert.Contains ("plays click", Run ("click Play"));
		Assert.Equal ("World_select", Scene);
		Load ("Home");
		Run ("click Exit");
		Assert.True (Host.quit);
	}

	[Fact]
	public void RateOpensTheStorePageOfTheApp ()
	{
		Load ("Home");
		Assert.Contains ("open https://play.google.com/store/apps/details?id=com.example.sniper&hl=en", Run ("click Rate"));
	}

	[Fact]
	public void ShareStartsASendIntentAndTheScoreGoesInItsText ()
	{
		Load ("Home");
		Assert.Contains ("startActivity android.content.Intent: setAction(android.content.Intent.ACTION_SEND) setType(text/plain) putExtra(android.content.Intent.EXTRA_TEXT, https://play.google.com/store/apps/details?id=com.example.sniper)", Run ("click Share"));
		Assert.Contains ("putExtra(android.content.Intent.EXTRA_TEXT, 150)", Output (() => ShareIntent.ShareScore ("150")));
	}

	[Fact]
	public void WorldMapUnlocksByCompletedAndOpensWorldsTheShopAndHome ()
	{
		PlayerPrefs.SetInt ("completed", 12);
		Load ("World_select");
		Assert.False (Shown ("Lock3"));
		Assert.True (Shown ("Lock4"));
		Run ("click World3");
		Assert.Equal ("City_mission", Scene);
		Load ("World_select");
		Run ("click Upgrade");
		Assert.Equal ("gun_update", Scene);
		PlayerPrefs.SetInt ("hidebtn", 1);
		Load ("World_select");
		Assert.False (Shown ("Upgrade"));
		Run ("click Back");
		Assert.Equal ("Home", Scene);
	}

	[Fact]
	public void LevelSelectOpensAnUnlockedLevelHalfASecondLater ()
	{
		PlayerPrefs.SetInt ("completed", 12);
		Load ("Destroycity_mission");
		// Level_13 lies beyond the 12 completed levels, so the scene stays; Level_12 is expected
		// to load between 0.4 and 0.6 seconds after its click.
		Run ("click Level_13", "wait 1");
		Assert.Equal ("Destroycity_mission", Scene);
		Run ("click Level_12", "wait 0.4");
		Assert.Equal ("Destroycity_mission", Scene);
		Run ("wait 0.2");
		Assert.Equal ("Level_12", Scene);
		// Destroycity_mission is world 2 in Scenes' list.
		Assert.Equal ((12, 2), (Int ("level"), Int ("worldareya")));
		Load ("Destroycity_mission");
		Run ("click Back");
		Assert.Equal ("World_select", Scene);
	}

	[Fact]
	public void StartShowsTheControlsAndRunsTheClockAndCancelGoesHome ()
	{
		Load ("Level_1");
		Assert.Equal ("3 5 0:30", Text ("Objective_enemies") + " " + Text ("Objective_bullets") + " " + Text ("Objective_time"));
		Assert.False (Shown ("Fire"));
		Run ("click Start", "wait 1.5");
		Assert.Equal ("0:28 3 5", Text ("Timer") + " " + Text ("Enemies_left") + " " + Text ("Bullets_left"));
		Load ("Level_1");
		Run ("click Cancel");
		Assert.Equal ("Home", Scene);
	}

	[Fact]
	public void FireCountsOnceReloadedABulletKillsTheEnemyItHitsAndZoomNarrows ()
	{
		Mission ();
		// The second Fire comes in the same instant, inside the 2.5 s reload, so only one shot
		// counts (5 - 1 = 4 bullets); Zoom divides 60 by the default zoom of 2, giving 30.
		Run ("click Fire", "click Fire", "hit Enemy1", "click Zoom");
		Assert.Equal ("4 2", Text ("Bullets_left") + " " + Text ("Enemies_left"));
		Assert.False (Shown ("Enemy1"));
		Assert.Equal (30f, Host.Find ("Gun").GetComponent<Camera> ().fieldOfView);
	}

	[Fact]
	public void LastKillCompletesASecondLaterAndNextLoadsTheFollowingLevel ()
	{
		PlayerPrefs.SetInt ("level", 1);
		Mission ();
		KillAll (2.6f);
		Run ("wait 0.9");
		Assert.False (Shown ("CompletePanel"));
		Run ("wait 0.2");
		Assert.Equal ("Total XP: 150", Text ("Reward"));
		Assert.Equal ((2, 2, 150), (Int ("completed"), Int ("level"), Int ("Coin_xp")));
		// Destroying the player after completion checks that the game-over panel does not follow.
		UnityEngine.Object.Destroy (Host.Find ("Player"));
		Run ("wait 1.1");
		Assert.False (Shown ("GameOverPanel"));
		Run ("click Next");
		Assert.Equal ("Level_2", Scene);
	}

	[Fact]
	public void ClockRunningOutEndsTheMissionAndRetryReloadsIt ()
	{
		Mission ();
		Run ("wait 30");
		Assert.True (Shown ("GameOverPanel"));
		Assert.Equal ("0:00", Text ("Timer"));
		Run ("click Retry");
		Assert.Equal ("Level_1", Scene);
		Assert.True (Shown ("StartPanel"));
	}

	[Fact]
	public void PauseStopsTimeTheClockAndTheControllerUntilResume ()
	{
		Mission ();
		var controller = Host.Find ("Player").GetComponent<FPSController> ();
		Run ("wait 1", "click Pause", "wait 5");
		Assert.Equal ("0:28", Text ("Timer"));
		Assert.True (Shown ("Target"));
		Assert.False (controller.enabled);
		Run ("click Resume", "wait 1");
		Assert.Equal ("0:27", Text ("Timer"));
		Assert.False (Shown ("PausePanel"));
		Assert.True (controller.enabled);
		Run ("click Fire", "click Pause", "click Home");
		Assert.Equal ("Home", Scene);
		Run ("click Play", "wait 1", "click World1", "wait 1", "click Level_1", "wait 1", "click Start");
		Assert.Equal (("Level_1", "5"), (Scene, Text ("Bullets_left")));
	}

	[Fact]
	public void ShopSellsTheFirstTierForXpAndFillsTheBars ()
	{
		PlayerPrefs.SetInt ("completed", 10);
		PlayerPrefs.SetInt ("Coin_xp", 1200);
		Load ("gun_update");
		Assert.Equal ("XP : 1000 Total XP: 1200", Text ("Price") + " " + Text ("XP"));
		Run ("click Buy", "wait 1");
		Assert.Equal ((200, 2f, 3f, 1), (Int ("Coin_xp"), PlayerPrefs.GetFloat ("updateGun"), PlayerPrefs.GetFloat ("zooming"), Int ("hidebtn")));
		Assert.False (Shown ("Buy"));
		Assert.Equal (0.3f, Host.Find ("Reload_bar").GetComponent<Image> ().fillAmount, 3);
		Run ("click Play");
		Assert.Equal ("World_select", Scene);
	}

	[Fact]
	public void EnemyInRangeFacesThePlayerAndFiresEveryFireRate ()
	{
		Load ("Level_1");
		Run ("wait 1.4");
		// Enemy1 and Enemy2, at 20 and about 22.4, are inside the attackDistance of 50 and have
		// one fireball each by 1.4 s, while Enemy3 at about 82.5 keeps its rotation. Enemy1's
		// LookAt gives d = (0,0,-20) and a yaw of atan2(0,-20) = 180.
		Assert.Equal (2, Host.objects.Count (o => o.name == "Fireball(Clone)"));
		Assert.Equal (180f, Host.Find ("Enemy1").transform.eulerAngles.y);
		Assert.Equal (0f, Host.Find ("Enemy3").transform.eulerAngles.y);
		Run ("wait 0.2");
		Assert.Equal (4, Host.objects.Count (o => o.name == "Fireball(Clone)"));
	}

	[Fact]
	public void HealthBarFollowsHealthKeptWithinZeroAndMax ()
	{
		Load ("Level_1");
		// The full bar is 640 wide, so 50 of 100 gives 320; adding 30 to full health stays at 100,
		// and taking 80 from 50 stops at 0.
		Assert.Contains ("box 10,10 640x20 \"100/100\"", Run ("send Player AddjustCurrentHealth 30", "look"));
		Assert.Contains ("box 10,10 320x20 \"50/100\"", Run ("send Player AddjustCurrentHealth -50", "look"));
		Assert.Contains ("box 10,10 0x20 \"0/100\"", Run ("send Player AddjustCurrentHealth -80", "look"));
	}

	[Fact]
	public void TargetHidesAfterItsTimeAndShowsTwoSecondsLater ()
	{
		Load ("Level_1");
		Run ("wait 2.9");
		Assert.True (Shown ("Target"));
		Run ("wait 0.2");
		Assert.False (Shown ("Target"));
		Run ("wait 2");
		Assert.True (Shown ("Target"));
		Run ("wait 3");
		Assert.False (Shown ("Target"));
	}

	[Fact]
	public void SpinnersTurnAboutTheirOwnAxes ()
	{
		Load ("Level_1");
		Run ("wait 1");
		// The 51 degrees match 51 frames: the one Load runs plus the 50 of "wait 1".
		Assert.Equal (new Vector3 (0, 51, 0), Host.Find ("Spinner").transform.eulerAngles);
		Assert.Equal (new Vector3 (0, 0, 51), Host.Find ("Wheel").transform.eulerAngles);
	}

	[Fact]
	public void GameOverSoundPlaysTheGameoverSource ()
	{
		Load ("Level_1");
		Assert.Contains ("plays gameover", Run ("send sound_game GameOver"));
	}
}
