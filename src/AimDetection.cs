/*
 * Casts a ray straight ahead from the main camera when CheckTarget is called and deals 20 damage
 * to a Gunship-tagged hit's HeliHealth, only while a Player-tagged object exists.
 */
using UnityEngine;

public class AimDetection : MonoBehaviour {
	private Camera normalCamera;

	public void CheckTarget()
	{


		if (GameObject.FindGameObjectWithTag("Player"))
		{

			if (!normalCamera) {
				normalCamera = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();
			}


			Ray ray = new Ray(normalCamera.transform.position, normalCamera.transform.forward);
			// This debug line starts at this object, not at the camera the real ray uses.
			Debug.DrawRay(transform.position, (transform.forward));
			RaycastHit hit;
			if((Physics.Raycast(ray, out hit)) && (hit.transform.CompareTag("Gunship")))
			{
				HeliHealth target=hit.transform.GetComponent<HeliHealth>();
				target.TakeDamage(20);
			}
		}
	}
}
