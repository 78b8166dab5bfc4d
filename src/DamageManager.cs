using UnityEngine;

/// <summary>
/// Health of what the player can shoot down; at none its object is destroyed.
/// </summary>
public class DamageManager : MonoBehaviour {

	public float HP = 100;

	public void ApplyDamage(float damage)
	{
		HP -= damage;
		if (HP <= 0)
		{
			Destroy(gameObject);
		}
	}
}
