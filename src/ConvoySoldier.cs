using UnityEngine; 

/// <summary>
/// Walks beside a convoy along the "Waypoint"-tagged objects until the shared alarm switches it to
/// attacking the player.
/// </summary>
public class ConvoySoldier : MonoBehaviour 
{ 
	public int currentWaypoint; 
	float SideDistance; 
	public float GravityMult = 1;
	private float fallvelocity;
	public float Slip = 10;
	private float range;
	
	private Vector3 moveDirection; 

	public float Speed = 3;
	
	private Transform[] wayPoint;
	
	public Transform Myself;//enemy represented by 3d model 
	
	public Vector3 targetPosition;//position to move or attack 

	public int stance;
	
	private EnemyFire fire;
	
	public string Walk= "Walking"; //walk or petrol animation 
	public string attackRunPose = "Run"; //animation attack 

	private string ShootStraight = "Fire_standing";//animation attack 
	private string ShootUp = "Fire_standing"; //animation attack 
	private string ShootDown = "Fire_standing"; //animation attack 
	private bool loaded; //is gun loaded 



	public static bool alarm;
	private bool IsOnAlert;

	public bool ConvoySideRight;
	
	public float DistanceToGround = 0.1f; 

	
	private CharacterController characterController;
	private bool isGrounded;
	
	
	// Use this for initialization
	void Start ()
	{
		currentWaypoint = 0;
		IsOnAlert = false;
		alarm = false;
		// A coin flip picks the side, then a distance of 15 to 25 on that side; ConvoyMove never
		// reads it.
		SideDistance = Random.Range(0, 1.0f);

		if (SideDistance > 0.5)
		{
			SideDistance = Random.Range(15f, 25f);
		}
		else
		{
			SideDistance = Random.Range(-25f, -15f);
		}
		loaded = true;


		stance = 0;
		// Each soldier gets its own stopping range from 70 up to but not including 100, since the
		// int overload of Random.Range excludes the max.
		range = Random.Range(70, 100); 
		if (Myself == null)
			Myself = gameObject.transform; //cache link to 3d model	 
		characterController = GetComponent<CharacterController>();
		Myself.GetComponent<Animation>().PlayQueued(Walk); //start walking animation


		fire = GetComponentInChildren<EnemyFire>();

		
		GameObject[] wp = GameObject.FindGameObjectsWithTag("Waypoint");
		// One slot more than there are waypoints; that last slot stays null.
		wayPoint = new Transform[wp.Length+1];
		// FindGameObjectsWithTag gives no set order, so the route order is not fixed by the scene
		// hierarchy.
		for (int n = 0; n < wp.Length; n++)
		{
			wayPoint[n] = wp[n].transform;
		}

	}

	// Update is called once per frame
	void Update () 
	{
		if(stance == 0 && currentWaypoint < wayPoint.Length - 1)
		ConvoyMove();

		
		// alarm is static, so one alarm switches every soldier of this type; IsOnAlert makes the
		// switch to attack happen once.
		if(alarm&&(!IsOnAlert))
		{
			stance =1;
			IsOnAlert = true;
		}

		if(stance == 1)
		{
			Attack();
		}
	}

	void ConvoyMove()
	{
		isGrounded = GroundChecking();
		
		if(!isGrounded)
		{
			fallvelocity -= GravityMult*90 * Time.deltaTime;
		}
		
		Myself.GetComponent<Animation>().CrossFade(Walk, 0.3f);
		Vector3 targetWPPosition = wayPoint[currentWaypoint].position;
		// Offsets the target 10 units along world x so soldiers walk beside the waypoint path
		// rather than on it.
		if(ConvoySideRight)
			targetWPPosition += new Vector3(-10, 0, 0);
		else
			targetWPPosition += new Vector3(10, 0, 0);

		Vector3 direction = (targetWPPosition - transform.position).normalized;
		targetPosition.y = transform.position.y;
		// Faces the waypoint itself, not the offset target it walks to.
		transform.LookAt(wayPoint[currentWaypoint]);

		// Counts as reached within 10 units, so the soldier turns for the next point before
		// arriving.
		if(Vector3.Distance(transform.position, targetWPPosition) < 10)
		{
			currentWaypoint++;
		}
		// Fall speed replaces the vertical part of the direction, so the soldier drops while it
		// walks.
		direction.y = fallvelocity;
		characterController.Move(direction * Speed * Time.deltaTime);
	}

	void Attack()//rotate the enemy and attack player 
	{
		
		if(GameObject.FindGameObjectWithTag("Player")!=null) //if player is in the game get its position
		{
			targetPosition = GameObject.FindGameObjectWithTag("Player").transform.position;
			targetPosition.y = transform.position.y;//except its "zero" point 
			isGrounded = GroundChecking();

			// The player's height was flattened to the soldier's, so the turn stays level.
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



				// The player being more than 20 units higher or lower picks a different clip,
				// though all three names are the same clip here.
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
				
				// loaded limits firing to one shot per 1.5 seconds, as Reload is invoked that long
				// after each shot.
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

	/// <summary>
	/// Grounded when the controller says so, or when a short ray from the collider centre hits
	/// within DistanceToGround plus 0.1.
	/// </summary>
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
}
