/*
 * If an Officer exists at start, waits 15 seconds, drives toward it until within 5 units, then
 * after 3 more seconds spawns officer_prefab at deployzone and flags
 * Scene2Controller.PackageArrived unless EscapeScript.alarm is set.
 */
using UnityEngine;
using System.Collections;

public class Amb_Vehicle : MonoBehaviour {
	Transform target;
	float translationSpeed;
	public GameObject officer_prefab;
	Transform deployzone;

	// Use this for initialization
	void Start () {
		translationSpeed = 5.0f;
		StartCoroutine (MoveAndDeploy ());

	}

	IEnumerator MoveAndDeploy()
	{
		if (GameObject.Find ("Officer")) {
			yield return new WaitForSeconds (15);
			if (GameObject.Find ("Officer")) {
				target = GameObject.Find ("Officer").transform;
			}
			deployzone=GameObject.Find("deployzone").transform;
			// Checking Officer first also ends the loop if it vanished, so deployment still
			// follows.
			while (GameObject.Find ("Officer")
				&& Vector3.Distance (transform.position, target.position) > 5f) {
				transform.LookAt (target);
				transform.Translate (Vector3.forward * Time.deltaTime * translationSpeed);
				yield return null;
			}
			yield return new WaitForSeconds(3);
			if(!EscapeScript.alarm)
			{
				Instantiate(officer_prefab,deployzone.position,deployzone.rotation);
				Scene2Controller.PackageArrived=true;
			}
				
		}
	}
}
