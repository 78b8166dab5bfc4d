using UnityEngine;

/// <summary>
/// Guard who turns to the player and fires the sniper rifle once the shared alarm is raised.
/// </summary>
public class TowerSoldier : MonoBehaviour 
{
	/// <summary>
	/// Static and shared, so one trigger alerts every guard; each Start resets it to false.
	/// </summary>
	public static bool alarm;
	private Transform target;
	private bool loaded;


	private bool IsOnAlert = false;

	private string IdlePose = "Idle";
	private string ShootStraight = "ShootStraight";
	// Use this for initialization
	void Start () 
	{
		// Target is fixed at spawn, so a player spawned later is never found.
		target = GameObject.FindGameObjectWithTag ("Player").transform;
		loaded = true;
		alarm = false;
		IsOnAlert = false;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (alarm && IsOnAlert == false) //start alerting and looking for a target when the alarm is triggered
		{
			IsOnAlert = true; //so it runs only once
			transform.LookAt (target);
			GetComponent<Animation>().CrossFade (ShootStraight, 0.3f);

			// A random 5 to 8 second delay stops all guards firing on the same frame.
			Invoke ("Attack", UnityEngine.Random.Range(5f,8f)); // stagger a little in opening fire
	  
		}

	}

	void standGuard() //turn him back to guard position
	{
		GetComponent<Animation>().CrossFade (IdlePose, 0.3f);
	}

	void Attack() //search the player, aim and fire
	{
		if (GameObject.FindGameObjectWithTag ("Player")) 
		{
			
			transform.LookAt (target);
			GetComponent<Animation>().CrossFade (ShootStraight, 0.3f);
			

			if(loaded)
			{
				SniperShoot sniper= GetComponentInChildren<SniperShoot>();
				sniper.Fire();
				loaded=false;
				// Reload finishes at 5 seconds and the next Attack comes at 6, so loaded is true
				// again before each repeat.
				Invoke ("Reload", 5f);
				// Attack reschedules only after a shot, so the loop stops once the player is gone.
				Invoke ("Attack", 6f);
				
				
			}
			
		}
		
	}
	private void Reload()
	{
		loaded = true;
		
	}
	

}
