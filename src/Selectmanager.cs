/*
 * Handles menu buttons, each of which loads a fixed scene, with a click sound on some. Level
 * buttons store their number in "level" and load "Level_" plus that number half a second after a
 * click. The scene name captured in Start decides which world number is saved along with it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Selectmanager : MonoBehaviour,IPointerClickHandler {
	public AudioClip audio_clip;
	public AudioSource asource;
	public int no;
	[HideInInspector]
	public Scene currentScene;
	string sceneName;
	// Use this for initialization
	void Start () {
		

		// Replaces any inspector value with this object's own AudioSource.
		asource = GetComponent<AudioSource> ();

		 currentScene = SceneManager.GetActiveScene ();
		 sceneName = currentScene.name;
	}
	
	// Update is called once per frame
	

	void Update () {

	}
	public void Rateus()
	{
		asource.PlayOneShot (audio_clip);
		// Opens the store page built from this app's identifier.
		Application.OpenURL ("https://play.google.com/store/apps/details?id=" + Application.identifier + "&hl=en");
	}

	public void Share()
	{
	
		asource.PlayOneShot (audio_clip);
		ShareIntent.shareApp ();
	}


	public void Play_btn()
	{
		asource.PlayOneShot (audio_clip);
		Application.LoadLevel ("World_select");
	}
	public void world_1()
	{
		Application.LoadLevel ("Desert_mission");
	}
	public void world_2()
	{
		Application.LoadLevel ("Destroycity_mission");
	}
	public void world_3()
	{
		Application.LoadLevel ("City_mission");
	}
	public void world_4()
	{
		Application.LoadLevel ("Snow_mission");
	}
	public void world_5()
	{
		Application.LoadLevel ("Beach_mission");
	}
	public void Back()
	{
		Application.LoadLevel ("Home");
		print ("back");
	}
	public void mission_back()
	{
		Application.LoadLevel ("World_select");
		print ("back back");
	}
	public void Exit()
	{
		asource.PlayOneShot (audio_clip);
		Application.Quit ();
	
	}

	/// <summary>
	/// Responds only while the first child is inactive. "level" is stored here and again after the
	/// load call.
	/// </summary>
	public void OnPointerClick(PointerEventData eventData)
	{
		if (!transform.GetChild (0).transform.gameObject.active) {
			PlayerPrefs.SetInt ("level", no);
			StartCoroutine (WaitforBtnClick ());
		}

	}
	IEnumerator WaitforBtnClick()
	{
		string levelName = "Level_" + no.ToString ();
		yield return new WaitForSeconds (0.5f);
		
		Application.LoadLevel(levelName);
		PlayerPrefs.SetInt ("level", no);
		// World numbers follow the order of world_1 to world_5: Desert 1, Destroycity 2, City 3,
		// Snow 4, Beach 5. Any other scene leaves "worldareya" as it was.
		if (sceneName == "Desert_mission")
        {
			Debug.Log("Desert mission");
			PlayerPrefs.SetInt ("worldareya", 1);
		}
		else if (sceneName == "Destroycity_mission")
        {
			PlayerPrefs.SetInt ("worldareya", 2);
			Debug.Log("Destroycity mission");
		}
        else if (sceneName == "City_mission")
        {
			PlayerPrefs.SetInt ("worldareya", 3);
			Debug.Log("City mission");
		}
        else if (sceneName == "Snow_mission")
        {
			PlayerPrefs.SetInt ("worldareya", 4);
			Debug.Log("Snow mission");
		}
        else if (sceneName == "Beach_mission")
        {
			PlayerPrefs.SetInt ("worldareya", 5);
			Debug.Log("Beach mission");
		}
		print ("number NOdsfsd...." + PlayerPrefs.GetInt ("level", 0));
	}
}
