/*
 * Moves this object through Waypoint-tagged objects in the order FindGameObjectsWithTag returns
 * them, advancing when within 10 units, and halts once alarm is raised.
 */
using UnityEngine;

public class ConvoyScript : MonoBehaviour {

	Transform[] wayPoint;
	public static int currentpoint;
	public int currentWaypoint;
	public float translationSpeed;
	public static bool alarm;

	// Use this for initialization
	void Start () {
	
		currentWaypoint = 0;
		currentpoint = currentWaypoint;
		alarm = false;

		GameObject[] wayPointObj = GameObject.FindGameObjectsWithTag ("Waypoint");
		// The array has one extra empty slot; the Length - 1 check ends movement once the index
		// moves past the last real waypoint.
		this.wayPoint= new Transform[wayPointObj.Length+1];
		for (int i=0; i<wayPointObj.Length; i++) {
			wayPoint[i]=wayPointObj[i].transform;
		}
		 
	}
	
	// Update is called once per frame
	void Update () {
			ConvoyMove ();
	}

	void ConvoyMove()
	{
		if (currentWaypoint < wayPoint.Length - 1 && !alarm) {
						if (Vector3.Distance (transform.position, wayPoint [currentWaypoint].position) < 10f) {
								currentWaypoint++;
								// currentpoint is static and shared by every instance, so it keeps
								// the furthest index any of them has reached.
								if(currentWaypoint > currentpoint)
								{
									currentpoint=currentWaypoint;
								}
						}
			transform.LookAt(wayPoint[currentWaypoint]);
							transform.Translate (Vector3.forward * Time.deltaTime * translationSpeed);

			
		
				} 
	}

}
