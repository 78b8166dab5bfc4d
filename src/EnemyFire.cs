/*
 * Resolves one enemy shot as a raycast from this object toward the player, applying
 * level-dependent damage through the player's Health only when the player is the first collider
 * hit, and plays a gunshot sound no more often than the delay flag allows.
 */
using UnityEngine;

public class EnemyFire : MonoBehaviour {
	
	private Transform target; 
	private int bullets; //how many bullets left 

	public AudioClip sound;
	
	private Health health_script; //player health controller 

	private bool delay;

	// Use this for initialization
	void Start () 
	{
		bullets = 30;
		target = GameObject.FindGameObjectWithTag("Player").transform;
		health_script = GameObject.FindGameObjectWithTag("Player").GetComponent<Health>();
	}

	//raycast enemy to player, damage if intersection is player.
	public void Fire()
	{
		if(bullets > 0)
		{
			if(GameObject.FindGameObjectWithTag("Player")!=null)
			{
				Ray ray = new Ray(transform.position, target.position - transform.position);
				RaycastHit hit;
				
				if(Physics.Raycast(ray, out hit))
				{
					Debug.DrawRay(transform.position, hit.point - transform.position);
					if(hit.transform.gameObject.CompareTag("Player"))
					{
						
						// Levels 2 and 5 deal 0.4 per hit and every other level 0.8, so a player
						// starting at 100 health dies after 250 hits on level 2 but after 125
						// elsewhere.
						if(PlayerPrefs.GetInt("Current_level") == 2)
						{
							health_script.TakeDamage(0.4f);
						}
						else if(PlayerPrefs.GetInt("Current_level") == 5)
						{
						health_script.TakeDamage(0.4f);
						}
						else
						health_script.TakeDamage(0.8f);

					}
				}


				// Sound is throttled apart from shots: once one plays, delay blocks further sounds
				// for a random 3 to 5 seconds until ReSetDelay clears it.
				if(!delay)
				{

					// If the ray hit nothing, hit keeps its default with a null collider, so the
					// sound plays at this object instead.
					AudioSource.PlayClipAtPoint(sound, hit.collider ? hit.point : transform.position, 0.5f);

					delay = true;
					Invoke("ReSetDelay", Random.Range(3f,5f));

				}


				
				
			}


		}


	}

	void ReSetDelay()
	{
		delay = false;
	}

}
