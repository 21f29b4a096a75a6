using UnityEngine;

/// <summary>
/// Spins the object about Y by RotationSpeed degrees each frame, so the speed follows the frame
/// rate.
/// </summary>
public class object_rotation : MonoBehaviour {
	public float RotationSpeed;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		transform.Rotate (0, RotationSpeed, 0);
	}
}
