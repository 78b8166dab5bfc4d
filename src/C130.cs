/*
 * Flies forward while slowly turning and drops troops on timers: first Drop 15 seconds after
 * Start, then one soldier every 20 seconds, each swapped for a Trooper 2 seconds later.
 */
using UnityEngine;

public class C130 : MonoBehaviour {

	float m_translationSpeed;
	public GameObject Soldier;
	public GameObject Trooper;
	int totalTroopers;
	int TroopersLeft;
	GameObject soldier;
	bool done;

	public static bool failed;

	void Start()
	{
		m_translationSpeed = 10.0f;
		Invoke ("Drop", 15f);
		failed = false;
		totalTroopers = 20;
		TroopersLeft = totalTroopers;
		done = false;
	}

	void Update () {
		
		Move ();
		Turn ();

	}

	void Move()
	{
		transform.Translate( Vector3.forward * Time.deltaTime * m_translationSpeed);
	}

	void Turn()
	{
		transform.Rotate (new Vector3 (0, 0.08f, 0));
	}

	void Drop()
	{
		// After 20 drops, the extra scheduled Drop lands here in else and schedules fail.
		if (TroopersLeft > 0) {
			soldier=Instantiate (Soldier, this.transform.position, this.transform.rotation);
			Invoke ("Replace", 2f);
			TroopersLeft--;
			Invoke ("Drop", 20f);
		}
		else if(!done)
		{
			// done stops fail from being scheduled more than once.
			done=true;
			Invoke ("fail", 10f);
		}
	}

	void Replace()
	{
		// The soldier may be gone within the 2 seconds; then no Trooper spawns.
		if (soldier) {
			Instantiate (Trooper, soldier.transform.position, soldier.transform.rotation);
			Destroy (soldier);
		}
	}

	void fail()
	{
		failed = true;
	}
}
