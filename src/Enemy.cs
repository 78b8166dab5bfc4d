using UnityEngine;

/// <summary>
/// Pistol guard: once the shared alarm is raised it turns to the player and fires.
/// </summary>
public class Enemy : MonoBehaviour {

	public static bool alarm;
	Transform target;
	bool loaded;

	void Start () {
		target = GameObject.FindGameObjectWithTag ("Player").transform;
		loaded = true;
		alarm = false;
	}
	
	void Update () {
		if (alarm && GameObject.FindGameObjectWithTag ("Player")) 
		{
			transform.LookAt (target);
			if(loaded)
			{
				EnemyPistolFire pistol=GetComponentInChildren<EnemyPistolFire>();
				pistol.Fire();
				loaded=false;
				Invoke("Reload",1f);
			}
		}
	}

	void Reload()
	{
		loaded = true;
	}
}
