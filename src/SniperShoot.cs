/*
 * Fires one hitscan shot from its object at the Player-tagged object, with 30 rounds in total.
 * Start caches the player's transform and Health, so a player must exist by then. Fire rechecks
 * that the player is present, spends a round, casts a ray toward the cached target and applies
 * damage only when the first collider hit is the player.
 */
using UnityEngine;

public class SniperShoot : MonoBehaviour
{

    private Transform target;
    private int bullets;
    public AudioClip sound;
    private Health health_script;
    // Use this for initialization
    void Start()
    {
        bullets = 30;
        target = GameObject.FindGameObjectWithTag("Player").transform; //search for the target
        health_script = GameObject.FindGameObjectWithTag("Player").GetComponent<Health>(); // the player's health
    }

    public void Fire()
    {
        if (bullets > 0)
        {
            if (GameObject.FindGameObjectWithTag("Player") == null)
            {
                return; //will exit the void
            }
            // The round is spent even if the ray then hits cover or nothing.
            bullets--;

            Ray ray = new Ray(transform.position, target.position - transform.position);
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit))
            {
                Debug.DrawRay(this.transform.position, hit.point - this.transform.position);
                if (hit.transform.gameObject.CompareTag("Player"))
                {
                    // Level 5 deals 1 damage per hit; every other level deals 10.
                    if (PlayerPrefs.GetInt("Current_level")==5)
                        {
                            health_script.TakeDamage(1);
                        }
                    else //normal scene 2
                        {
                            health_script.TakeDamage(10); //normal scene 2
                        }
                }
            }

            // Plays even on a miss, then at the rifle.
            AudioSource.PlayClipAtPoint(sound, hit.collider ? hit.point : transform.position, 0.5f);

        }
    }
}
