using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Hides lock icons to show unlocked worlds or levels according to "completed".
/// </summary>
public class MissionManager : MonoBehaviour {

	public Image[] lockImg;
	public int no;
	public Button gunupgrade;
	int openLock;
	// Use this for initialization
	void Start () 
	{
		if (Application.loadedLevelName == "World_select") {
			unlockWorlds ();
		} else {
			unlockLevels ();
		}
		if (gunupgrade != null) {
			
			// Upgrade button appears from 11 completed and hides again after each purchase until
			// the next tier is reached.
			if (PlayerPrefs.GetInt ("completed") < 11) {
				gunupgrade.gameObject.SetActive (false);
			
			} else if (PlayerPrefs.GetInt ("hidebtn") == 1 && PlayerPrefs.GetInt ("completed") < 21) {
				gunupgrade.gameObject.SetActive (false);
			} else if (PlayerPrefs.GetInt ("hidebtn") == 3 && PlayerPrefs.GetInt ("completed") < 31) {
				gunupgrade.gameObject.SetActive (false);
			} else if (PlayerPrefs.GetInt ("hidebtn") == 5) {
				gunupgrade.gameObject.SetActive (false);
			} else {
				gunupgrade.gameObject.SetActive (true);
			}
		
		}
		
	}

	public void gunBtn()
	{
		Application.LoadLevel ("gun_update");
	}
	void unlockWorlds () {
		
		int completed = PlayerPrefs.GetInt ("completed");
		Debug.Log ("lvl" + completed);
		// Worlds unlock every 5 completed here, while GameComplet groups levels in tens. Above 25
		// all five stay unlocked.
		if (5 > completed) {
			no = 1;

		}
		else if (10 > completed) {
			no = 2;
			Debug.Log ("WORLD 2");

		}
		else if (15 > completed) {
			no = 3;
			Debug.Log ("WORLD 3");

		}
		else if (20 > completed) {
			no = 4;
			Debug.Log ("WORLD 4");

		}
		else if (25 >= completed) {
			no = 5;
			Debug.Log ("WORLD 5");

		}
		else {
			no = 5;

		}
		PlayerPrefs.SetInt ("subLevel", no);

		// lockImg needs at least no entries or this throws; unlockLevels checks the length, this
		// loop does not.
		for(int i = 0; i < no; i++ )
		{
			if (lockImg [i] != null) {
				lockImg [i].gameObject.SetActive (false);
			}
		}
		
	}
	// Update is called once per frame
	void Update () 
	{

	}

	void unlockLevels()
	{
		no = PlayerPrefs.GetInt ("completed");
		Debug.Log ("nomber" +no);
		for(int i = 0; i < no && i < lockImg.Length; i++ )
		{
			if (lockImg [i] != null) {
			
				lockImg [i].gameObject.SetActive (false);

				Debug.Log ("image unlock");
			}
		}
	}
}
