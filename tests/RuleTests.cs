/*
 * xUnit tests for the game's mission and upgrade rules, run through scene helpers inherited from
 * Play. Each test seeds PlayerPrefs, loads a scene or starts a mission, scripts clicks and waits
 * with Run, and then checks UI objects, text and stored prefs. Because PlayerPrefs carry state
 * across loads, each value must be set before the Load or Mission call that reads it.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RuleTests : Play
{
	/// <summary>
	/// Each row pairs a pause before the kills with expected stars and XP: 2.6 gives 3 and 150, 11
	/// gives 2 and 100, 13 gives 1 and 50.
	/// </summary>
	[Theory]
	[InlineData (2.6f, 3, 150)]
	[InlineData (11f, 2, 100)]
	[InlineData (13f, 1, 50)]
	public void StarsAndXpFollowTheSecondsLeft (float pause, int stars, int xp)
	{
		Mission ();
		KillAll (pause);
		Run ("wait 1.1");
		Assert.Equal (stars, new [] { "Star1", "Star2", "Star3" }.Count (s => Host.Find (s).GetComponent<Image> ().enabled));
		Assert.Equal (xp, Int ("Coin_xp"));
	}

	[Fact]
	public void AShotPastTheAllowanceOrALostPlayerEndsTheMissionAndBlocksCompletion ()
	{
		Mission ();
		// Five shots spaced 2.5 seconds apart leave the game-over panel hidden, and a sixth shot
		// shows it.
		for (int shot = 1; shot <= 5; shot++)
			Run ("click Fire", "wait 2.5");
		Assert.False (Shown ("GameOverPanel"));
		Run ("click Fire");
		Assert.True (Shown ("GameOverPanel"));
		Run ("click Exit");
		Assert.Equal ("World_select", Scene);
		// In a fresh mission the Player is destroyed, and killing every enemy afterwards must not
		// show the complete panel.
		Mission ();
		Object.Destroy (Host.Find ("Player"));
		Run ("wait 1.1");
		Assert.True (Shown ("GameOverPanel"));
		KillAll (2.6f);
		Run ("wait 1.1");
		Assert.False (Shown ("CompletePanel"));
		Run ("click Retry", "click Start");
		Assert.Equal ("3", Text ("Enemies_left"));
	}

	[Fact]
	public void WorldsUnlockEveryFiveCompletedAndStayOpenAbove25 ()
	{
		// One more world opens for every five completed, capped at five from 20 upward.
		int[] completed = { 0, 5, 10, 15, 20, 25, 26 }, open = { 1, 2, 3, 4, 5, 5, 5 };
		for (int i = 0; i < completed.Length; i++) {
			PlayerPrefs.SetInt ("completed", completed [i]);
			Load ("World_select");
			Assert.Equal (open [i], Enumerable.Range (1, 5).Count (k => !Shown ("Lock" + k)));
		}
		Assert.True (Shown ("Upgrade"));
		PlayerPrefs.SetInt ("completed", 10);
		Load ("World_select");
		Assert.False (Shown ("Upgrade"));
	}

	[Fact]
	public void ReplayingAnOldLevelKeepsCompleted ()
	{
		PlayerPrefs.SetInt ("completed", 9);
		PlayerPrefs.SetInt ("level", 2);
		Mission ();
		KillAll (2.6f);
		Run ("wait 1.1");
		// Completed stays at 9 while level moves from 2 to 3.
		Assert.Equal ((9, 3), (Int ("completed"), Int ("level")));
	}

	[Theory]
	[InlineData (20, 1.5f, 4f, 3, "XP : 1500")]
	[InlineData (30, 0.5f, 5f, 5, "No More Upgrade Found!")]
	public void HigherTiersUpgradeFurther (int completed, float reload, float zoom, int hidebtn, string price)
	{
		PlayerPrefs.SetInt ("completed", completed);
		PlayerPrefs.SetInt ("Coin_xp", 1600);
		Load ("gun_update");
		Run ("click Buy");
		Assert.Equal ((100, reload, zoom, hidebtn, price), (Int ("Coin_xp"), PlayerPrefs.GetFloat ("updateGun"), PlayerPrefs.GetFloat ("zooming"), Int ("hidebtn"), Text ("Price")));
	}

	[Fact]
	public void BuyNeedsEnoughXpAndHidesUntilTheNextTier ()
	{
		PlayerPrefs.SetInt ("completed", 20);
		PlayerPrefs.SetInt ("Coin_xp", 1499);
		Load ("gun_update");
		Run ("click Buy");
		// 1499 is one short of the price, so nothing is spent.
		Assert.Equal ((1499, 0f), (Int ("Coin_xp"), PlayerPrefs.GetFloat ("updateGun")));
		PlayerPrefs.SetInt ("hidebtn", 1);
		PlayerPrefs.SetInt ("completed", 19);
		Run ("wait 0.02");
		Assert.False (Shown ("Buy"));
		PlayerPrefs.SetInt ("completed", 20);
		Run ("wait 0.02");
		Assert.True (Shown ("Buy"));
	}

	[Fact]
	public void AnUpgradedGunReloadsFasterAndZoomsDeeper ()
	{
		PlayerPrefs.SetFloat ("updateGun", 0.5f);
		PlayerPrefs.SetFloat ("zooming", 4f);
		Mission ();
		// The second shot comes 0.6 seconds after the first, past the 0.5 reload, and the zoom
		// factor of 4 takes the view from 60 to 15.
		Run ("click Fire", "wait 0.6", "click Fire", "click Zoom");
		Assert.Equal ("3", Text ("Bullets_left"));
		var camera = Host.Find ("Gun").GetComponent<Camera> ();
		Assert.Equal (15f, camera.fieldOfView);
		Run ("click Zoom");
		Assert.Equal (60f, camera.fieldOfView);
	}
}
