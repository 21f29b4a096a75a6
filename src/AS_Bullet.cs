using UnityEngine;

/// <summary>
/// A fired bullet: an enemy it hits counts as a kill and is removed; the bullet is gone either way.
/// </summary>
public class AS_Bullet : MonoBehaviour {
	public static int target_count;

	void OnCollisionEnter(Collision collision)
	{
		if (collision.gameObject.tag == "Enemy") {
			target_count += 1;
			Destroy (collision.gameObject);
		}
		Destroy (gameObject);
	}
}
