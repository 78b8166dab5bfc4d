using UnityEngine;

/// <summary>
/// Pistol version of EnemyFire: fixed 0.8 damage and a sound on every shot, with no delay.
/// </summary>
public class EnemyPistolFire : MonoBehaviour {

	private Transform target; 
	private int bullets; //how many bullets left 

	public AudioClip PistolSound;

	private Health health_script; //player health controller 
	
	// Use this for initialization
	void Start () 
	{
		bullets = 30;
		target = GameObject.FindGameObjectWithTag("Player").transform;
		health_script = GameObject.FindGameObjectWithTag("Player").GetComponent<Health>();
	}
	
	// Update is called once per frame
	void Update () 
	{
				

	}

	//raycast enemy to player, damage if intersection is player.
	public void Fire()
	{
		if(bullets > 0)
		{
			if(GameObject.FindGameObjectWithTag("Player")!=null)
			{
				// Aims at the player's pivot; anything nearer on the ray takes the hit instead.
				Ray ray = new Ray(transform.position, target.position - transform.position);
				RaycastHit hit;
				if(Physics.Raycast(ray, out hit))
				{
					Debug.DrawRay(transform.position, hit.point - transform.position);
					if(hit.transform.gameObject.CompareTag("Player"))
					{
						health_script.TakeDamage(0.8f);
					}
				}


				AudioSource.PlayClipAtPoint(PistolSound, hit.collider ? hit.point : transform.position, 0.5f);

			}
		}
	
	}
	

}
