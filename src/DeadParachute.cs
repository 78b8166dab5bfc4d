using UnityEngine;

/// <summary>
/// Unparents on spawn so the parachute no longer follows its parent, then removes it after 10
/// seconds.
/// </summary>
public class DeadParachute : MonoBehaviour {

	// Use this for initialization
	void Start () {
		transform.SetParent(null);
		Destroy(this.gameObject, 10);
	}
}
