using UnityEngine;

/// <summary>
/// Holds the result sounds; GameOver plays the gameover source.
/// </summary>
public class sound_game : MonoBehaviour {
	public AudioSource gameover;
	public AudioSource game_complete;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {

	}

	public void GameOver()
	{
		gameover.Play ();
	}

}
