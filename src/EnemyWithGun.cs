using UnityEngine;
using System.Collections;

/// <summary>
/// Enemy that stands guard or patrols back and forth, and on the alarm alternates between moving
/// aside and attacking.
/// </summary>
[RequireComponent(typeof(DamageManager))]
[RequireComponent(typeof(CharacterController))]
public class EnemyWithGun : MonoBehaviour 
{ 
	float SideDistance;
	float fallvelocity;
	/// <summary>
	/// Static, so every instance shares one range, set to 250 by each Start.
	/// </summary>
	private static float range; 
	
	private Vector3 moveDirection; 
	private Vector3 xpeterolDistance; //x diraction for petrol 
	public bool zmove; //use z or x direction to petrol 
	private Vector3 zpeterolDistance; // z diraction for petrol 
	public int currentWaypoint = 1; //index of current waypoint in petrol mode 
	public Transform[] waypoints; //array of petrol waypoints

	
	public float GravityMult = 1;
	public float Slip = 10;
	public float Speed = 3;
	
	public Transform Myself;//enemy represented by 3d model 

	public AudioClip[] footstepSound; //not implemented 
	
	public Vector3 targetPosition;//position to move or attack 
	public int timethink;//unused parameter 
	/// <summary>
	/// Changes from stance to stance: alarm gives 2; stopAndAttack gives 1 after 3 to 5 s;
	/// changeStance gives 2 again 7 to 9 s later.
	/// </summary>
	public int stance; //alert state of enemy -0 petrol,1 attack,2 move aside
	private EnemyFire fire; //fire script 
	
	public string Walk= "Walking"; //walk or petrol animation 
	public string IdlePose = "Idle"; // idle animation 
	public string attackRunPose = "Run"; //animation attack 
	private string ShootStraight = "ShootUp";//animation attack 
	private string ShootUp = "ShootUp"; //animation attack 
	private string ShootDown = "ShootUp"; //animation attack 
	private bool loaded; //is gun loaded 
	public bool ISstill; //enemy movment type - true is still false petrol along the way points 

	private bool IsmovingSideWise; //if enemy is moving aside 
	
	
	public static bool alarm; //on alarm enemy will be aware of the player 
	private bool IsOnAlert;//if he is aware of the player 
	
	public float DistanceToGround = 0.1f; 
	
	
	private CharacterController characterController;
	private bool pausePetrol; //pause in the middle of while petrol 
	private bool isGrounded;
	
	
	// Use this for initialization
	void Start ()
	{
		IsOnAlert = false;
		alarm = false;
		SideDistance = Random.Range(0, 1.0f);

		if (SideDistance > 0.5)
		{
			SideDistance = Random.Range(15f, 25f);
		}
		else
		{
			SideDistance = Random.Range(-25f, -15f);
		}
		IsmovingSideWise = false;
		loaded = true;
		
		stance = 0;
		range = 250; 
		if (Myself == null)
			Myself = gameObject.transform; //cache link to 3d model	 
		
		
		
		zpeterolDistance = new Vector3(0,0,20);
		xpeterolDistance = new Vector3(20,0,0);
		
		characterController = GetComponent<CharacterController>();
		
		
		Myself.GetComponent<Animation>().PlayQueued(IdlePose); //start idle animation
		
		fire = GetComponentInChildren<EnemyFire>();
		
		
		pausePetrol = false;


		// stance was just set to 0, so this always runs.
		if(stance == 0)
		{
			if(ISstill)
			{
				standGuard();
			}
			else
			{
				StartCoroutine(Petrol());
			}
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (alarm&&(!IsOnAlert))
		{
			stance = 2;
			IsOnAlert = true;
		}

		if(stance == 1)
		{
			Attack();
		}
		else if(stance ==2 && (!IsmovingSideWise)) 
		{
			// IsmovingSideWise stops a second moveAside coroutine from starting every frame while
			// stance stays 2.
			StartCoroutine(moveAside());
			IsmovingSideWise = true;
		}


		
	}

	void changeStance() //change from attack to moving aside 
	{
		stance = 2;
	}

	void Attack()//rotate the enemy and attack player 
	{

		if(GameObject.FindGameObjectWithTag("Player")!=null) //if player is in the game get its position
		{
			targetPosition = GameObject.FindGameObjectWithTag("Player").transform.position; 
			targetPosition.y = transform.position.y;//except its "zero" point 
			isGrounded = GroundChecking();

			Quaternion targetRotation = Quaternion.LookRotation((targetPosition - transform.position).normalized); //rotation target 
			transform.rotation = Quaternion.Lerp(transform.rotation, targetRotation, Time.deltaTime*5); 
			//rotate enemy slowly looking at the player 


			if(Vector3.Distance(transform.position, targetPosition) > range) //walk towards enemy
			{
				Myself.GetComponent<Animation>().CrossFade(attackRunPose, 0.3f);
				Vector3 direction = (targetPosition - transform.position).normalized;
				moveDirection = Vector3.Lerp(moveDirection, direction, Time.deltaTime*Slip);
				moveDirection.y = fallvelocity;
				characterController.Move(moveDirection * 2.0f *Speed * Time.deltaTime);

			}
			else //attack enemy, choose aniamtion attack 
			{

		
			
				if(transform.position.y < GameObject.FindGameObjectWithTag("Player").transform.position.y - 20)
				{
					Myself.GetComponent<Animation>().CrossFade(ShootUp, 0.3f);
					
				}
				else if(transform.position.y > GameObject.FindGameObjectWithTag("Player").transform.position.y + 20)
				{
					Myself.GetComponent<Animation>().CrossFade(ShootDown, 0.3f);
					
				}
				else
				{
					Myself.GetComponent<Animation>().CrossFade(ShootStraight, 0.3f);
					
				}

				if(loaded) //play gun animation and enemy fire
				{
					fire.Fire();
					loaded = false;
					Invoke("Reload", 1.5f);
				}


			}

			if(!isGrounded)
			{
				fallvelocity -= GravityMult*90 * Time.deltaTime;
			}

		}
		
	}//-----------		Attack 
	
	public bool GroundChecking() // return true or false, 
		//if enemy is grounded
	{
		if (GetComponent<Collider>())
		{
			// Checking if character controller on the ground
			if (characterController.isGrounded) 
			{
				return true;
			}
			RaycastHit hit;   
			if (Physics.Raycast(GetComponent<Collider>().bounds.center, -Vector3.up, out hit, DistanceToGround + 0.1f))
			{ 
				// Checking if distance from new ground to next is small or not
				return true;
			}
		}
		return false;
	}//-------------		IsGrounded 
	
	void Reload() //reload gun
	{
		loaded = true;
	}

	void stopAndAttack()
	{
		stance = 1;
		// Int Random.Range: 7, 8 or 9 seconds of attack before moving aside again.
		Invoke("changeStance", Random.Range(7,10));
		IsmovingSideWise = false;
	}
	
	IEnumerator moveAside()
	{
		// Moves SideDistance along world z; the sign flip below makes the next move go back the
		// other way.
		targetPosition = transform.position + new Vector3(0, 0, SideDistance);//set stop position

		SideDistance*=-1;//next time go to the opposite direction

		targetPosition.y = transform.position.y; //no height difference
		Myself.GetComponent<Animation>().CrossFade(Walk, 0.3f);
		// The loop below runs only while stance is 2, so stopAndAttack setting stance 1 ends the
		// loop.
		Invoke("stopAndAttack", Random.Range(3,5));

		while(stance == 2)
		{
			
			Quaternion rotationTarget = Quaternion.LookRotation((targetPosition - transform.position).normalized);
			transform.rotation = Quaternion.Lerp(transform.rotation, rotationTarget, Time.deltaTime);
			
			Vector3 direction = (targetPosition - transform.position).normalized;
			moveDirection = Vector3.Lerp(moveDirection, direction, Time.deltaTime*Slip);
			moveDirection.y = fallvelocity;
			characterController.Move(moveDirection * 2*Speed * Time.deltaTime);
			Myself.GetComponent<Animation>().CrossFade(attackRunPose, 0.3f);
			yield return null;
		}
		
		
	}



	/// <summary>
	/// Each round: turn toward a new point, idle 3 to 5 s, walk for 10 s, then start again while
	/// still at stance 0.
	/// </summary>
	IEnumerator Petrol()
	{

		pausePetrol = false;
		setDestination();
		petrolIdle();


		yield return new WaitForSeconds(Random.Range(3,6));

		if(stance == 0)
		{
			Invoke("PausePetrol",10f);
			while(!pausePetrol)
			{
				petrolMove();

				if(stance!= 0 )
				{
					yield break;	//stop when stance changed 
				}
				yield return null;
			}

			if(stance == 0)
				StartCoroutine(Petrol());

		}
	}

	void standGuard()
	{
		Myself.GetComponent<Animation>().CrossFade(IdlePose, 0.3f);
	}

	void setDestination()
	{
		if(zmove)
		{
			// Flips the sign each call, so the guard moves 20 units back and forth along one axis.
			zpeterolDistance.z *= -1; //opposite way
			targetPosition = transform.position + zpeterolDistance;  //set target
		}
		else
		{
			xpeterolDistance.x *= -1; //opposite way
			targetPosition = transform.position + xpeterolDistance; //set target
		}
		
		targetPosition.y = transform.position.y;//no height 
		
		Quaternion targetRotation = Quaternion.LookRotation((targetPosition - transform.position).normalized);
		// Only turns part of the way in one step; petrolMove finishes the turn.
		transform.rotation = Quaternion.Lerp(transform.rotation, targetRotation, Time.deltaTime*5); 

	}

	void petrolIdle()
	{
		Myself.GetComponent<Animation>().CrossFade(IdlePose, 0.3f);// animation idel
		moveDirection = Vector3.zero;
		moveDirection.y = fallvelocity;
		characterController.Move(moveDirection * Speed * Time.deltaTime);
	}

	void petrolMove()
	{
		
		isGrounded = GroundChecking();
		
		if(!isGrounded)
		{
			fallvelocity -= GravityMult*90 * Time.deltaTime;
		}
		Myself.GetComponent<Animation>().CrossFade(Walk, 0.3f);
		
	
			
		Vector3 direction = (targetPosition - transform.position).normalized;
		moveDirection = Vector3.Lerp(moveDirection, direction, Time.deltaTime*Slip);
			
			targetPosition.y = transform.position.y;
			
			Quaternion targetRotation = Quaternion.LookRotation((targetPosition - transform.position).normalized);
			transform.rotation = Quaternion.Lerp(transform.rotation, targetRotation, Time.deltaTime*5); 
			moveDirection.y = fallvelocity;
			characterController.Move(moveDirection * Speed * Time.deltaTime);
		
	}

	void PausePetrol() //pause petrol 
	{
		pausePetrol = true;
	}



}
