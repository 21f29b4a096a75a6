/*
 * Keeps curHealth between 0 and maxHealth and draws it as a GUI box that is half the screen wide
 * at full health. Update adjusts by zero each frame to refresh the clamp and the bar.
 */
using UnityEngine;

public class PlayerHealth : MonoBehaviour {

	public float healthBarLength;
	public int maxHealth = 100;
	public int curHealth = 100;

	// Use this for initialization
	void Start () {
		healthBarLength = Screen.width/2;
	}
	
	// Update is called once per frame
	void Update () {
		AddjustCurrentHealth (0);
	}

	void OnGUI()
	{
		GUI.Box(new Rect(10,10,healthBarLength,20), curHealth + "/" + maxHealth);

	}

	public void AddjustCurrentHealth(int adj)
	{
		curHealth += adj;
		if (curHealth < 0) {
			curHealth = 0;
		} 
		if (curHealth > maxHealth) {
			curHealth = maxHealth;
		}
		if (maxHealth < 1) {
			maxHealth = 1;
		}

		// Example: 40 of 100 on a 1280-wide screen gives 640 × 0.4 = 256 pixels.
		healthBarLength = (Screen.width / 2) * ((float)curHealth / maxHealth);
	}
}
