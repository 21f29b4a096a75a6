using UnityEngine;

/// <summary>
/// The player's sniper: Fire counts a shot and sends a bullet once the reload time has passed;
/// Zoom narrows the camera by the zoom that gunManager's upgrades store.
/// </summary>
public class Gun : MonoBehaviour {
	public static int count_bullet;
	public GameObject bullet;
	public Camera cam;
	float nextFire;

	public void Fire()
	{
		if (Time.time >= nextFire) {
			count_bullet += 1;
			// gunManager's upgrades shorten the reload to 2, 1.5 and 0.5 seconds.
			nextFire = Time.time + PlayerPrefs.GetFloat ("updateGun", 2.5f);
			Instantiate (bullet, transform.position, transform.rotation);
		}
	}

	public void Zoom()
	{
		if (cam.fieldOfView == 60f) {
			cam.fieldOfView = 60f / PlayerPrefs.GetFloat ("zooming", 2f);
		} else {
			cam.fieldOfView = 60f;
		}
	}
}
