using UnityEngine;

/// <summary>
/// Same as object_rotation, but spins about the local Z axis.
/// </summary>
public class object_rotation1 : MonoBehaviour {
	public float RotationSpeed;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		transform.Rotate (0,0,RotationSpeed);
	}
}
