/*
 * On contact with a Terrain-tagged collider, replaces the trooper with a Soldier at the same
 * position and rotation, adds one to ParaDrops on the GameManager's Scene2Controller and destroys
 * itself. Three such landings fail levels 8 and 9.
 */
using UnityEngine;

public class Trooper : MonoBehaviour
{
    private Scene2Controller ControllerScript;
    public GameObject Soldier;

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Terrain"))
        {
            Instantiate(Soldier, this.transform.position, this.transform.rotation);
            
            ControllerScript = GameObject.Find("GameManager").GetComponent<Scene2Controller>();
            ControllerScript.ParaDrops = ControllerScript.ParaDrops + 1;  

            Destroy(gameObject); 

        }
    }
}
