using UnityEngine;
using System.Collections;

/// <summary>
/// Moves an NPC through its rigidbody. When isSlender is set, the state comes from visibility and
/// line of sight, and PlayerHealthScript is driven every frame.
/// </summary>
public class CharacterAI : MonoBehaviour {

	// cache transform component
	private Transform myTransform; 

	// cache rigidbody component
	private Rigidbody myRigidbody;

	// target to chase
	public Transform target;
    public GameObject pl;
    public Animator anim;

	// store desired velocity
	private Vector3 desiredVelocity;

	// to determine if grounded
	public bool isGrounded;

	// NPC states
	public enum NPC{Idle, FreeRoam, Chasing, RunningAway}

	// store a state for the NPC
	public NPC myState;

	// store squered distance
	private float minimumRangeSqr;
	private float maximumRangeSqr;

	// npc movement speed
	public float moveSpeed = 6;

	// rotation turn speed
	public float turnSpeed = 2;

	// raycast ray lenght
	public float rayDistance = 5;

	// range to stay away from target
	public float minimumRange = 20f;

	// range to flee from target
	public float maximumRange = 24f;

	// determine if is this NPC is the one that flees or the one that chases the target
	public bool isNpcChasing = true;

	// free roam timer
	public float freeRoamTimer = 0f;

	// free room time
	public float freeRoamTimerMax = 5f;

	// free room time until changing direction
	public float freeRoamTimerMaxRange = 1.5f;

	// get a random free moving time
	public float freeRoamTimerMaxAdjusted = 5f;

	// freeroam decision rotation direction
	private Vector3 calcDir = Vector3.forward;

	// get or set if this NPC is the SLENDER enemy
	public bool isSlender = true;

	// value to determine if slender enemy is off screen
	public float offScreenDot = 0.8f;

    public bool isVisible;
    public AudioClip enemySightedSound;
    private bool hasPlayedSeenSound;
    private bool isPlayingAnimation;
    private float reduceDistanceAmount;
    public PlayerHealthScript playerHealthScript;
    public float increaseSpeedAmount = 0.2f;

	void Start () {

        // Worked out before the slender branch copies maximumRange into minimumRange. With a range
        // of 24 this is (24-4)/7, about 2.86 per ReduceDistance call, so seven calls would bring
        // 24 down to 4.
        reduceDistanceAmount = (maximumRange - 4) / 7;

		// cache transform component
		myTransform = transform;
	
		// cache rigidbody component
		myRigidbody = rigidbody;
		
		// ensure rigidbody cannot tip over
		myRigidbody.freezeRotation = true;
		
		// start in the mood to chase
		freeRoamTimer = 1000f;


		// minimumRange has to be overwritten before the squares below are computed, or the slender
		// enemy would keep the inspector value.
		if (isSlender)
		{		
			// teleport the enemy every 15 seconds, starting 20 seconds from now
			InvokeRepeating("TeleportEnemy", 20, 15f);
			
			// the slender enemy never stops chasing the target
			minimumRange = maximumRange;
			
			// automatically finds the player if it is not found
			GameObject playerGO = GameObject.FindGameObjectWithTag("MainCamera");
			if (playerGO != null)
			{
				target = playerGO.transform;
			}
			else
			{
				Debug.Log("no object named player was found");		
			}
			// This fallback depends on an object named Player existing.
			if (!target){
				Debug.LogWarning("No Target Object in the Inspector");
				target = GameObject.Find("Player").transform;
			}
		}
			
		// calculate squared distances
		// squaring distance avoids computing square root - many faster calculations
		minimumRangeSqr = minimumRange * minimumRange;
		// These squares are only refreshed here and in ReduceDistance, so any other change to the
		// ranges needs them recomputed.
		maximumRangeSqr = maximumRange * maximumRange;
		
	}
	
	/// <summary>
	/// The decision runs first so the switch acts on this frame's state. Velocity itself is only
	/// applied in FixedUpdate.
	/// </summary>
	void Update () {

		if (isSlender)
		{
			SlenderDecisions();
		}else
		{
			MakeSomeDecisions();
		}

		// set the desired movement for the current state
		switch(myState)
		{
			
			// if idle stand still and face the target
			case NPC.Idle:
				// looks at target directly
				Vector3 lookPos = new Vector3(target.position.x, myTransform.position.y, target.position.z);
				// The look point keeps the NPC's own height, so it only turns around the vertical
				// axis.
				myTransform.LookAt(lookPos);
				
				// Keeping y lets gravity act while it stands still.
				desiredVelocity = new Vector3(0, myRigidbody.velocity.y, 0);
				break;
				
			// wander around aimlessly
			case NPC.FreeRoam:
			
				// random free roam movement
				freeRoamTimer += Time.deltaTime;
				
				// after a random amount of time have passed, calculate new free roam movement direction
				if (freeRoamTimer > freeRoamTimerMaxAdjusted)
				{
					freeRoamTimer = 0f;
					// With max 5 and range 1.5, the next interval lies between 3.5 and 6.5
					// seconds.
					freeRoamTimerMaxAdjusted = freeRoamTimerMax + Random.Range(-freeRoamTimerMaxRange, freeRoamTimerMaxRange);
					calcDir = Random.onUnitSphere;
					calcDir.y = 0;
				}
			
				// calculate free move
				Moving(calcDir);
				
				break;
				
			// follow the player
			case NPC.Chasing:			
				Moving((target.position - myTransform.position).normalized);
				break;
				
			// run away from the player
			case NPC.RunningAway:
				Moving((myTransform.position - target.position).normalized);
				break;
		}		
	}

	
	void FixedUpdate()
	{
		// apply velocity if grounded
		if (isGrounded)
		{
			// While not grounded, the physics velocity is left untouched.
			myRigidbody.velocity = desiredVelocity;
		}
	}
	
	// method to determine state for the NPC
	// this method gets called once per frame
	void MakeSomeDecisions()
	{
		// check if distance between both is greater than maximum distance
		if ((target.position - myTransform.position).sqrMagnitude > maximumRangeSqr)
		{
			// if is supposed to chase the target
			if (isNpcChasing)
			{
				myState = NPC.Chasing; 
			}else
			{
				myState = NPC.FreeRoam;	
			}
			return;
		}
	
		// check if distance between both is less than minimum distance
		if ((target.position - myTransform.position).sqrMagnitude < minimumRangeSqr)
		{
			// if is supposed to flee from the target
			if (isNpcChasing)
			{
				// Inside minimumRange a chaser stops and faces the target. Between the two ranges
				// the role alone decides.
				myState = NPC.Idle;
			}else
			{
				myState = NPC.RunningAway;	
			}
			return;				
		}		
		
		// if is supposed to chase the target
		if (isNpcChasing)
		{
			myState = NPC.Chasing; 
		}else
		{
			myState = NPC.RunningAway;	
		}			
	}
	
	// teleports the enemy to the ground beside the target
	// but only while the enemy is not visible
	public void TeleportEnemy()
	{

		CheckIfVisible();

		if (!isVisible)
		{
			// The integer Random.Range excludes the maximum, so this gives 0 or 1, which maps to
			// the left or right side.
			int leftOrRight = Random.Range(0,2);

			if (leftOrRight == 0){
				leftOrRight = -1;
			}
						
			// Lands minimumRange units beside the target, along its right axis. After six keys at
			// the defaults this is about 24 - 6*2.86 = 6.9 units.
			Vector3 randomPosition = target.position + target.right*(leftOrRight*minimumRange);

			// The ray is cast from high above so it starts over the ground. A hit not tagged
			// Ground leaves the enemy where it is.
			randomPosition.y = 3000;
			
			RaycastHit hit = new RaycastHit();
			
			if (Physics.Raycast(randomPosition, -Vector3.up, out hit, Mathf.Infinity))
			{
				Debug.DrawLine(randomPosition, hit.point,Color.red);
				if (hit.collider.tag == "Ground")
				{
					myTransform.position = hit.point + new Vector3(0,0.25f,0);		
				}		
			}	
		}
	}

	/// <summary>
	/// Called every frame. The health calls scale by Time.deltaTime, so drain and recovery happen
	/// per second.
	/// </summary>
	void SlenderDecisions()
	{
		CheckIfVisible();

		// check if distance between both is greater than maximum distance
		float sqrDistance = (target.position - myTransform.position).sqrMagnitude;

		if (isVisible)
		{
			if (sqrDistance > maximumRangeSqr)
			{
			    myState = NPC.Chasing; 
                playerHealthScript.IncreaseHealth();
                pl.GetComponent<IndieEffects>().enabled = false;
			}else
			{
				RaycastHit hit = new RaycastHit();

				// Only a first hit on the Player-tagged collider counts as clear sight. If the
				// line hits nothing, state and health stay unchanged this frame.
				if (Physics.Linecast(myTransform.position, target.position, out hit))
				{
					Debug.DrawLine(myTransform.position, target.position,Color.green);

                    if (hit.collider.tag == "Player")
					{
					    myState = NPC.Idle;
                        playerHealthScript.DecreaseHealth();

                        // One pick at a time: the next comes once the last one's 3 seconds are up.
                        if (!isPlayingAnimation)
                        {
                            StartCoroutine("PlayRandomAnimation");
                        }

                        // Plays once per sighting. The flag is reset only when the enemy leaves
                        // view.
                        if (!hasPlayedSeenSound)
                        {
                            audio.PlayOneShot(enemySightedSound);
                            hasPlayedSeenSound = true;
                        }

                    }else
					{
					    myState = NPC.Chasing; 
                        pl.GetComponent<IndieEffects>().enabled = false;

                        playerHealthScript.IncreaseHealth();
					}
				}
			}
		}else
		{
			if (sqrDistance > minimumRangeSqr)
			{
				myState = NPC.Chasing;
			}else
			{
				myState = NPC.Idle;	
			}

            playerHealthScript.IncreaseHealth();

            hasPlayedSeenSound = false;
		}
	}

	/// <summary>
	/// A dot product above 0.8 means the enemy lies within about 37 degrees of where the target
	/// faces.
	/// </summary>
	void CheckIfVisible()
	{
		// The forward axis of the target's local axes. (Read Only)
		Vector3 targetForward = target.forward;
		
		// Normalized vector
		Vector3 directionToTarget = (myTransform.position - target.position).normalized;
		
		// stores the negative or positive dot product
		float dot = Vector3.Dot(targetForward, directionToTarget);

		isVisible = false;

		// is slender definetly on screen ?
		if (dot > offScreenDot)
		{
			isVisible = true;
		}
	}
	

	/// <summary>
	/// Called once per key. With the defaults, minimumRange drops by about 2.86 and moveSpeed rises
	/// from 6 to 6.2. The range has no lower bound.
	/// </summary>
	public void ReduceDistance()
	{
	
	    minimumRange -= reduceDistanceAmount;

		
		// calculate squared distances
		// squaring distance avoids computing square root - many faster calculations
		minimumRangeSqr = minimumRange * minimumRange;
        moveSpeed += increaseSpeedAmount;


	}

	// Main movement code
	void Moving(Vector3 lookDirection)
	{
		// store temp location for raycast
		RaycastHit hit = new RaycastHit();

		// raycast to a distance of rayDistance from the left and right side
        // if it finds something other than the terrain it steers away from the obstacle
        // if it doesn't there is no obstacle
		float rayOffset = 0.75f;
		// Two feelers run 0.75 units either side of centre. The right one is only tested when the
		// left one hits nothing.
		Vector3 leftRay = myTransform.position - myTransform.right*rayOffset;
		Vector3 rightRay = myTransform.position + myTransform.right*rayOffset;

        if (Physics.Raycast(leftRay, myTransform.forward, out hit, rayDistance))
		{
			if (hit.collider.gameObject.name != "Terrain")
			{
				Debug.DrawLine(leftRay, hit.point,Color.red);
				// Weighted by 20 so the hit normal outweighs the unit-length chase direction.
				lookDirection += hit.normal * 20f;
			}

        }else if (Physics.Raycast(rightRay, myTransform.forward, out hit, rayDistance))
		{
			if (hit.collider.gameObject.name != "Terrain")
			{
				Debug.DrawLine(rightRay, hit.point,Color.red);
				lookDirection += hit.normal * 20f;
			}
        }else
        {
			Debug.DrawRay(leftRay,  myTransform.forward * rayDistance, Color.yellow);
			Debug.DrawRay(rightRay,  myTransform.forward * rayDistance, Color.yellow);
        }

        // if the enemy has low velocity then it must be stuck on an object
		// so turn it to the right
		if (myRigidbody.velocity.sqrMagnitude < 1.75f)
		{
			lookDirection += myTransform.right*20;
		}
		
		// player 3d needs to look in the moving direction
		Quaternion targetRotation = Quaternion.LookRotation(lookDirection);
		
		// turn using slerp to control turn speed
		myTransform.rotation = Quaternion.Slerp(myTransform.rotation, targetRotation, turnSpeed * Time.deltaTime);
		
		// move AI forward
		desiredVelocity = myTransform.forward * moveSpeed;
		
		// keep vertical speed
		desiredVelocity.y = myRigidbody.velocity.y;

	}
	
	//if grounded set grounded boolean to true
	//object must be tagged as ground or named Terrain for this to work
	void OnCollisionEnter(Collision collision) 
	{
		// Enter accepts tag Ground or name Terrain, Stay tests name Floor or Terrain, and Exit
		// takes any of them.
		if(collision.collider.tag == "Ground" || collision.collider.gameObject.name == "Terrain") 
		{
			isGrounded = true;
		}		
    }

    void OnCollisionStay(Collision collision) 
	{
		if(collision.collider.gameObject.name == "Floor" || collision.collider.gameObject.name == "Terrain") 
		{
			isGrounded = true;
		}		
    }
	
	//set grounded boolean to false when object is no longer colliding with the ground
	//object must be tagged as ground or named Floor or Terrain for this to work
	void OnCollisionExit(Collision collision) 
	{
		if(collision.collider.tag == "Ground" || collision.collider.gameObject.name == "Floor" || collision.collider.gameObject.name == "Terrain") 
		{
			isGrounded = false;
		}		
	}
	
	/// <summary>
	/// Picks 0, 1 or 2 for the animator's Rand parameter.
	/// </summary>
	IEnumerator PlayRandomAnimation()
	{
        isPlayingAnimation = true;
        int randomAnimation = Random.Range(0, 3);
        anim.SetInteger("Rand", randomAnimation);

        yield return new WaitForSeconds(3f);
        isPlayingAnimation = false;
	}

}
