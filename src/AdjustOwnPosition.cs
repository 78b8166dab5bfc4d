using UnityEngine;

public class AdjustOwnPosition : MonoBehaviour {
	public Transform myPosition;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// Copies only the position each frame; this object's rotation stays its own.
		transform.position=myPosition.position;
	
	}
}
