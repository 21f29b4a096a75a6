// A stand-in for the first-person controller's input script, which comes with the engine's
// standard assets and not with this project: GameComplet only turns its instance off.
using UnityEngine;

public class FPSInputController : MonoBehaviour {
	public static FPSInputController _instance;

	void Awake () {
		_instance = this;
	}
}
