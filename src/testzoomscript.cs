using UnityEngine;

/// <summary>
/// Holds a zoom panel reference but has no behaviour.
/// </summary>
public class testzoomscript : MonoBehaviour {
	public GameObject ZoomPanel;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

	}
}
