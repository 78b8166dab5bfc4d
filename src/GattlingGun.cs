/*
 * Fires a raycast at the player for 1 damage when the player is the first hit, plays the particle
 * effect for 0.2 seconds, and starts the audio only on alternate calls, and only if it is not
 * already playing.
 */
using UnityEngine;

public class GattlingGun : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
		target = GameObject.FindGameObjectWithTag("Player").transform;
		health_script = GameObject.FindGameObjectWithTag("Player").GetComponent<Health>();
		system = GetComponentInChildren<ParticleSystem>();
		count = true;
		src = GetComponent<AudioSource>();
	}
	
	public void Fire()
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
					health_script.TakeDamage(1);
				}
			}

			if (count)
			{
				if(!src.isPlaying) 
				{
					src.Play(); 
				}
			}
			
			// Flipping count each call means the audio check runs on calls 1, 3, 5 and so on.
			count = !count;
			
			system.Play();
			
			Invoke("stop", 0.2f);
			
			
		}
		
		
	}
	
	void stop()
	{
		system.Stop();
	}
	
	

	private Transform target; 
	private Health health_script; //player health controller 
	private ParticleSystem system;
	
	private AudioSource src;
	
	private bool count;

}
