using UnityEngine;

/// <summary>
/// The gunship's health; while the gunship and the player live it fires its gattling gun.
/// </summary>
public class HeliHealth : MonoBehaviour {

	public int health = 100;
	public float fireRate = 0.5f; //seconds between shots
	private GattlingGun gun;

	// Use this for initialization
	void Start () 
	{
		gun = GetComponentInChildren<GattlingGun>();
		Invoke ("Shoot", fireRate);
	}

	void Shoot()
	{
		if (GameObject.FindGameObjectWithTag ("Player")) 
		{
			gun.Fire();
			Invoke ("Shoot", fireRate);
		}
	}

	public void TakeDamage(int amount)
	{
		health -= amount;
		if (health <= 0)
		{
			Destroy(gameObject);
		}
	}
}
