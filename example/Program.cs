// The engine's part of the game here, as the Unity editor and player would do it: builds each
// scene's objects wired as the Inspector would, runs frames of 0.02 s and passes on typed commands.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Every helper below creates a GameObject, and each one adds itself to Host.objects, so creation
/// order is the order in which look lists objects and Find searches them.
/// </summary>
public static class Scenes {
	/// <summary>
	/// A scene's place in this list sets its world number as index + 1, so Desert_mission is world
	/// 1 and Beach_mission is world 5.
	/// </summary>
	static readonly string[] worlds = { "Desert_mission", "Destroycity_mission", "City_mission", "Snow_mission", "Beach_mission" };

	public static void Build (string name)
	{
		// IndexOf gives -1 for a name that is not in the list, which makes world 0 and skips the
		// world branch below.
		int world = Array.IndexOf (worlds, name) + 1;
		// The names are tested in this order, and an unknown name only logs, leaving the scene
		// that Host.Load just emptied with no objects.
		if (name == "Home") {
			Home ();
		} else if (name == "World_select") {
			WorldSelect ();
		} else if (name == "gun_update") {
			GunShop ();
		} else if (world > 0) {
			World (world);
		} else if (name.StartsWith ("Level_")) {
			Level ();
		} else {
			Debug.Log ("no scene " + name);
		}
	}

	static GameObject Obj (string name, GameObject parent = null)
	{
		var go = new GameObject (name);
		go.transform.SetParent (parent?.transform);
		return go;
	}

	static Text Label (string name, GameObject parent = null) => Obj (name, parent).AddComponent<Text> ();

	static Image Img (string name, GameObject parent = null) => Obj (name, parent).AddComponent<Image> ();

	static GameObject Btn (string name, GameObject parent, Action onClick)
	{
		var go = Obj (name, parent);
		// Host.Click invokes this listener when the object has no IPointerClickHandler component.
		go.AddComponent<Button> ().onClick.AddListener (onClick);
		return go;
	}

	static AudioSource Sound (GameObject go, string clip)
	{
		var source = go.AddComponent<AudioSource> ();
		// The clip only carries a name, and AudioSource prints that name when played, which is how
		// "plays click" reaches the output.
		source.clip = new AudioClip { name = clip };
		return source;
	}

	static void Home ()
	{
		var menu = Obj ("Selectmanager");
		var sm = menu.AddComponent<Selectmanager> ();
		sm.audio_clip = Sound (menu, "click").clip;
		Btn ("Play", null, sm.Play_btn);
		Btn ("Rate", null, sm.Rateus);
		Btn ("Share", null, sm.Share);
		Btn ("Exit", null, sm.Exit);
	}

	static void WorldSelect ()
	{
		var sm = Obj ("Selectmanager").AddComponent<Selectmanager> ();
		var mm = Obj ("MissionManager").AddComponent<MissionManager> ();
		// open [k - 1] is bound to button World k, so World3 calls world_3.
		Action[] open = { sm.world_1, sm.world_2, sm.world_3, sm.world_4, sm.world_5 };
		mm.lockImg = new Image [5];
		for (int k = 1; k <= 5; k++) {
			Btn ("World" + k, null, open [k - 1]);
			mm.lockImg [k - 1] = Img ("Lock" + k);
		}
		mm.gunupgrade = Btn ("Upgrade", null, mm.gunBtn).GetComponent<Button> ();
		Btn ("Back", null, sm.Back);
	}

	// World k holds Level_10k-9 .. Level_10k; lockImg [N - 1] is Level_N's lock.
	static void World (int k)
	{
		var mm = Obj ("MissionManager").AddComponent<MissionManager> ();
		// The array is sized 10 * k so that index N - 1 exists for every level N of this world:
		// for k = 2 it has 20 slots, slots 10 to 19 are filled and 0 to 9 stay null.
		mm.lockImg = new Image [10 * k];
		Selectmanager first = null;
		for (int n = 10 * k - 9; n <= 10 * k; n++) {
			var level = Obj ("Level_" + n);
			var sm = level.AddComponent<Selectmanager> ();
			sm.no = n;
			// This keeps the first level's Selectmanager, Level_10k-9, for the Back button.
			first = first ?? sm;
			mm.lockImg [n - 1] = Img ("Lock_" + n, level);
			// Only world 1 has n = 1, so Level_1's lock is the only one that starts hidden.
			mm.lockImg [n - 1].gameObject.SetActive (n > 1);
		}
		Btn ("Back", null, first.mission_back);
	}

	static void Level ()
	{
		var prefabs = Obj ("Prefabs");
		// Templates under an inactive parent get no Start or Update and cannot be found by Find or
		// look. Instantiate makes parentless clones that copy the template's own active flag
		// (true), so the clones do run.
		prefabs.SetActive (false);
		var bullet = Obj ("Bullet", prefabs);
		bullet.AddComponent<AS_Bullet> ();
		var fireball = Obj ("Fireball", prefabs);

		var player = Obj ("Player");
		player.AddComponent<FPSController> ();
		player.AddComponent<FPSInputController> ();
		player.AddComponent<PlayerHealth> ();
		// As a child of the player, the gun leaves the active hierarchy whenever the player is
		// turned off or destroyed.
		var gun = Obj ("Gun", player).AddComponent<Gun> ();
		gun.bullet = bullet;
		// Zoom changes this camera's fieldOfView, which the tests read from the Gun object.
		gun.cam = gun.gameObject.AddComponent<Camera> ();

		var tck = Obj ("TCKCanvas");
		// FindGameObjectWithTag finds the canvas by this tag only while it is active in the
		// hierarchy.
		tck.tag = "TCKCanvas";
		var gc = Obj ("GameComplet").AddComponent<GameComplet> ();
		Btn ("Fire", tck, gun.Fire);
		Btn ("Zoom", tck, gun.Zoom);
		Btn ("Pause", tck, gc.pause);
		gc.ShootingAim = Obj ("Aim", tck);
		gc.m_txt = Label ("Timer", tck);
		gc.Enemy_count = Label ("Enemies_left", tck);
		gc.TotalBulletText = Label ("Bullets_left", tck);
		gc.viewCamera = Obj ("ViewCamera");
		gc.Player = player;
		// The tests expect the start panel to show these three values as 3, 5 and 0:30.
		gc.noOfEnem = 3;
		gc.TotalBullet = 5;
		gc.Sceond = 30;

		gc.Start_missionCanvas = Obj ("StartPanel");
		gc.obj_target = Label ("Objective_enemies", gc.Start_missionCanvas);
		gc.obj_bullet = Label ("Objective_bullets", gc.Start_missionCanvas);
		gc.obj_time = Label ("Objective_time", gc.Start_missionCanvas);
		Btn ("Start", gc.Start_missionCanvas, gc.startGame);
		Btn ("Cancel", gc.Start_missionCanvas, gc.cancel_mission);

		var complete = gc.GameCompleteCanvas = Obj ("CompletePanel");
		gc.star_1 = Img ("Star1", complete);
		gc.star_2 = Img ("Star2", complete);
		gc.star_3 = Img ("Star3", complete);
		gc.star_1.enabled = gc.star_2.enabled = gc.star_3.enabled = false;
		gc.Reward_txt_lvl = Label ("Reward", complete);
		Btn ("Next", complete, gc.next_mission);
		Btn ("Home", complete, gc.Home);
		Btn ("Worlds", complete, gc.NewWorld);

		gc.GameOverCanvas = Obj ("GameOverPanel");
		Btn ("Retry", gc.GameOverCanvas, gc.Retry);
		Btn ("Exit", gc.GameOverCanvas, gc.exit_mission);

		gc.PauseCanvas = Obj ("PausePanel");
		Btn ("Resume", gc.PauseCanvas, gc.resume);
		Btn ("Home", gc.PauseCanvas, gc.Home);
		Btn ("Back", gc.PauseCanvas, gc.back_inLevel);

		// Enemy1 and Enemy2 stand within attackDistance of the player, Enemy3 beyond it.
		gc.Enemy = new GameObject [3];
		for (int i = 0; i < 3; i++) {
			var enemy = gc.Enemy [i] = Obj ("Enemy" + (i + 1));
			enemy.tag = "Enemy";
			// Enemy i stands at x = 10i: Enemy1 at (0,0,20) and Enemy2 at (10,0,20) are 20 and
			// about 22.4 from the player at the origin, while Enemy3 at (20,0,80) is about 82.5
			// away.
			enemy.transform.position = new Vector3 (10 * i, 0, i < 2 ? 20 : 80);
			var ai = enemy.AddComponent<enemy_fire> ();
			ai.attackDistance = 50;
			ai.player = player.transform;
			ai.hand = Obj ("Hand", enemy).transform;
			// Position is not taken relative to the parent, so the hand is placed where the enemy
			// stands by hand.
			ai.hand.position = enemy.transform.position;
			ai.fireball = fireball;
		}
		Obj ("Spinner").AddComponent<object_rotation> ().RotationSpeed = 1;
		Obj ("Wheel").AddComponent<object_rotation1> ().RotationSpeed = 1;
		var blink = Obj ("hideOBJ").AddComponent<hideOBJ> ();
		blink.pineapple = Obj ("Target");
		blink.time = 3;
		var sound = Obj ("sound_game").AddComponent<sound_game> ();
		sound.gameover = Sound (sound.gameObject, "gameover");
		sound.game_complete = Sound (sound.gameObject, "complete");
	}

	static void GunShop ()
	{
		var gm = Obj ("gunManager").AddComponent<gunManager> ();
		gm.xp_text = Label ("XP");
		gm.gunprice = Label ("Price");
		gm.ReloadImg = Img ("Reload_bar");
		gm.zoomIMG = Img ("Zoom_bar");
		gm.Buybtn = Btn ("Buy", null, gm.Buy_btn);
		gm.Playbtn = Btn ("Play", null, gm.Play_btn);
		Btn ("Back", null, gm.backtoMenu);
	}
}

public static class Program {
	/// <summary>
	/// Each frame advances time by 0.02 s times Time.timeScale, so 50 unpaused frames make one
	/// second.
	/// </summary>
	const float Dt = 0.02f;

	public static void Main ()
	{
		// With the invariant culture, float.TryParse accepts "0.4" and ToString writes a dot,
		// whatever the machine's locale.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		// The tests expect this identifier inside the Rate and Share links.
		Application.identifier = "com.example.sniper";
		// Host.Load calls builder, so builder has to be set before the first Load.
		Host.builder = Scenes.Build;
		Host.Load ("Home");
		// One frame runs Start on the Home scene's scripts before the first command.
		Host.Frame (Dt);
		string line;
		while (!Host.quit && (line = Console.ReadLine ()) != null)
			Run (line);
	}

	// A frame that loads a scene is followed by the new scene's first frame, as a player sees it.
	static void Step ()
	{
		if (Host.Frame (Dt))
			Host.Frame (Dt);
	}

	public static void Run (string line)
	{
		// Repeated spaces give no empty words, so "click  Play" works like "click Play".
		var w = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		// Missing words become empty strings instead of throwing, so "click" alone reports "no  on
		// screen".
		string command = w.Length > 0 ? w [0] : "", name = w.Length > 1 ? w [1] : "";
		// Find returns only objects active in the hierarchy, so hidden panels and templates cannot
		// be clicked.
		var target = Host.Find (name);
		if (command == "look") {
			Look ();
		} else if (command == "prefs") {
			foreach (var p in Host.prefs)
				Console.WriteLine (p.Key + " " + p.Value);
		} else if (command == "wait" && float.TryParse (name, out float seconds)) {
			// The count is seconds / 0.02, rounded: "wait 1" runs 50 frames and "wait 0.2" runs
			// 10. A number that does not parse falls through to unknown command.
			for (int i = 0; i < Math.Round (seconds / Dt); i++)
				Step ();
		} else if (command == "click" || command == "hit" || command == "send" && w.Length > 2) {
			if (target == null) {
				Console.WriteLine ("no " + name + " on screen");
				return;
			}
			if (command == "click") {
				Host.Click (target);
			} else if (command == "send") {
				// A fourth word that parses goes as a double, and Host.Call converts it to the
				// parameter type, so "send Player AddjustCurrentHealth -50" reaches an int
				// parameter as -50. Without that word, only a method with no parameters is looked
				// up.
				target.SendMessage (w [2], w.Length > 3 && double.TryParse (w [3], out double n) ? (object)n : null);
			} else {
				// Host.objects is in creation order, so the last active bullet is the newest one;
				// destroyed bullets and the inactive template are skipped.
				var bullet = Host.objects.LastOrDefault (o => o.activeInHierarchy && o.GetComponent<AS_Bullet> () != null);
				if (bullet == null) {
					Console.WriteLine ("no bullet in flight");
					return;
				}
				// The physics engine's part: the newest bullet collides with the target.
				bullet.SendMessage ("OnCollisionEnter", new Collision (target));
			}
			Step ();
		} else {
			Console.WriteLine ("unknown command: " + line);
		}
	}

	static void Look ()
	{
		foreach (var o in Host.objects.Where (o => o.activeInHierarchy)) {
			string s = o.name;
			// Angles are kept within 0 to 360, so an object that has not turned shows no rotation
			// part.
			var r = o.transform.eulerAngles;
			if (r.x != 0 || r.y != 0 || r.z != 0)
				s += " rotation (" + r.x.ToString ("0.#") + ", " + r.y.ToString ("0.#") + ", " + r.z.ToString ("0.#") + ")";
			var text = o.GetComponent<Text> ();
			if (text != null)
				s += " \"" + text.text + "\"";
			var image = o.GetComponent<Image> ();
			if (image != null)
				s += " fill " + image.fillAmount.ToString ("0.##") + (image.enabled ? " on" : " off");
			Console.WriteLine (s);
		}
		// These are the boxes drawn by OnGUI in the last frame, since Frame clears the list before
		// calling OnGUI.
		foreach (var b in Host.boxes)
			Console.WriteLine ("box " + b);
	}
}
