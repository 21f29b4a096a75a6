/*
 * Drives the gun upgrade screen. Start shows the price from "Gun_xp" and the XP balance from
 * "Coin_xp". Each frame, Update shows or hides the buy button from the saved "hidebtn" tier and
 * the "completed" count, and animates the reload and zoom bars for the saved "slider" tier.
 * Buy_btn spends XP and writes the next tier's values to PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;

public class gunManager : MonoBehaviour {
	private int xp;
	public Text xp_text;
	public GameObject Buybtn;
	public GameObject Playbtn;
	public Image ReloadImg;
	public Image zoomIMG;
	float timer;
	public static  bool isOn;
	public Text gunprice;
	void Start () {
		gunprice.text = "XP : " + PlayerPrefs.GetString ("Gun_xp", "1000");
		Buybtn.SetActive(true);
		Playbtn.SetActive(false);
		xp_text.text = "Total XP: " +  PlayerPrefs.GetInt("Coin_xp").ToString();
		Buybtn.SetActive (true);
	}
	
	// Update is called once per frame
	void Update () {
		// timer only grows, and SmoothStep clamps its input, so the bars fill once over the first
		// 0.9 seconds and then hold their target. For example, at 0.45 seconds with slider 3 the
		// reload bar is at 0.2, halfway to 0.4.
		timer = timer + Time.deltaTime;
		// After a purchase the button stays hidden until the next tier opens. Tier 1 hides it
		// until 20 are completed, tier 3 until 30, and tier 5 for good.
		if (PlayerPrefs.GetInt ("hidebtn") == 1 && PlayerPrefs.GetInt ("completed") < 20) {
			Buybtn.SetActive (false);
		} else if (PlayerPrefs.GetInt ("hidebtn") == 3 && PlayerPrefs.GetInt ("completed") < 30) {
			Buybtn.SetActive (false);
		} else if (PlayerPrefs.GetInt ("hidebtn") == 5) {
			Buybtn.SetActive (false);
		} else {
			Buybtn.SetActive (true);
		}

		if (PlayerPrefs.GetInt ("slider") == 2 ) {
			ReloadImg.fillAmount = Mathf.SmoothStep (0f, 0.3f, timer / 0.9f);
			zoomIMG.fillAmount = Mathf.SmoothStep (0f, 0.25f, timer / 0.9f);
		} else if (PlayerPrefs.GetInt ("slider") == 3) {
			ReloadImg.fillAmount = Mathf.SmoothStep (0f, 0.4f, timer / 0.9f);
			zoomIMG.fillAmount = Mathf.SmoothStep (0f, 0.5f, timer / 0.9f);
		} else if (PlayerPrefs.GetInt ("slider") == 4) {
			ReloadImg.fillAmount = Mathf.SmoothStep (0f, 0.5f, timer / 0.9f);
			zoomIMG.fillAmount = Mathf.SmoothStep (0f, 0.7f, timer / 0.9f);
		} else {
			ReloadImg.fillAmount = Mathf.SmoothStep (0f, 0.25f, timer / 0.9f);
			zoomIMG.fillAmount = Mathf.SmoothStep (0f, 0.2f, timer / 0.9f);
		}
	}
	/// <summary>
	/// Picks the tier from "completed", checking from 30 down. 30 or more costs 1500 and is the
	/// last tier, 20 to 29 costs 1500, and 10 to 19 costs 1000. Below 10, or without enough XP,
	/// nothing changes.
	/// </summary>
	public void Buy_btn()
	{
		if (PlayerPrefs.GetInt ("completed") >= 30) {
			if (PlayerPrefs.GetInt ("Coin_xp") >= 1500) {
				PlayerPrefs.SetInt ("Coin_xp", PlayerPrefs.GetInt ("Coin_xp") - 1500);
				PlayerPrefs.SetFloat ("updateGun", 0.5f);
				Buybtn.SetActive (false);
				Playbtn.SetActive (true);
				isOn = true;
				xp_text.text = "Total XP: " + PlayerPrefs.GetInt ("Coin_xp").ToString ();
				PlayerPrefs.SetInt ("hidebtn", 5);
				PlayerPrefs.SetInt ("slider", 4);
				PlayerPrefs.SetFloat ("zooming", 5f);
				PlayerPrefs.SetString ("Gun_xp", "0");
				gunprice.text = "No More Upgrade Found!";
			}
		} else if (PlayerPrefs.GetInt ("completed") >= 20) {
			if (PlayerPrefs.GetInt ("Coin_xp") >= 1500) {
				PlayerPrefs.SetInt ("Coin_xp", PlayerPrefs.GetInt ("Coin_xp") - 1500);
				PlayerPrefs.SetFloat ("updateGun", 1.5f);
				Buybtn.SetActive (false);
				Playbtn.SetActive (true);
				isOn = true;
				xp_text.text = "Total XP: " + PlayerPrefs.GetInt ("Coin_xp").ToString ();
				PlayerPrefs.SetInt ("hidebtn", 3);
				PlayerPrefs.SetInt ("slider", 3);
				PlayerPrefs.SetFloat ("zooming", 4f);
				PlayerPrefs.SetString ("Gun_xp", "1500");
				gunprice.text = "XP : " + PlayerPrefs.GetString ("Gun_xp", "1500");
			}

		} else if (PlayerPrefs.GetInt ("completed") >= 10) {
			if (PlayerPrefs.GetInt ("Coin_xp") >= 1000) {
				PlayerPrefs.SetInt ("Coin_xp", PlayerPrefs.GetInt ("Coin_xp") - 1000);
				PlayerPrefs.SetFloat ("updateGun", 2f);
				Buybtn.SetActive (false);
				Playbtn.SetActive (true);
				isOn = true;
				xp_text.text = "Total XP: " + PlayerPrefs.GetInt ("Coin_xp").ToString ();
				PlayerPrefs.SetInt ("hidebtn", 1);
				PlayerPrefs.SetInt ("slider", 2);
				PlayerPrefs.SetFloat ("zooming", 3f);
				PlayerPrefs.SetString ("Gun_xp", "1500");
				gunprice.text = "XP : " + PlayerPrefs.GetString ("Gun_xp", "1500");
			}
		}

	}
		
	public void Play_btn()
	{
		Application.LoadLevel ("World_select");
	}
	public void backtoMenu()
	{
		Application.LoadLevel ("World_select");
	}



}
