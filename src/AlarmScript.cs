/*
 * Sets static alarm flags on the enemy classes chosen by the saved Current_level value; firstFire
 * makes this one-shot until Start resets it.
 */
using UnityEngine;

public class AlarmScript : MonoBehaviour {
	public static bool IsInRange;
	public static bool firstFire;
	// Use this for initialization
	void Start () {
		IsInRange = false;
		firstFire = true;

	}
	
	public static void RaiseAlarm()
	{
		// Levels outside 1 to 6 match no case and change nothing.
		switch (PlayerPrefs.GetInt ("Current_level")) 
		{
		case 1:
			if(firstFire)
			{
				firstFire=false;
				Enemy.alarm=true;
				EnemyWithGun.alarm=true;
			}
			break;
		case 2:
			// Level 2 also needs IsInRange set elsewhere; otherwise nothing happens and firstFire
			// stays true, so a later call can still fire.
			if(firstFire&&IsInRange)
			{
				firstFire=false;
				ConvoyScript.alarm=true;
				ConvoySoldier.alarm=true;
			}
			break;
		case 3:
			if(firstFire)
			{
				firstFire=false;
				Enemy.alarm=true;
				EscapeScript.alarm=true;
			}
			break;
		case 4:
			if(firstFire)
			{
				firstFire=false;
				TowerSoldier.alarm=true;
			}
			break;
		case 5:
			if(firstFire)
			{
				firstFire=false;
				EscapeScript.alarm=true;
				Enemy.alarm=true;
				TowerSoldier.alarm=true;
			}
			break;
		case 6:
			if(firstFire)
			{
				firstFire=false;
				Commando.alarm=true;
			}
			break;
		}
	}
}
