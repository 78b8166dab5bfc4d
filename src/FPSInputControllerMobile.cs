using UnityEngine;

/// <summary>
/// The player's touch controls: the shot and the zoom.
/// </summary>
public class FPSInputControllerMobile : MonoBehaviour {

	public float Damage = 100f;
	public float NormalFOV = 60f;
	public float ZoomFOV = 20f;
	private bool zoomed;

	public void Shoot()
	{
		AlarmScript.RaiseAlarm();
		GetComponentInChildren<AimDetection>().CheckTarget();

		// What the main camera aims at first takes the damage.
		Transform aim = GameObject.FindGameObjectWithTag("MainCamera").transform;
		RaycastHit hit;
		if (Physics.Raycast(new Ray(aim.position, aim.forward), out hit))
		{
			DamageManager target = hit.transform.GetComponent<DamageManager>();
			if (target)
			{
				target.ApplyDamage(Damage);
			}
		}
	}

	public void MyZoom()
	{
		zoomed = !zoomed;
		GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>().fieldOfView = zoomed ? ZoomFOV : NormalFOV;
	}
}
