/*
 * Runs one mission from the start screen to the result. startGame starts the countdown, and Update
 * counts down, applies pause and resume a frame after the buttons set their flags, shows remaining
 * targets and bullets, and ends the mission when the bullet budget is spent. game_complete is
 * started every frame and watches for all targets hit or the Player gone, then starts the win or
 * loss sequence. The hit and shot counters are static fields on AS_Bullet and Gun, so they survive
 * scene loads, and each exit path here zeroes them. Progress is kept in PlayerPrefs under "level"
 * and "completed".
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class GameComplet : MonoBehaviour {
	public static GameComplet _instance;
	public GameObject[] Enemy;
	public Text Reward_txt_lvl;
	public int noOfEnem;
	public Text TotalBulletText;
	public int TotalBullet;
	public Text Enemy_count;
	public Image star_1;
	public Image star_2;
	public Image star_3;
	/// <summary>
	/// Inspector start time. Update then overwrites Minutes and Sceond with the time remaining.
	/// </summary>
	public int Minutes;
	public int Sceond;
	public Text m_txt;
	/// <summary>
	/// Seconds left. It stops changing once isCheck is true, so the star rating uses the time left
	/// when the win sequence began.
	/// </summary>
	private float m_LeftTime;
	public GameObject GameCompleteCanvas;
	public GameObject GameOverCanvas;
	public GameObject Player;
	Texture2D screencap;
	Texture2D boader;
	public RawImage imgpic;
	public RawImage over_imgpic;
	/// <summary>
	/// Is 0 until a win or loss sequence starts and 1 after, so only one of them runs per scene
	/// load.
	/// </summary>
	public int count;
	public GameObject ShootingAim;
	Text HeadShoot_txt;
	Text Complete_mission_txt;
	int CompleteMission_coin = 1000;
	Text Total_coin_txt;
	int TotalCoin;
	public int Head_shoot;
	public GameObject Start_missionCanvas;
	public GameObject viewCamera;
	string levelName;
	int t_count;

	[HideInInspector]

	public static int level_gun;
	public Text obj_target;
	public Text obj_time;
	public Text obj_bullet;
	public GameObject PauseCanvas;
	GameObject tck_canvas;
	void Awake()
	{
		// Needs an object tagged TCKCanvas in the scene. It stays hidden until startGame shows it.
		tck_canvas = GameObject.FindGameObjectWithTag("TCKCanvas");
		tck_canvas.SetActive(false);

	}

	// Use this for initialization
	void Start () {
		isCheck = true;
		m_LeftTime = GetInitialTime();
		_instance = this;
		GameCompleteCanvas.SetActive (false);
		Start_missionCanvas.SetActive (true);
		GameOverCanvas.SetActive (false);
		PauseCanvas.SetActive (false);
		viewCamera.SetActive (false);
		screencap = new Texture2D (Screen.width, Screen.height, TextureFormat.RGB24, false);
		obj_target.text = noOfEnem.ToString ();
		obj_bullet.text = TotalBullet.ToString ();
		obj_time.text = Minutes + ":" + Sceond.ToString("00");
	}

	public void pause()
	{
		
		// Time.timeScale changes in Update on the next frame. Update still runs while the scale is
		// zero, which is how resume gets applied.
		OnPause = true;

		if (Player != null) {
			Player.GetComponent<FPSController> ().enabled = false;
		}

		PauseCanvas.SetActive(true);
		isCheck = true;
	}

	public void resume()
	{
		if (Player != null) {
			Player.GetComponent<FPSController> ().enabled = true;
		}
		OnResume = true;
		isCheck = false;
	}
	private bool OnPause;
	private bool OnResume;

	private bool startMission;

	/// <summary>
	/// While true the countdown is frozen. Start, pause and both result sequences set it, and
	/// startGame and resume clear it.
	/// </summary>
	private bool isCheck;

	int worldNo;
	void Update () {

		if (!isCheck) {
			if (m_LeftTime > 0)
			{
				m_LeftTime -= Time.deltaTime;
				// Example: 75.4 seconds left gives 1 and 15, shown as 1:15.
				Minutes = GetLeftMinutes ();
				Sceond = GetLeftSeconds ();


				if (m_LeftTime > 0)
				{
					m_txt.text = Minutes + ":" + Sceond.ToString ("00");
				}
				else
				{
					// Time has run out. isCheck stops this branch from running again.
					m_txt.text = 0 + ":" + "00";
					GameOverCanvas.SetActive (true);
					Gun.count_bullet = 0;
					AS_Bullet.target_count = 0;
					print ("Game Over");
					isCheck = true;
				}
			}
		}
		if(OnPause)
		{
			Time.timeScale = 0f;
			OnPause = false;
		}
		if(OnResume)
		{
			Time.timeScale = 1f;
			PauseCanvas.SetActive(false);
			OnResume = false;
		}
		Enemy_count.text = (noOfEnem - AS_Bullet.target_count).ToString();

				// Runs every frame; the count field inside game_complete stops the result
				// coroutines from starting more than once.
				StartCoroutine (game_complete ());
		// Ends the mission once the shot count is one past the budget. For example, with
		// TotalBullet 10 it ends at a count of 11. Zeroing the counter keeps this test from firing
		// again.
		if (TotalBullet == Gun.count_bullet-1) {
			
			GameOverCanvas.SetActive (true);
			Gun.count_bullet = 0;
			AS_Bullet.target_count = 0;
			isCheck = true;
		}
		TotalBulletText.text = (TotalBullet - Gun.count_bullet).ToString();

	}

	IEnumerator game_complete()
	{
		if (noOfEnem == AS_Bullet.target_count) {
			if (count == 0) {
				
			
				StartCoroutine (waitforclickpic ());
				count += 1;
			}
			yield return new WaitForSeconds (0);
		}
		// Unity's bool conversion is false for a destroyed object, so this fires once the Player
		// is destroyed.
		if (!Player) {

			if (count == 0) {
				StartCoroutine (waitforclickpic_gameover ());
				Debug.Log ("Game OVer");
				count += 1;
			}
		}
	}

	IEnumerator waitforclickpic()
	{
		ShootingAim.SetActive (false);
		yield return new WaitForEndOfFrame ();
		StartCoroutine (waitforcomplete ());
	}

	IEnumerator waitforclickpic_gameover()
	{
		
		yield return new WaitForEndOfFrame ();
		StartCoroutine (waitforover ());
	}

	/// <summary>
	/// Adds one to the saved level and raises "completed" only when the new level is past it. For
	/// example, level 7 with completed 7 stores 8 in both, while replaying level 3 with completed 8
	/// stores level 4 and keeps 8. worldNo and level_gun come from "completed" in tiers of ten (up
	/// to 10 gives 1, up to 50 gives 5). Above 50 they keep their previous values.
	/// </summary>
	public void Set_next_mission()
	{
		int p = PlayerPrefs.GetInt("level");

		p = p + 1;

		print ("Complete No,...." + PlayerPrefs.GetInt ("completed", p) + "...." + "no..." + PlayerPrefs.GetInt ("level"));

		if (PlayerPrefs.GetInt ("completed", 1) <= 10) {
			worldNo = 1;
			level_gun = 1;

		} else if (PlayerPrefs.GetInt ("completed", 1) <= 20) {
			worldNo = 2;
			level_gun = 2;

		} 
		else if (PlayerPrefs.GetInt ("completed", 1) <= 30) 
		{
			worldNo = 3;
			level_gun = 3;

		} 
		else if (PlayerPrefs.GetInt ("completed", 1) <= 40)
		{
			worldNo = 4;
			level_gun = 4;

		} 
		else if (PlayerPrefs.GetInt ("completed", 1) <= 50) {
			worldNo = 5;
			level_gun = 5;

		}
		print ("number NO" + worldNo);
		if (p > PlayerPrefs.GetInt ("completed")) {
			PlayerPrefs.SetInt ("completed", p);
			PlayerPrefs.SetInt ("level", p);


		} else {
			PlayerPrefs.SetInt ("level", p);
		}
	}
	/// <summary>
	/// Freezes the timer at once, then after one scaled second shows the result and rates by
	/// seconds left. More than 10 gives three stars and 150 "Coin_xp", more than 5 gives two stars
	/// and 100, and anything else gives one star and 50, so 7.2 seconds left earns 100.
	/// </summary>
	IEnumerator waitforcomplete()
	{
        
        isCheck = true;
		yield return new WaitForSeconds (1f);
		GameCompleteCanvas.SetActive (true);
		GameOverCanvas.SetActive (false);
        print("Game Compete");
		AS_Bullet.target_count = 0;
		Gun.count_bullet = 0;
		if (m_LeftTime > 10) {
			star_3.enabled = true;
			star_2.enabled = true;
			star_1.enabled = true;
			PlayerPrefs.SetInt ("Coin_xp", PlayerPrefs.GetInt ("Coin_xp") + 150);
			Reward_txt_lvl.color = Color.green;
			Reward_txt_lvl.text = "Total XP: " + "150";

		} else if (m_LeftTime > 5) {
			star_2.enabled = true;
			star_1.enabled = true;
			PlayerPrefs.SetInt ("Coin_xp", PlayerPrefs.GetInt ("Coin_xp") + 100);

			Reward_txt_lvl.color = Color.green;
			Reward_txt_lvl.text = "Total XP: " + "100";
		}
		else
		{
			star_1.enabled = true;
			PlayerPrefs.SetInt ("Coin_xp", PlayerPrefs.GetInt ("Coin_xp") + 50);
			Reward_txt_lvl.color = Color.green;
			Reward_txt_lvl.text = "Total XP: " + "50";
			
			
		}
		if (FPSInputController._instance) {
			FPSInputController._instance.enabled = false;
		}
	
		// Progress is saved here, so next_mission takes "level" as stored.
		Set_next_mission ();
		yield return new WaitForSeconds (0.5f);

	}

	/// <summary>
	/// Uses the same timing as the win sequence, with no reward and no change to progress.
	/// </summary>
	IEnumerator waitforover()
	{
		isCheck = true;
		yield return new WaitForSeconds (1f);
		GameOverCanvas.SetActive (true);
	



		if (FPSInputController._instance) {
			FPSInputController._instance.enabled = false;
		}
	
		yield return new WaitForSeconds (0f);
        print("GameOver");
	}

	public void Start_Mission()
	{
		
	}
	public void exit_mission()
	{
		Application.LoadLevel("World_select");

	}
	/// <summary>
	/// Time scale persists across scene loads, so it is restored in case the mission was paused.
	/// </summary>
	public void Retry()
	{
		Time.timeScale = 1f;
		Gun.count_bullet = 0;
		AS_Bullet.target_count = 0;
		Application.LoadLevel(Application.loadedLevel);

	}

	/// <summary>
	/// Loads the scene for the saved level without adding one, so a stored 8 loads "Level_8". Each
	/// world branch stores the same values.
	/// </summary>
	public void next_mission()
	{

		int p = PlayerPrefs.GetInt("level");

		print ("Complete No,...." + PlayerPrefs.GetInt ("completed", p) + "...." + "no..." + PlayerPrefs.GetInt ("level"));

		if (PlayerPrefs.GetInt ("completed", 1) <= 10) {
			worldNo = 1;
			level_gun = 1;

		} else if (PlayerPrefs.GetInt ("completed", 1) <= 20) {
			worldNo = 2;
			level_gun = 2;

		} 
		else if (PlayerPrefs.GetInt ("completed", 1) <= 30) 
		{
			worldNo = 3;
			level_gun = 3;

		} 
		else if (PlayerPrefs.GetInt ("completed", 1) <= 40)
		{
			worldNo = 4;
			level_gun = 4;

		} 
		else if (PlayerPrefs.GetInt ("completed", 1) <= 50) {
			worldNo = 5;
			level_gun = 5;

		}
		print ("number NO" + worldNo);
		if (worldNo == 1) {
			if (p > PlayerPrefs.GetInt ("completed")) {
				PlayerPrefs.SetInt ("completed", p);
				PlayerPrefs.SetInt ("level", p);
				levelName = "Level_" + p.ToString ();
			} else {
				PlayerPrefs.SetInt ("level", p);
				levelName = "Level_" + p.ToString ();
			}



		} else if (worldNo == 2) {
			if (p > PlayerPrefs.GetInt ("completed")) {
				PlayerPrefs.SetInt ("completed", p);
				PlayerPrefs.SetInt ("level", p);
				levelName = "Level_" + p.ToString ();
				Debug.Log ("levelpass");
			} else {
				Debug.Log ("mission 2.........");
				PlayerPrefs.SetInt ("level", p);
				levelName = "Level_" + p.ToString ();
			}

		} else if (worldNo == 3) {
			if (p > PlayerPrefs.GetInt ("completed")) {
				PlayerPrefs.SetInt ("completed", p);
				PlayerPrefs.SetInt ("level", p);
				levelName = "Level_" + p.ToString ();
			} else {
				PlayerPrefs.SetInt ("level", p);
				levelName = "Level_" + p.ToString ();
				print ("levelm= number::::::------------------" + levelName);
			}

		} else if (worldNo == 4) {
			if (p > PlayerPrefs.GetInt ("completed")) {
				PlayerPrefs.SetInt ("completed", p);
				PlayerPrefs.SetInt ("level", p);
				levelName = "Level_" + p.ToString ();
			} else {
				PlayerPrefs.SetInt ("level", p);
				levelName = "Level_" + p.ToString ();
			}

		} else if (worldNo == 5) {
			if (p > PlayerPrefs.GetInt ("completed")) {
				PlayerPrefs.SetInt ("completed", p);
				PlayerPrefs.SetInt ("level", p);
				levelName = "Level_" + p.ToString ();
			} else {
				PlayerPrefs.SetInt ("level", p);
				levelName = "Level_" + p.ToString ();
			}

		}
		Application.LoadLevel(levelName);
	}

	public void NewWorld()
	{
		Application.LoadLevel("World_select");

	}
	public void back_inLevel()
	{
		Time.timeScale = 1f;
		Gun.count_bullet = 0;
		AS_Bullet.target_count = 0;
		Application.LoadLevel("World_select");
	}

	/// <summary>
	/// Lets the countdown run and shows the TCKCanvas object and view camera that Awake and Start
	/// hid.
	/// </summary>
	public void startGame()
	{
		isCheck = false;
		tck_canvas.SetActive(true);
		viewCamera.SetActive(true);
		Start_missionCanvas.SetActive (false);
	}
	public void cancel_mission()
	{
		
		Application.LoadLevel("Home");
	}
	public void Home()
	{
		Time.timeScale = 1f;
		Gun.count_bullet = 0;
		AS_Bullet.target_count = 0;
		Application.LoadLevel("Home");
	}
	float GetInitialTime()
	{
		return Minutes * 60 + Sceond;
	}


	int GetLeftMinutes ()
	{
		return Mathf.FloorToInt(m_LeftTime / 60);
	}
	int GetLeftSeconds()
	{
		return Mathf.FloorToInt(m_LeftTime % 60);
	}
}
