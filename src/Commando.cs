/*
 * Once the static alarm flag is set, each frame this object faces the Player and fires its child
 * EnemyFire, at most once per 0.5 seconds via loaded and Reload.
 */
using UnityEngine;

public class Commando : MonoBehaviour {

	public static bool alarm;
	Transform target;
	bool loaded;
	bool IsOnAlert;
	Animator anim;

	void Start () {
		target = GameObject.FindGameObjectWithTag ("Player").transform;
		loaded = true;
		alarm = false;
		IsOnAlert = false;
		anim = GetComponent<Animator> ();

	}
	
	void Update () {
		if (alarm) {
			Attack ();
			// IsOnAlert makes the Loaded animator parameter set only once.
			if(!IsOnAlert)
			{
				IsOnAlert=true;
				anim.SetBool("Loaded",true);
			}
		}
	}

	void Attack()
	{
		if (GameObject.FindGameObjectWithTag ("Player")) 
		{
			transform.LookAt (target);
			if(loaded)
			{
				EnemyFire rifle=GetComponentInChildren<EnemyFire>();
				rifle.Fire();
				loaded=false;
				Invoke("Reload",0.5f);
			}
		}
	}
	void Reload()
	{
		loaded = true;
	}
}
