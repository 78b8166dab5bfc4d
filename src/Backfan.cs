using UnityEngine;

public class Backfan : MonoBehaviour {
	
	private float m_backFanSpeed; //backfan speed 
	
	// Use this for initialization
	void Start ()
    {
        m_backFanSpeed = 60.0f;
    }
	
    // Update is called once per frame
    void Update ()
    {
		//backfan rotation 
        transform.Rotate(m_backFanSpeed, 0, 0);
	}
}
