using UnityEngine;

/// <summary>
/// On the alarm, runs to the object named "escapezone" and is destroyed on arrival.
/// </summary>
public class EscapeScript : MonoBehaviour 
{
	private float translationSpeed;
	private Transform escapezone; //destination position 

	public string run = "Take 001";

	public static bool alarm;


	// Use this for initialization
	void Start()
    {
		escapezone = GameObject.Find("escapezone").transform; //get destination object
		// Clears the static alarm at load, since its value stays set from the scene before.
		alarm = false;
		translationSpeed = 5;
    }

    // Update is called once per frame
    void Update()
    {
		if(alarm) //player has been detected 
		{
			GetComponent<Animation>().CrossFade(run, 0.3f); //run,animation 
			transform.LookAt(escapezone); //rotate to destination 
			transform.Translate(Vector3.forward*Time.deltaTime*translationSpeed);//drun to destination 
			// Within 5 units it counts as arrived; destruction is delayed by half a second.
			if(Vector3.Distance(transform.position, escapezone.position) < 5)
			{
				if(transform.CompareTag("Package"))//if he has package 
				{
					Scene2Controller.PackageEscaped = true; //flag package impossible 
				}
				Destroy(gameObject, 0.5f); //destroy item
			}
		}

	}

}
