// A stand-in for the first-person character controller, which comes with the engine's standard
// assets and not with this project: GameComplet only turns it off and on.
using UnityEngine;

public class FPSController : MonoBehaviour {
}
