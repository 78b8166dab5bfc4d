using UnityEngine;

public class WaypointScript : MonoBehaviour {

	void OnTriggerEnter(Collider other) 
	{ 
		//Trigger on a convoy vehicle or an enemy and mark it as in range
		if (other.CompareTag ("ConvoyVehicle") || other.CompareTag ("Enemy")) 
		{
			if(AlarmScript.IsInRange == false)
			{ 
				AlarmScript.IsInRange = true; 
			}
		}
	
	}
}
