/*
 * Runs a player's walking state machine each frame. The player idles until input, walks forward,
 * and stops while Fire1 or Jump is held. Standing still builds panic, which makes the player back
 * off past panicBackupTime and bolt at maxPanic. Panic decays every frame, and hitting an obstacle
 * or a call to Surrender ends in a surrender state.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour {
    public float panicTotal;
    public bool panic;
    
    public GameObject GameControllerObject;
    
    public GameObject LaserTopHalf;
    public GameObject LaserBottomHalf;
    bool dead;
    
	public enum WalkingStates{
		idle = 0,
		walk_forward,
		pause,
		walk_backwards,
		panic,
		surrender,
		surrender_moist,
        surrender_laser

	};
	public WalkingStates state = WalkingStates.idle;
	Animator animator;
	public float maxPanic = 1.0f;
	public float panicUpRate = 0.1f;
	public float panicRecoverRate = 0.05f;
	public float panicBackupTime = 0.3f;
	public float fowardSpeed = 1.0f;
	public float backwardsSpeed = 0.5f;
	public float panicSpeed = 1.5f;
    public bool startIdle = true;

	// Use this for initialization
	void Start () {
		animator = gameObject.GetComponent<Animator> ();
		animator.SetInteger ("State", (int)WalkingStates.idle);
		state = WalkingStates.idle;
        panic = false;
	}
	
	// Update is called once per frame
	void Update () {
        // Once the player is dead, panic no longer overwrites the surrender state set by a
        // trigger.
        if (panic && !dead)
            state = WalkingStates.panic;

		switch (state) {
		case WalkingStates.idle:
			SetHorizontalVelocity (0);
			animator.SetInteger("State", (int)WalkingStates.idle);
			if (AnyInput() || !startIdle) {
				state = WalkingStates.walk_forward;
			}
			break;
		case WalkingStates.walk_forward:
			SetHorizontalVelocity (fowardSpeed);
			animator.SetInteger("State", (int)WalkingStates.walk_forward);
			if (CheckPause()) {
				state = WalkingStates.pause;
			} else {
				state = WalkingStates.walk_forward;
			}
			break;
		case WalkingStates.pause:
			SetHorizontalVelocity (0);
			animator.SetInteger("State", (int)WalkingStates.pause);
			panicTotal += panicUpRate * Time.deltaTime;
			// This compares panicTotal, not time paused. Paused panic rises by 0.1 and decays by
			// 0.05 per second, a net gain of 0.05, so from 0 backing off starts after about 6
			// seconds.
			if (panicTotal > panicBackupTime) {
				state = WalkingStates.walk_backwards;
			}
			// Releasing the buttons always returns the player to walking forward, overriding the
			// back-off decision just above.
			if ( ! CheckPause() ) {
				state = WalkingStates.walk_forward;
			}
			break;
		case WalkingStates.walk_backwards:
			animator.SetInteger("State", (int)WalkingStates.walk_backwards);
			SetHorizontalVelocity (backwardsSpeed);
			panicTotal += panicUpRate * Time.deltaTime;
			// The net gain is again 0.05 per second, so climbing from 0.3 to a maxPanic of 1.0
			// takes about 14 more seconds.
			if (panicTotal >= maxPanic) {
				panicTotal = maxPanic;
				state = WalkingStates.panic;
			}
			if ( ! CheckPause() ) {
				state = WalkingStates.walk_forward;
			}
			break;
		case WalkingStates.panic:
			animator.SetInteger("State", (int)WalkingStates.panic);
            panic = true;
			SetHorizontalVelocity (panicSpeed);
			// The panic run ignores input and ends only when decay brings panicTotal to zero; from
			// 1.0 at 0.05 per second, that takes 20 seconds.
			if (panicTotal <= 0) {
                panic = false;
				state = WalkingStates.walk_forward;
			}
			break;
		case WalkingStates.surrender: 
			animator.SetInteger("State", (int)WalkingStates.surrender);
			SetHorizontalVelocity (0);
			break;
		case WalkingStates.surrender_moist: 
			animator.SetInteger("State", (int)WalkingStates.surrender_moist);
			SetHorizontalVelocity (0);
			break;
        case WalkingStates.surrender_laser:
            animator.SetInteger("State", (int)WalkingStates.surrender_laser);
			SetHorizontalVelocity (0);
            // Spawns both laser halves at fixed offsets and then deactivates the player, so this
            // case runs only once.
            Instantiate(LaserTopHalf, gameObject.transform.position + 5 * Vector3.up + Vector3.right, gameObject.transform.rotation);
			Instantiate(LaserBottomHalf, gameObject.transform.position + 3 * Vector3.up, gameObject.transform.rotation);
            gameObject.SetActive(false);
            break;
		default:
			break;
		}
		// Recovery applies after every state, and the floor at zero stops the panic percentage
		// from going negative.
		panicTotal -= panicRecoverRate * Time.deltaTime;
		if (panicTotal < 0) {
			panicTotal = 0;}
	}

	bool AnyInput () {
		if (Mathf.Abs (Input.GetAxis ("Horizontal")) > 0.1f || Mathf.Abs (Input.GetAxis ("Vertical")) > 0.1f || Input.GetButton ("Fire1")) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// Fire1 counts both as start input and as pause, so holding it at idle starts walking and then
	/// pauses on the next frame.
	/// </summary>
	bool CheckPause () {
		return Input.GetButton ("Fire1") || Input.GetButton("Jump");
	}

	void SetHorizontalVelocity (float speed) {
		Vector2 vel = rigidbody2D.velocity;
		vel.x = speed;
		rigidbody2D.velocity = vel;
	}

	void OnTriggerEnter2D(Collider2D other) {
		// Any tag containing "Obstacle" kills the player. Tags that also contain "Laser" give the
		// laser death, and all others give a random choice of the two surrender poses.
		if (other.tag.Contains("Obstacle")) {
			dead = true;
			if (other.tag.Contains("Laser")) {state = WalkingStates.surrender_laser; return;}
			state = Random.Range(0.0f,1.0f) < 0.5f ? WalkingStates.surrender : WalkingStates.surrender_moist ;
		}
	}

	public void Surrender () {
		if (dead) {return;}
		dead = true;
		state = Random.Range(0.0f,1.0f) < 0.5f ? WalkingStates.surrender : WalkingStates.surrender_moist ;
	}


}
