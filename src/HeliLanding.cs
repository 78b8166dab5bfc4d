using UnityEngine;

public class HeliLanding : MonoBehaviour {
	
	private float maxMovementSpeed;
	
	// Use this for initialization
	void Start () {
		
		
		maxMovementSpeed = 0.04f;
		helipad = GameObject.Find ("Helipad").transform;
	}
	
	// Update is called once per frame
	void Update () {
		
		// Drops 0.04 units a frame until within 5 units of the helipad or the game ends, so speed
		// depends on the frame rate.
		if(Vector3.Distance(transform.position, helipad.position) > 5 && !Scene2Controller.GameOver)
		{
			Vector3 pos = transform.position;
			//setting new position
			pos.y -= maxMovementSpeed;
			transform.position = pos;
		}
	}
	
	private Transform helipad;
}
