/*
 * Drives a 2D platformer character built on a CharacterController. Each Update, while canControl
 * is set, it turns touch, button or swipe input into a horizontal value h, picks an Animator
 * "Animation" integer, applies gravity, ground and wall jumps, carries the character with a moving
 * platform and calls controller.Move. Trigger and collision callbacks flip the shared flags that
 * those per-frame steps read (wallClimb, hanging, swimming, jumping, waterEnter, canSwipe), and
 * coroutines change them again after a delay. Animation ids record facing by parity: every id
 * chosen while h is positive is odd and every id for negative h is even, with a separate id set
 * when plumber is true.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Per-frame work lives in Update; the trigger, swipe and collision callbacks only set the fields
/// that Update reads on its next run.
/// </summary>
public class PlayerController : MonoBehaviour {
	/// <summary>
	/// Awake overwrites this with no check, so it holds the most recently awakened controller.
	/// </summary>
	public static PlayerController instance;
	[System.NonSerialized] public Transform _transform;
	/// <summary>
	/// Position that Reset moves the player to when respawn is true; it is set once, in SpawnPoint.
	/// </summary>
	[System.NonSerialized] public Vector3 spawnPoint;
	[System.NonSerialized] public float rotationSmoothing;
	[System.NonSerialized] public Vector3 direction;
	[System.NonSerialized] public float verticalSpeed;
	[System.NonSerialized] public float speed;
	[System.NonSerialized] public bool isMoving;
	/// <summary>
	/// Signed horizontal input ramped toward -1..1; the bound is checked before adding, so it can
	/// step slightly past ±1, and its magnitude, capped at 1 and scaled by walkSpeed, becomes
	/// speed.
	/// </summary>
	[System.NonSerialized] public float h;
	/// <summary>
	/// While false, Update skips all input and movement, and FixedUpdate stops pinning z to 0.
	/// </summary>
	[System.NonSerialized] public bool canControl = true;
	[System.NonSerialized] public CollisionFlags collisionFlags;
	[System.NonSerialized] public Vector3 velocity;
	[System.NonSerialized] public Vector3 inAirVelocity;
	[System.NonSerialized] public float hangTime;
	[System.NonSerialized] public bool jumping = false;
	[System.NonSerialized] public bool reachedApex;
	bool hitShroom;
	/// <summary>
	/// Read from PlayerPrefs "Controls": 0 steers by holding a screen half and uses swipes or the
	/// Jump button for wall actions; 1 steers with pressedLeft/pressedRight and uses right-half
	/// taps.
	/// </summary>
	[System.NonSerialized] public int controlType;
	[System.NonSerialized] public bool pressedRight;
	[System.NonSerialized] public bool pressedLeft;
	/// <summary>
	/// OnSwipe records swipes only while this is set; wall grabs and ceiling hangs raise it,
	/// DisableSwipe clears it.
	/// </summary>
	bool canSwipe;
	bool swipedRight;
	bool swipedLeft;
	bool swipedDown;
	[System.NonSerialized] public float lastStartHeight;
	[System.NonSerialized] public CharacterController controller;
	[System.NonSerialized] public bool wallClimb;
	[System.NonSerialized] public WallType wallType;
	bool wallJumpingRight;
	bool wallJumpingLeft;
	/// <summary>
	/// Latches that make ChangeCenter run once per change of facing instead of every frame; each
	/// side's movement clears its own flag and re-arms the other.
	/// </summary>
	bool changeLeftCenter = true;
	bool changeRightCenter = true;
	[System.NonSerialized] public bool hanging;
	/// <summary>
	/// Ceiling last hung from, kept so collision with it can be ignored while dropping and restored
	/// afterwards.
	/// </summary>
	Collider lastHangingCollider;
	[System.NonSerialized] public float walkSpeed = 5.0f;
	[System.NonSerialized] public float inAirControlAcceleration = 1.0f;
	[System.NonSerialized] public float gravity = 60f;
	[System.NonSerialized] public float maxFallSpeed = 20;
	[System.NonSerialized] public float speedSmoothing = 5.0f;
	public float jumpHeight = 2.5f;
	/// <summary>
	/// A queued jump fires only while Time.time is within timeout of lastButtonTime, and never
	/// within repeatTime of the previous jump (lastTime).
	/// </summary>
	[System.NonSerialized] public float repeatTime = 0.05f;
	[System.NonSerialized] public float timeout = 0.15f;
	/// <summary>
	/// Starts negative so no jump is queued at startup; DidJump sets it to -10 to consume a
	/// request.
	/// </summary>
	[System.NonSerialized] public float lastButtonTime = -1;
	[System.NonSerialized] public float lastTime = 1;
	/// <summary>
	/// OnControllerColliderHit sets this during Move; the stored local and world points then let
	/// the next Update carry the player with the platform.
	/// </summary>
	Transform activePlatform;
	Vector3 activeLocalPlatformPoint;
	Vector3 activeGlobalPlatformPoint;
	Vector3 lastPlatformVelocity;
	[System.NonSerialized] public bool swimming;
	[System.NonSerialized] public float force = 40.0f;
	float heavyPushPower = 100f;
	[System.NonSerialized] public bool waterEnter;
	[System.NonSerialized] public bool falling;
	[System.NonSerialized] public Animator animator;
	[System.NonSerialized] public bool plumber;
	float idleTimer;
	float animTimer;
	/// <summary>
	/// Grows by deltaTime/3 each frame of upward swimming and raises the minimum rising speed; it
	/// drops to 0 when upward input stops.
	/// </summary>
	float swimMultiplier;
	GameObject waterParticle;
	[System.NonSerialized] public GameObject respawnParticle;
	[System.NonSerialized] public ParticleSystem moveParticle;
	[System.NonSerialized] public ParticleSystem swimParticle;
	[System.NonSerialized] public bool electrocute;
	bool canPlayMoveParticle;

	void OnEnable () {
		// Paired with OnDisable so a disabled controller stops receiving swipes.
		IT_Gesture.onSwipeE += OnSwipe;
	}

	void OnDisable () {
		IT_Gesture.onSwipeE -= OnSwipe;
	}
	
	/// <summary>
	/// Right wraps around 0, so 350 and 20 both count. An angle of exactly 315 counts as Down, and
	/// 45 up to 135 sets nothing.
	/// </summary>
	void OnSwipe (SwipeInfo sw) {
		if (canSwipe) {
			if (sw.angle > 315.0 || sw.angle < 45.0) { // Right
			    swipedRight = true;
			}
			if (sw.angle >= 135.0 && sw.angle < 225.0) { // Left
			    swipedLeft = true;
			}
			if (sw.angle >= 225.0 && sw.angle < 315.0) { // Down
			    swipedDown = true;
			}
		}
	}
    
    /// <summary>
    /// The animator lookup must come before SpawnPoint, which sets an animation on it.
    /// </summary>
    void Awake () {
		instance = this;
		
		_transform = transform;
		direction = _transform.TransformDirection (Vector3.forward);
		controller = GetComponent<CharacterController>();
		// Child 0 must hold the Animator (and SpriteRenderer); Start expects particle systems at
		// children 1 and 2.
		animator = _transform.GetChild (0).GetComponent<Animator> ();
		SpawnPoint ();
		
		// This applies to the whole physics scene, not only to this object.
		Physics.IgnoreLayerCollision (9, 10, true);
		// Build indices 40, 41, 42 and 43 switch to the plumber animation ids.
		if (Application.loadedLevel > 39 && Application.loadedLevel < 44)
		    plumber = true;
		    
		// GetInt returns 0 when the key is missing, so the touch scheme is the default.
		controlType = PlayerPrefs.GetInt ("Controls");
	}
	
	void Start () {
		waterParticle = (GameObject) Resources.Load ("Prefabs/FX_Water");
		respawnParticle = (GameObject) Resources.Load ("Prefabs/FX_Respawn");
		moveParticle = _transform.GetChild (1).GetComponent<ParticleSystem> ();
		swimParticle = _transform.GetChild (2).GetComponent<ParticleSystem> ();
		// Move dust is switched off only in the scene named Hallow_5.
		if (!Application.loadedLevelName.Equals ("Hallow_5"))
		canPlayMoveParticle = true;
	}
	
	/// <summary>
	/// Zeroes motion, sets a standing animation and stores the respawn point: the current position,
	/// except in Hallow_1, which uses fixed coordinates.
	/// </summary>
	void SpawnPoint () {
		verticalSpeed = 0;
		speed = 0;
		if (!plumber)
		    animator.SetInteger ("Animation", 3);
		else
		    animator.SetInteger ("Animation", 33);
		    		    
		if (Application.loadedLevelName != "Hallow_1")
		    spawnPoint = transform.position;
		else
		    spawnPoint = new Vector3 (-24, -7.9f, 0);
	}
	
	/// <summary>
	/// Restores flags and physics values after a death or scripted event; resetSwim decides whether
	/// swimming is cleared, respawn whether the player returns to spawnPoint. jumpHeight goes to
	/// 1.0, not the 2.5 it starts with.
	/// </summary>
	public void Reset (bool resetSwim, bool respawn) {
		if (resetSwim)
		    swimming = false;
		    
		controller.enabled = true;
		canSwipe = false;
		canControl = true;
		hanging = false;
		wallClimb = false;
		electrocute = false;
		gravity = 60;
		jumpHeight = 1.0f;
		falling = false;
		maxFallSpeed = 20;
		changeLeftCenter = true;
		changeRightCenter = true;
		
		if (!plumber)
		    animator.SetInteger ("Animation", 3);
		else
		    animator.SetInteger ("Animation", 33);
	    
		verticalSpeed = 0;
		speed = 0;
		
		// Returns the sprite to its standing offset, undoing the wall (±0.03 x) and hanging (-0.39
		// y) offsets.
		animator.transform.localPosition = new Vector3 (0, 0.38f, 0);
		// Restores collision with the last ceiling in case ResetHangingCollision has not yet run.
		if (lastHangingCollider != null)
			Physics.IgnoreCollision (controller, lastHangingCollider, false);
		    
		if (respawn)
		transform.position = spawnPoint;
	}
	
	/// <summary>
	/// Returning IEnumerator lets Unity run this as a coroutine so the Door branch can wait across
	/// frames; every other branch completes before the first yield.
	/// </summary>
	IEnumerator OnTriggerEnter (Collider collider) {
		if (TutorialManager.instance != null && collider.name.Equals("TutorialTrigger")) {
		    if ((!PlayerPrefs.HasKey ("Tutorial" + Application.loadedLevel) && GameManager.instance.tutorial) || (GameManager.instance.tutorial)) {
		        canControl = false;
		        TutorialManager.instance.StartCoroutine ("OpenTutorialUI", Application.loadedLevel);
		        collider.gameObject.SetActive (false);
		    } else
		        collider.gameObject.SetActive (false);   
		}
			
		// Disabling the collider first keeps a second overlap from counting the coin again while
		// AddCoin runs.
		if (collider.tag.Equals ("Coin")) {
			if (GameManager.instance != null) {
			    collider.enabled = false;
				GameManager.instance.StartCoroutine ("AddCoin", collider.transform);
			}
		}
		
		// Entering halves pixelsPU; OnTriggerExit restores the full value.
		if (collider.tag.Equals ("Zoom"))
		    Camera.main.GetComponent<CameraFollow>().MakePixelPerfect (Camera.main.GetComponent<CameraFollow>().pixelsPU/2);
		
		if (collider.tag.Equals ("Finish")) {
		    collider.enabled = false;
		    GameManager.instance.StartCoroutine ("LevelComplete");
		}
		// Death starts only while the player has control, so it does not fire during a door
		// transition or another control lock.
		if (collider.tag.Equals ("Death")) {
		    if (canControl && GameManager.instance != null) {
		        GameManager.instance.StartCoroutine ("Death");
				if (collider.gameObject.name.Equals ("Jellyfish"))
				AudioManager.instance.PlaySoundFX (AudioManager.instance.jellyfish);
		    }

		}
		// A wall is grabbed only when moving into it (direction.x past ±0.1) or when arriving from
		// a wall jump off the opposite side. On the ground InitiateWallClimb first eases the
		// sprite over 0.5 s; in the air the grab is immediate. Any wallType other than leftWall
		// takes the second branch.
		if (collider.tag.Equals ("Climb")) {
		    wallType = collider.GetComponent <ClimbType>().wallType;
		    
		    if (wallType == WallType.leftWall) {
			if ((direction.x > 0.1f) || (wallJumpingLeft)) {
			    if (controller.isGrounded) {
			        if (!plumber)
			            animator.SetInteger ("Animation", 6);
			        else
			            animator.SetInteger ("Animation", 38);
			        StartCoroutine (InitiateWallClimb (0.5F, wallType));
			    } else {
			        wallClimb = true;
			        canSwipe = true;
				    if (!plumber)
				        animator.SetInteger ("Animation", 8);
				    else
				        animator.SetInteger ("Animation", 40);
			        // The 0.03 x offset presses the sprite against the wall.
			        animator.transform.localPosition = new Vector3 (0.03F, animator.transform.localPosition.y, 0);
			        wallJumpingLeft = false;
			    }
			}
		    } else if ((direction.x < -0.1f) || (wallJumpingRight)) {
		        if (controller.isGrounded) {
		            if (!plumber)
		                animator.SetInteger ("Animation", 7);
		            else
				        animator.SetInteger ("Animation", 39);
		            StartCoroutine (InitiateWallClimb (0.5f, wallType));
		        } else {
		            wallClimb = true;
		            canSwipe = true;
				    if (!plumber)
				        animator.SetInteger ("Animation", 9);
				    else
				        animator.SetInteger ("Animation", 41);
				    animator.transform.localPosition = new Vector3 (-0.03f, animator.transform.localPosition.y, 0);
			        wallJumpingRight = false;
			    }
		    }
		    // Read on every Climb entry, even without a grab; ApplyWallJumping scales the
		    // wall-jump impulse by it.
		    force = collider.GetComponent <ClimbType>().force;
		}
		
		// Leaving the wall region releases the grab and clears pending swipes so they cannot fire
		// a wall jump later.
		if (collider.tag.Equals ("ClimbExit")) {
		    if (wallClimb) {
		        animator.transform.localPosition = new Vector3 (0, animator.transform.localPosition.y, 0);
		        DisableSwipe ();
		        wallClimb = false;
		    }
		}
		
		// Unless the current animation is 24 or 52, the player latches on. Gravity 0 stops the
		// fall, the controller centre is zeroed, the sprite drops to -0.39 y, and both centre
		// latches are cleared so sideways input does not shift the centre while hanging.
		if (collider.tag.Equals ("Ceiling")) {
		    if (animator.GetInteger ("Animation") != 24 && animator.GetInteger ("Animation") != 52) {
			    hanging = true;
			    gravity = 0;
			    canSwipe = true;
			    controller.center = Vector3.zero;
			    _transform.GetChild (0).localPosition = new Vector3 (0, -0.39f, 0);
			    lastHangingCollider = collider;
			    
			    changeLeftCenter = false;
			    changeRightCenter = false;
			    
			    // The hang animation keeps the facing parity of the current one.
			    if (IsOdd (animator.GetInteger ("Animation"))) {
				if (!plumber)
				    animator.SetInteger ("Animation", 27);
				else
				    animator.SetInteger ("Animation", 45);
			    } else {
				if (!plumber)
				    animator.SetInteger ("Animation", 26);
				else
				    animator.SetInteger ("Animation", 44);
			    }
		    }
		}
		
		// Locks control, shows a standing pose with the same facing, opens the door, slides in,
		// shrinks and darkens, jumps to the Teleport destination, then grows back and closes that
		// door. canControl stays false until the player is fully visible again.
		if (collider.tag.Equals ("Door")) {
		    if (!IsOdd (animator.GetInteger ("Animation"))) {
			    if (!plumber)
				    animator.SetInteger ("Animation", 2);
			    else
				    animator.SetInteger ("Animation", 32);
		    } else if (!plumber)
				    animator.SetInteger ("Animation", 3);
			    else
				    animator.SetInteger ("Animation", 33);
				    
		    isMoving = false;
			canControl = false;
			
			collider.GetComponent <Animator> ().speed = 1;
			collider.GetComponent <Animator> ().SetInteger ("Door", 1);
			if (AudioManager.instance != null)
			AudioManager.instance.PlaySoundFX (AudioManager.instance.door);
			yield return new WaitForSeconds (1.0f);
			
				// Each frame lerps from the current position while t/0.5 rises to 1, so most of
				// the gap closes early; the next line snaps to the exact spot.
				for (float t = 0; t < 0.5f; t += Time.deltaTime) {
				 transform.position = Vector3.Lerp (transform.position, collider.transform.position + new Vector3 (0, -0.85f, 0.5f), t / 0.5F);
				 yield return null;
				}
				
			_transform.position = collider.transform.position + new Vector3 (0, -0.85f, 0.5f);
			collider.GetComponent <Animator> ().speed = -1;
			collider.GetComponent <Animator> ().SetInteger ("Door", 1);
			
				// t runs for one second, but scale lerps from its current value, so it shrinks
				// faster than linearly; the lines after force exact black and zero scale.
				for (float t = 0; t < 1; t += Time.deltaTime) {
				 _transform.GetChild (0).GetComponent<SpriteRenderer>().color = Color.Lerp (Color.white, Color.black, t);
				 _transform.localScale = Vector3.Lerp (_transform.localScale, Vector3.zero, t);
				 yield return null;
				}
				
			collider.GetComponent <Animator> ().SetInteger ("Door", 0);
			_transform.GetChild (0).GetComponent<SpriteRenderer>().color = Color.black;
			_transform.localScale = Vector3.zero;
			
			// Uses the same -0.85 y / +0.5 z offset at the destination as at the entry door.
			_transform.position = collider.GetComponent<Teleport> ().destination.position + new Vector3 (0, -0.85f, 0.5f);
			collider.GetComponent<Teleport> ().destination.GetComponent <Animator> ().speed = 1;
			collider.GetComponent<Teleport> ().destination.GetComponent <Animator> ().SetInteger ("Door", 1);
			
			if (AudioManager.instance != null)
			AudioManager.instance.PlaySoundFX (AudioManager.instance.door);

			yield return new WaitForSeconds (0.5f);
								
				// The colour reaches white at t = 0.5, since Color.Lerp clamps t/0.5 to 1, while
				// the scale loop runs the full second.
				for (float t = 0; t < 1; t += Time.deltaTime) {
				 _transform.GetChild (0).GetComponent<SpriteRenderer>().color = Color.Lerp (Color.black, Color.white, t/0.5F);
				 _transform.localScale = Vector3.Lerp (_transform.localScale, Vector3.one, t);
				 yield return null;
				}
				
			_transform.GetChild (0).GetComponent<SpriteRenderer>().color = Color.white;
			_transform.localScale = Vector3.one;
				
			collider.GetComponent<Teleport> ().destination.GetComponent <Animator> ().speed = -1;
			collider.GetComponent<Teleport> ().destination.GetComponent <Animator> ().SetInteger ("Door", 1);
			// Control returns before the destination door finishes closing.
			canControl = true;
			
			yield return new WaitForSeconds (1.0f);
			
			collider.GetComponent<Teleport> ().destination.GetComponent <Animator> ().SetInteger ("Door", 0);
			AudioManager.instance.PlaySoundFX (AudioManager.instance.doorSlam);
		}
		
		// Splash and sound play only when the player was not already swimming. Every Water entry
		// clears the jump and wall-jump flags and sets jumpHeight to 2.5 for swim strokes.
		if (collider.tag.Equals ("Water")) {
		    if (!swimming) {
		    	Instantiate (waterParticle, _transform.position + new Vector3 (0, -1, 1), Quaternion.Euler (-90, 0, 0));
		    	if (AudioManager.instance != null)
		    	AudioManager.instance.PlaySoundFX (AudioManager.instance.waterSplash);
		}
		    waterEnter = false;
		    wallJumpingLeft = false;
		    wallJumpingRight = false;
		    swimming = true;
		    jumping = false;
		    jumpHeight = 2.5f;
		}
		// When grounded, this queues a 1.0-high jump by stamping lastButtonTime; ApplyJumping
		// fires it within timeout, and waterEnter selects animations 18/19 until landing.
		if (collider.tag.Equals ("WaterFlop")) {
		    if (controller.isGrounded) {
		        jumpHeight = 1.0f;
		        lastButtonTime = Time.time;
		        waterEnter = true;
		    }
		}
		
		// Starts the object named SpikeWall; disabling the trigger keeps it from firing again.
		if (collider.name.Equals ("MoveTrigger")) {
		    GameObject.Find ("SpikeWall").GetComponent<SpikeWall> ().canMove = true;
		    collider.enabled = false;
		}
		
		if (collider.name.Equals ("NoSwim"))
		    swimming = false;
		
		// Same release as a drop in ApplyWallJumping: restore gravity and sprite offset, pick a
		// falling animation with the current parity, and re-centre the collider.
		if (collider.tag.Equals ("CeilingExit")) {
		    if (hanging) {
		        gravity = 60;
		        animator.transform.localPosition = new Vector3 (0, 0.38f, 0);
		        if (!IsOdd (animator.GetInteger ("Animation"))) {
				    if (!plumber)
				        animator.SetInteger ("Animation", 22);
					else
				        animator.SetInteger ("Animation", 48);
				    StartCoroutine (ChangeCenter (false));
				} else {
					if (!plumber)
						animator.SetInteger ("Animation", 23);
					else
				        animator.SetInteger ("Animation", 49);
					StartCoroutine (ChangeCenter (true));
				    }
			    // The ceiling is ignored so the player can fall away; ResetHangingCollision
			    // restores collision after 0.5 s.
			    Physics.IgnoreCollision (this.collider, lastHangingCollider, true);
			    StartCoroutine (ResetHangingCollision (lastHangingCollider));
			    DisableSwipe ();
			    hanging = false;
		    }
		}
		
		if (collider.name.Equals ("EmeraldCoin")) {
		    if (GameManager.instance != null)
		        GameManager.instance.StartCoroutine ("EmeraldCollected", collider.transform);
		    collider.enabled = false;
		}
		
		// Only in Bonus3 to Bonus5. With a ColorSequenceManager on the camera, the tile's parent
		// gets the opposite colour name; otherwise ColorManager_Bonus5 gets the tile's own colour.
		if (Application.loadedLevelName.Equals ("Bonus3") || Application.loadedLevelName.Equals ("Bonus4") || Application.loadedLevelName.Equals ("Bonus5")) {
		    if (collider.tag.Equals ("White")) {
		        if (Camera.main.GetComponent <ColorSequenceManager> () != null)
		            Camera.main.GetComponent <ColorSequenceManager> ().ChangeColor ("black", collider.transform.parent.gameObject );
		        else
		            Camera.main.GetComponent <ColorManager_Bonus5>().ChangeColor ("white", collider.transform.parent.gameObject );
		        collider.enabled = false;
		        
		    } else if (collider.tag.Equals ("Black")) {
		        if (Camera.main.GetComponent <ColorSequenceManager> () != null)
		            Camera.main.GetComponent <ColorSequenceManager> ().ChangeColor ("white", collider.transform.parent.gameObject );
		        else
		            Camera.main.GetComponent <ColorManager_Bonus5>().ChangeColor ("black", collider.transform.parent.gameObject );
		        
		        collider.enabled = false;
		    }
		}
	}
	
	/// <summary>
	/// Leaving Water sets jumpHeight 3.0 and stamps lastButtonTime, so a jump fires if ApplyJumping
	/// finds the player grounded within timeout.
	/// </summary>
	void OnTriggerExit (Collider collider) {
	    if (collider.tag.Equals ("Climb")) {
	        wallClimb = false;
	    }
	    if (collider.tag.Equals ("Water")) {
	        jumpHeight = 3.0f;
		    lastButtonTime = Time.time;
		    swimming = false;
	    }
	    
	    if (collider.tag.Equals ("Zoom"))
		    Camera.main.GetComponent<CameraFollow>().MakePixelPerfect (Camera.main.GetComponent<CameraFollow>().pixelsPU);
	}
	
	/// <summary>
	/// A negative odd value gives -1 from %, which is still nonzero, so it also counts as odd.
	/// </summary>
	public static bool IsOdd (int value) {
    	return ((value % 2) != 0);
	}
	
	/// <summary>
	/// Also clears pending swipes, so an earlier swipe cannot trigger a later wall jump or drop.
	/// </summary>
	void DisableSwipe () {
	    canSwipe = false;
	    swipedDown = false;
        swipedLeft = false;
        swipedRight = false; 
	}
	
	/// <summary>
	/// Grounded wall grab. Input and swipes stay blocked while the sprite slides to the ±0.03 x
	/// wall offset over delay seconds; then control, swipes and wallClimb are enabled together.
	/// </summary>
	IEnumerator InitiateWallClimb (float delay, WallType type) {
	    DisableSwipe ();
	    canControl = false;
	    wallJumpingRight = false;
	    wallJumpingLeft = false;
	    Vector3 startPos = animator.transform.localPosition;
	    Vector3 endPos = Vector3.zero;
	    if (type.Equals (WallType.leftWall))
	        endPos = new Vector3 (0.03f, animator.transform.localPosition.y, 0);
	    else
	        endPos = new Vector3 (-0.03f, animator.transform.localPosition.y, 0);
	        
	        // With delay 0.5, the sprite is halfway at t = 0.25; the assignment after the loop
	        // snaps it to the end point.
	        for (float t = 0; t < delay; t += Time.deltaTime) {
			animator.transform.localPosition = Vector3.Lerp (startPos, endPos, t / delay);
			yield return null;
		}
		
		animator.transform.localPosition = endPos;
		canControl = true;
		canSwipe = true;
	    wallClimb = true;
	}
		
	/// <summary>
	/// Builds h from the active scheme, then derives isMoving, direction, the animation id,
	/// particle emission and speed. Update calls it before gravity and jumps.
	/// </summary>
	void UpdateSmoothedMovementDirection() {
		if (!canControl) {
		    h = 0;
		}
		
		if (canControl) {
			
			if (controlType == 0) {
				// Each live touch on the right half raises h by 4 per second (2 when swimming),
				// and on the left half lowers it. A touch that is Ended or Canceled zeroes h that
				// frame. At 60 fps, 15 frames take h from 0 to 1.
				if (Input.touchCount > 0) {
					for (int i = 0; i < Input.touchCount; ++i) {
						if (Input.GetTouch (i).phase != TouchPhase.Ended && Input.GetTouch (i).phase != TouchPhase.Canceled && canControl) {
						    if (Input.GetTouch (i).position.x > Screen.width / 2){
							    if (h < 1)
							    if (!swimming) h += Time.deltaTime * 4; else h += Time.deltaTime * 2;
						    } else {
							    if (h > -1)
							    if (!swimming) h -= Time.deltaTime * 4; else h -= Time.deltaTime * 2;
						    }
						}
						if (Input.GetTouch (i).phase == TouchPhase.Ended || Input.GetTouch (i).phase == TouchPhase.Canceled  || !canControl)
						    h = 0;
					}
				} else {
					h = 0;
				}
			} else if (controlType == 1) {
				// Pressing left raises h and pressing right lowers it; releasing both zeroes h at
				// once instead of ramping down.
				if (pressedLeft) {
				    if (h < 1) if (!swimming) h += Time.deltaTime * 4; else h += Time.deltaTime * 2; 
				} else if (pressedRight) {
				    if (h > -1) if (!swimming) h -= Time.deltaTime * 4; else h -= Time.deltaTime * 2;
				}
				
				if (!pressedLeft && !pressedRight)
				    h = 0;
			}
			
			// isMoving is set further down, so this reads the previous frame's value.
			if (isMoving) {
			    idleTimer = 0;
			    animTimer = 0;
			    if (controller.isGrounded && !wallClimb && !hanging && !swimming) {
			        if (!moveParticle.isPlaying && canPlayMoveParticle)
			            moveParticle.Play ();
			        moveParticle.enableEmission = true;
			    } else
			        moveParticle.enableEmission = false;
			    
			    if (swimming) {
			        if (!swimParticle.isPlaying)
			             swimParticle.Play ();
			        swimParticle.enableEmission = true;
			    }
			} else {
			    idleTimer += Time.deltaTime;
			    moveParticle.enableEmission = false;
			    swimParticle.enableEmission = false;
			}
			    
			// The first random idle appears after 12 s still: 6 s before animTimer starts, then 6
			// s more. By then idleTimer is past 8, so the standing-pose branch below no longer
			// overwrites it.
			if (idleTimer >= 6) {
			    animTimer += Time.deltaTime;
			   
			    if (animTimer >= 6) {
			        if (!IsOdd (animator.GetInteger ("Animation")))
			            animator.SetInteger ("Animation", IdleAnim (false));
			        else
			            animator.SetInteger ("Animation", IdleAnim (true));
			        
			        animTimer = 0;
			    }
			}
			
			// Input back toward the wall is ignored during a wall jump (wallJumpingRight or
			// wallJumpingLeft), so the jump impulse is not cancelled.
			if (h < -0.01f && !wallJumpingRight) {
				isMoving = true;
			    if (!wallClimb) {
				    // The x of direction is the negation of h.
				    direction = new Vector3 (-h, 0, 0);
				    if (!swimming && !waterEnter && !jumping && !hitShroom && !hanging && !falling) {
				        if (!plumber)
				            animator.SetInteger ("Animation", 0);
				        else
				            animator.SetInteger ("Animation", 30); 
				    } else if (swimming) {
				        animator.SetInteger ("Animation", 12);
					} else if (waterEnter) {
					    animator.SetInteger ("Animation", 18);
				    } else if (hanging) {
				        if (!plumber)
					        animator.SetInteger ("Animation", 26);
					    else
					        animator.SetInteger ("Animation", 44);
				    } else if (jumping && !reachedApex) {
				        if (!plumber)
					        animator.SetInteger ("Animation", 20);
					    else
					        animator.SetInteger ("Animation", 46);
					} else if ((jumping && reachedApex) || falling) {
					    if (!plumber)
					        animator.SetInteger ("Animation", 22);
					    else
					        animator.SetInteger ("Animation", 48);
					}
					
					// Re-centres the collider once on a change of facing; ceiling hanging keeps
					// the zeroed centre.
					if (changeLeftCenter && !hanging) {
					    StartCoroutine (ChangeCenter (false));
					    changeRightCenter = true;
					    changeLeftCenter = false;
					}
				} else if (wallType.Equals (WallType.rightWall)) {
				    direction = new Vector3 (0, h, 0);
				    if (isMoving)
				        if (!plumber)
						    animator.SetInteger ("Animation", 9);
						else
						    animator.SetInteger ("Animation", 41);
				} else {
				    direction = new Vector3 (0, -h, 0);
				    if (isMoving)
				        if (!plumber)
						    animator.SetInteger ("Animation", 8);
						else
						    animator.SetInteger ("Animation", 40);
				}
			}

			if (h > 0.01f && !wallJumpingLeft) {
			    isMoving = true;
			    if (!wallClimb) {
				    direction = new Vector3 (-h, 0, 0);
				    if (!swimming && !waterEnter && !jumping && !hitShroom && !hanging && !falling) {
				        if (!plumber)
						    animator.SetInteger ("Animation", 1);
						else
						    animator.SetInteger ("Animation", 31);
				    }else if (swimming) {
				        animator.SetInteger ("Animation", 13);
				    } else if (waterEnter) {
					    animator.SetInteger ("Animation", 19);
				    } else if (hanging) {
				        if (!plumber)
					        animator.SetInteger ("Animation", 27);
					    else
					        animator.SetInteger ("Animation", 45);
				    } else if (jumping && !reachedApex) {
					    if (!plumber)
						    animator.SetInteger ("Animation", 21);
						else
						    animator.SetInteger ("Animation", 47);
					} else if ((jumping && reachedApex) || falling) {
					    if (!plumber)
						    animator.SetInteger ("Animation", 23);
						else
						    animator.SetInteger ("Animation", 49);
					}
					if (changeRightCenter && !hanging) {
					    StartCoroutine (ChangeCenter (true));
					    changeLeftCenter = true;
					    changeRightCenter = false;
					}
				} else if (wallType.Equals (WallType.rightWall)) {
				    direction = new Vector3 (0, h, 0);
				    if (isMoving) 
				        if (!plumber)
						    animator.SetInteger ("Animation", 9);
						else
						    animator.SetInteger ("Animation", 41);
				} else {
				    direction = new Vector3 (0, -h, 0);
				    if (isMoving)
				        if (!plumber)
						    animator.SetInteger ("Animation", 8);
						else
						    animator.SetInteger ("Animation", 40);
				}
			}
			
			// Dead zone: |h| below 0.01 counts as still.
			if (h < 0.01f && h > -0.01f)
				isMoving = false;
			
			// While a wall-jump impulse carries the player, the wall state and swipes are dropped
			// every frame. The facing animation and collider centre follow the jump: even ids for
			// a left jump, odd for a right one.
			if (wallJumpingLeft) {
		        if (!plumber)
				    animator.SetInteger ("Animation", 0);
				else
				    animator.SetInteger ("Animation", 30);
		        wallClimb = false;
		        DisableSwipe ();
		        animator.transform.localPosition = new Vector3 (0, animator.transform.localPosition.y, 0);
		        
		        if (changeLeftCenter) {
		            StartCoroutine (ChangeCenter (false));
		            changeRightCenter = true;
		            changeLeftCenter = false;
		        }
		    }
		    if (wallJumpingRight) {
			    if (!plumber)
				    animator.SetInteger ("Animation", 1);
				else
				    animator.SetInteger ("Animation", 31);
		        wallClimb = false;
		        DisableSwipe ();
		        animator.transform.localPosition = new Vector3 (0, animator.transform.localPosition.y, 0);
		        
		        if (changeRightCenter) {
		            StartCoroutine (ChangeCenter (true));
		            changeLeftCenter = true;
		            changeRightCenter = false;
		        }
		    }
			
			// Still and not wall jumping or falling: pick the pose for the current state and keep
			// the facing parity of the current id.
			if (!isMoving && !wallJumpingLeft && !wallJumpingRight && !falling) {
		        if (!wallClimb && !swimming && !jumping && !hitShroom && !hanging) {
		            if (idleTimer < 8) {
				        if (!IsOdd (animator.GetInteger ("Animation"))) {
					        if (!plumber)
						        animator.SetInteger ("Animation", 2);
						    else
						        animator.SetInteger ("Animation", 32);
					    } else {
					        if (!plumber)
							    animator.SetInteger ("Animation", 3);
						    else
						        animator.SetInteger ("Animation", 33);
						}
				    }
				} else if (hanging) {
				    if (IsOdd (animator.GetInteger ("Animation"))) {
				        if (!plumber)
						    animator.SetInteger ("Animation", 29);
						else
						    animator.SetInteger ("Animation", 43);
				    } else {
				        if (!plumber)
						    animator.SetInteger ("Animation", 28);
						else
						    animator.SetInteger ("Animation", 42);
					}
				} else if (wallClimb) {
				    if (!IsOdd (animator.GetInteger ("Animation"))) {
				        if (!plumber)
						    animator.SetInteger ("Animation", 10);
						else
						    animator.SetInteger ("Animation", 36);
				    } else {
				        if (!plumber)
						    animator.SetInteger ("Animation", 11);
						else
						    animator.SetInteger ("Animation", 37);
					}
				} else if (swimming) {
				    // Grounded picks 14/15, airborne 16/17, by parity. Once at 16 or 17 the id
				    // changes only when the player touches ground.
				    if ((!IsOdd (animator.GetInteger ("Animation")) && animator.GetInteger ("Animation") != 16))
				        if (controller.isGrounded)
						    animator.SetInteger ("Animation", 14);
						else
						    animator.SetInteger ("Animation", 16);
					else if ((IsOdd (animator.GetInteger ("Animation")) && animator.GetInteger ("Animation") != 17))
					    if (controller.isGrounded)
						    animator.SetInteger ("Animation", 15);
						else
						    animator.SetInteger ("Animation", 17);
					else if (animator.GetInteger ("Animation").Equals (17)) {
					    if (controller.isGrounded)
						    animator.SetInteger ("Animation", 15);
					} else if (animator.GetInteger ("Animation").Equals (16)) {
					    if (controller.isGrounded)
						    animator.SetInteger ("Animation", 14);
					}
				} else if (jumping) {
				    if (!reachedApex) {
					    if (IsOdd (animator.GetInteger ("Animation"))) {
						    if (!plumber)
				                animator.SetInteger ("Animation", 21);
				            else
				                animator.SetInteger ("Animation", 47);
				        } else {
				            if (!plumber)
				                animator.SetInteger ("Animation", 20);
				            else
						        animator.SetInteger ("Animation", 46);
						}
				    } else if (IsOdd (animator.GetInteger ("Animation"))) {
				        if (!plumber)
						    animator.SetInteger ("Animation", 23);
						else
						    animator.SetInteger ("Animation", 49);
					} else {
					    if (!plumber)
						    animator.SetInteger ("Animation", 22);
						else
						    animator.SetInteger ("Animation", 48);
					}
				}
			}
		}
		var smoothing = speedSmoothing * Time.deltaTime;
		// targetSpeed = min(|h|, 1) * walkSpeed, so h of 0.5 gives 2.5 units/s and any |h| of 1 or
		// more gives 5.
		var targetSpeed = Mathf.Min(Mathf.Abs (h), 1.0f);
		targetSpeed *= walkSpeed;
		
		speed = Mathf.Lerp (speed, targetSpeed, smoothing); 
		speed = targetSpeed;
		
		hangTime = 0.0f;
		
		hangTime += Time.deltaTime;
	}
	
	/// <summary>
	/// Random.Range with int bounds returns 0 or 1. Odd gives 3 or 5 (33 or 35 for plumber); even
	/// gives 2 or 4 (32 or 34).
	/// </summary>
	int IdleAnim (bool odd) {
	    int idle = Random.Range (0, 2);
	    if (odd) {
	        if (idle == 0) {
	            if (!plumber)
	                return 3;
	            else
	                return 33;
	        } else 
	            if (!plumber)
	                return 5;
	            else
	                return 35;
	    } else {
	        if (idle == 0) { 
	            if (!plumber)
	                return 2;
	            else
	                return 32;
	        } else
	            if (!plumber)
	                return 4;
	            else
	                return 34;
	    }
	}
	
	/// <summary>
	/// Waits one frame, then offsets the collider centre to +0.35 x when right is true (-0.35
	/// otherwise) and places both particle systems 0.5 to the opposite side.
	/// </summary>
	IEnumerator ChangeCenter (bool right) {
	    yield return 0;
	   if (right) {
	       controller.center = new Vector3 (0.35f, 0, 0);
	       moveParticle.transform.localPosition = new Vector3 (-0.5f, -0.6f, 0);
	       swimParticle.transform.localPosition = new Vector3 (-0.5f, -0.6f, 0);
	   } else {
	       controller.center = new Vector3 (-0.35f, 0, 0);
	       moveParticle.transform.localPosition = new Vector3 (0.5f, -0.6f, 0);
	       swimParticle.transform.localPosition = new Vector3 (0.5f, -0.6f, 0);
	   }
	}
	
	/// <summary>
	/// Fires a queued jump while grounded or swimming. In this class, requests come from
	/// lastButtonTime stamps set by water triggers, jump pads and springs.
	/// </summary>
	void ApplyJumping()  {
		if (lastTime + repeatTime > Time.time) {
			return;
		}
		
		if (controller.isGrounded || swimming) {
			if (enabled && Time.time < lastButtonTime + timeout) {
				// v = sqrt(2·h·g): jumpHeight 2.5 with gravity 60 gives sqrt(300), about 17.3
				// units/s.
				verticalSpeed = CalculateJumpVerticalSpeed(jumpHeight);
				
				// Carries the platform's last velocity into the jump.
				inAirVelocity = lastPlatformVelocity;
				DidJump();
			}
		}
	}
	
	/// <summary>
	/// Leaves a wall or ceiling on input. The impulse is the offset alone, since the position terms
	/// cancel: (-10, 2, 0) from a left wall, (10, 2, 0) from a right wall, scaled by the Climb
	/// trigger's force through ImpactReceiver.
	/// </summary>
	void ApplyWallJumping () {
	    if (wallClimb) {
	        if (wallType.Equals (WallType.leftWall)) {
	            if (controlType == 0) {
	                if ((Input.GetButtonDown("Jump")) || swipedRight) {
		                GetComponent <ImpactReceiver>().AddImpact(_transform.position + new Vector3 (-10, 2, 0) - _transform.position, force);
		                DisableSwipe ();
		                // This makes UpdateSmoothedMovementDirection ignore h < -0.01 and drop the
		                // wall state, and lets the next non-left Climb wall be grabbed without
		                // input toward it.
		                wallJumpingRight = true;
	                }
                } else if (controlType == 1) {
                    // Only a touch in its Began phase on the right half counts, so a held finger
                    // fires once.
                    if (Input.touchCount > 0) {
					    for (int i = 0; i < Input.touchCount; ++i) {
						    if (Input.GetTouch (i).phase == TouchPhase.Began && canControl) {
							    if (Input.GetTouch (i).position.x > Screen.width / 2){
							        GetComponent <ImpactReceiver>().AddImpact(_transform.position + new Vector3 (-10, 2, 0) - _transform.position, force);
		                            wallJumpingRight = true;
		                        }
		                    }
		                }
		            }
                }
	        } else if (wallType.Equals (WallType.rightWall)) {
	            if (controlType == 0) {
	                if ((Input.GetButtonDown("Jump")) || swipedLeft) {
		                GetComponent<ImpactReceiver>().AddImpact(_transform.position + new Vector3 (10, 2, 0) - _transform.position, force);
		                DisableSwipe ();
		                wallJumpingLeft = true;
	                }
                } else if (controlType == 1) {
                    if (Input.touchCount > 0) {
					    for (int i = 0; i < Input.touchCount; ++i) {
						    if (Input.GetTouch (i).phase == TouchPhase.Began && canControl) {
							    if (Input.GetTouch (i).position.x > Screen.width / 2){
							        GetComponent<ImpactReceiver>().AddImpact(_transform.position + new Vector3 (10, 2, 0) - _transform.position, force);
		                            wallJumpingLeft = true;
		                        }
		                    }
		                }
		            }
                }
	        }
	    }
	    // Drop from a ceiling: restore gravity and sprite offset, choose a falling id of the same
	    // parity, and ignore the ceiling briefly so the player falls clear.
	    if (hanging) {
	        if (controlType == 0) {
	            if (Input.GetButtonDown ("Jump") || swipedDown) {
		            gravity = 60;
		            animator.transform.localPosition = new Vector3 (0, 0.38f, 0);
		            if (!IsOdd (animator.GetInteger ("Animation"))) {
				        if (!plumber)
						    animator.SetInteger ("Animation", 22);
						else
						    animator.SetInteger ("Animation", 48);
				    } else {
						if (!plumber)
				            animator.SetInteger ("Animation", 23);
				        else
				            animator.SetInteger ("Animation", 49);
				    }
				    Physics.IgnoreCollision (collider, lastHangingCollider, true);
				    StartCoroutine (ResetHangingCollision (lastHangingCollider));
				    DisableSwipe ();
				    hanging = false;
		        }
            } else if (controlType == 1) {
                if (Input.touchCount > 0) {
				    for (int i = 0; i < Input.touchCount; ++i) {
					    if (Input.GetTouch (i).phase == TouchPhase.Began && canControl) {
						    if (Input.GetTouch (i).position.x > Screen.width / 2){
						        gravity = 60;
		                        animator.transform.localPosition = new Vector3 (0, 0.38f, 0);
		                        if (!IsOdd (animator.GetInteger ("Animation"))) {
				                    if (!plumber)
						                animator.SetInteger ("Animation", 22);
						            else
						                animator.SetInteger ("Animation", 48);
			                    } else {
						            if (!plumber)
				                        animator.SetInteger ("Animation", 23);
				                    else
				                        animator.SetInteger ("Animation", 49);
                            }
				                Physics.IgnoreCollision (collider, lastHangingCollider, true);
				                StartCoroutine (ResetHangingCollision (lastHangingCollider));
				                hanging = false;
		                    }
		                }
		            }
                }
		    }
		}
	}
	
	/// <summary>
	/// After 0.5 s, restores collision only if both the controller and that ceiling collider are
	/// enabled. The centre latches are re-armed either way, so the next sideways input re-centres
	/// the collider.
	/// </summary>
	IEnumerator ResetHangingCollision (Collider col) {
	    yield return new WaitForSeconds (0.5f);
	    if (controller.enabled && col.enabled) 
		    Physics.IgnoreCollision (collider, col, false);
		
		changeLeftCenter = true;
		changeRightCenter = true;
	}	
	
	/// <summary>
	/// The apex is the first frame of a jump with verticalSpeed at 0 or below; DidJumpReachApex
	/// goes to every script on the object and needs no receiver.
	/// </summary>
	void ApplyGravity ()  {
		if (jumping && !reachedApex && verticalSpeed <= 0.0) {
			reachedApex = true;
			SendMessage("DidJumpReachApex", SendMessageOptions.DontRequireReceiver);
		}

	    if (!wallClimb) {
		    if (!swimming) {
			    // While grounded, speed is reset to one frame of gravity, which keeps the
			    // controller pressed down without building up speed.
			    if (controller.isGrounded)
				    verticalSpeed = -gravity * Time.deltaTime;
			    else
				    verticalSpeed -= gravity * Time.deltaTime;
		    } else {
		        // Swimming falls under double gravity, but the clamps below bound the result.
		        verticalSpeed -= gravity * 2 * Time.deltaTime;
		    }
		} else {
		    if (wallType.Equals (WallType.rightWall)) 
		        verticalSpeed = -gravity * 3 * Time.deltaTime;
		    else
		        verticalSpeed = gravity * 3 * Time.deltaTime;
		}
		
		// Out of water, falls are capped at maxFallSpeed. Swimming with scheme 0, no input caps
		// sinking at 2 units/s, while movement forces at least 1 + swimMultiplier upward; after
		// 1.5 s of movement that is 1.5.
		if (!swimming)
			verticalSpeed = Mathf.Max(verticalSpeed, -maxFallSpeed);
		else if (controlType == 0) {
		    if (!isMoving) {
		        swimMultiplier = 0;
		        verticalSpeed = Mathf.Max (verticalSpeed, -2);
		    } else {
		        swimMultiplier += Time.deltaTime / 3;
		        verticalSpeed = Mathf.Max (verticalSpeed, 1 + swimMultiplier);
		    }
		} else if (controlType == 1) {
		    // Scheme 1 swimming: a right-half touch rises like movement in scheme 0, a left-half
		    // touch or no touch sinks at up to 2.
		    if (Input.touchCount > 0) {
		        for (int i = 0; i < Input.touchCount; ++i) {
		            if (Input.GetTouch (i).phase != TouchPhase.Ended && Input.GetTouch (i).phase != TouchPhase.Canceled && canControl) {
						if (Input.GetTouch (i).position.x > Screen.width / 2){
						    swimMultiplier += Time.deltaTime / 3;
		                    verticalSpeed = Mathf.Max (verticalSpeed, 1 + swimMultiplier);
		                } else {
		                    swimMultiplier = 0;
		                    verticalSpeed = Mathf.Max (verticalSpeed, -2);
		                }
		            }
		        }
		    } else {
		        verticalSpeed = Mathf.Max (verticalSpeed, -2);
		        swimMultiplier = 0;
		    }
		}
	}
	
	float CalculateJumpVerticalSpeed (float targetJumpHeight)  {
		return Mathf.Sqrt(2 * targetJumpHeight * gravity);
	}
	
	/// <summary>
	/// Setting lastButtonTime to -10 stops the same request from firing again. The mushroom sound
	/// plays only when the jump came from a Jump/Spring hit.
	/// </summary>
	void DidJump () {
		jumping = true;
		reachedApex = false;
		lastTime = Time.time;
		lastStartHeight = _transform.position.y;
		lastButtonTime = -10;
		if (hitShroom)
		if (AudioManager.instance != null)
			AudioManager.instance.PlaySoundFX (AudioManager.instance.mushroom);
	}
	
	/// <summary>
	/// Pins z to 0 only while in control, so door transitions can keep their 0.5 z offset.
	/// </summary>
	void FixedUpdate () {
	    if (canControl) {
		    _transform.position = new Vector3 (_transform.position.x, _transform.position.y, 0);
	    }
	}
	
	/// <summary>
	/// Order matters: ApplyGravity runs before ApplyJumping, so a jump's speed replaces this
	/// frame's gravity instead of being reduced by it. Platform carry runs before Move, and landing
	/// checks after it.
	/// </summary>
	void Update () {
		if (canControl) {
			UpdateSmoothedMovementDirection ();
	
			ApplyGravity ();
	
			// Apply jumping logic
			ApplyJumping ();
			
			//Apply wall jumping logic
			ApplyWallJumping ();
		
			// Shifts the player by however far the stored contact point moved with the platform
			// since the last frame.
			if (activePlatform != null) {
				Vector3 newGlobalPlatformPoint = activePlatform.TransformPoint(activeLocalPlatformPoint);
				Vector3 moveDistance = (newGlobalPlatformPoint - activeGlobalPlatformPoint);
				_transform.position = _transform.position + moveDistance;
				lastPlatformVelocity = (newGlobalPlatformPoint - activeGlobalPlatformPoint) / Time.deltaTime;
			} else {
				lastPlatformVelocity = Vector3.zero;
			}
			
			// Cleared so that only a hit during this frame's Move keeps the player attached.
			activePlatform = null;
			
			// Save lastPosition for velocity calculation.
			
			Vector3 lastPosition = _transform.position;
			
			// On a wall, verticalSpeed goes into x as the push toward the wall, and direction
			// supplies the climb.
			if (!wallClimb) {
			    // Calculate actual motion
			    var movement = direction * speed + new Vector3(0, verticalSpeed, 0);
			    movement *= Time.deltaTime;
			    // We always want the movement to be framerate independent.  Multiply by Time.deltaTime.
			    collisionFlags = controller.Move(movement);
			} else {
			    // Calculate actual motion
			    var movement = direction * speed + new Vector3(verticalSpeed, 0, 0);
			    movement *= Time.deltaTime;
			    // We always want the movement to be framerate independent.  Multiply by Time.deltaTime.
			    collisionFlags = controller.Move(movement);
			}
			
			// Calculate the velocity based on the current and previous position.  
			// This means our velocity will only be the amount the character actually moved as a result of collisions.
			velocity = (_transform.position - lastPosition) / Time.deltaTime;
			
			if (activePlatform != null) {
				activeGlobalPlatformPoint = _transform.position;
				activeLocalPlatformPoint = activePlatform.InverseTransformPoint (_transform.position);
			}
			
			// Landing clears the wall-jump flags so input works in both directions again, and ends
			// the jump state.
			if (controller.isGrounded) {
				inAirVelocity = Vector3.zero;
				wallJumpingLeft = false;
				wallJumpingRight = false;
				if (jumping) {
					Vector3 landingMotion = direction * speed + inAirVelocity;
					if (landingMotion.sqrMagnitude > 0.01f) {
						direction = landingMotion.normalized;
					}
					waterEnter = false;
					jumping = false;
				}
			}
		}
		
	}
		
	/// <summary>
	/// An IEnumerator return lets the Finish branch wait 2 s; branches after that yield run only
	/// once the wait is over.
	/// </summary>
	IEnumerator OnControllerColliderHit (ControllerColliderHit hit) {
		// Collision with Ground is kept only while moving down into it; moving up or level ignores
		// it, so the player passes through from below.
		if (hit.gameObject.tag.Equals ("Ground")) {
		    if (hit.moveDirection.y < 0) {
		        Physics.IgnoreCollision (hit.collider, collider, false);
		    } else {
		        Physics.IgnoreCollision (hit.collider, collider, true);
		    }
		}
		// A pad's JumpPad height (or 2.5) is queued through lastButtonTime. Any other hit clears
		// hitShroom.
		if (hit.gameObject.tag.Equals ("Jump") || hit.gameObject.tag.Equals ("Spring")) {
		    hitShroom = true;
		    if (hit.gameObject.GetComponent <JumpPad>() != null)
		        jumpHeight = hit.gameObject.GetComponent <JumpPad>().jumpHeight;
		    else
		        jumpHeight = 2.5f;
		    
		    if (hit.gameObject.tag.Equals ("Jump"))
				hit.transform.GetChild(0).animation.Play ("Mushroom");
			lastButtonTime = Time.time;
		} else
            hitShroom = false;
            
        // Disabling the component after 2 s stops Update, and with it all movement.
        if (hit.gameObject.tag == "Finish") {
		    Physics.IgnoreCollision (hit.collider, collider);
			yield return new WaitForSeconds (2.0f);
		  	enabled = false;
		}
			
		// Only landings that move almost straight down onto a near-flat top (normal.y > 0.9)
		// attach to a platform.
		if (hit.moveDirection.y < -0.9) {
			if (hit.normal.y > 0.9) {
				activePlatform = hit.collider.transform;
			}
		}
		
		// Skips blocks with no rigidbody, kinematic ones, bodies on layers 8 or 13, and hits
		// moving down steeper than -0.3. Others get an x velocity of moveDirection.x·100 with Y
		// position and rotation frozen.
		if (hit.gameObject.tag == "IceBlock") {
			Rigidbody body = hit.collider.attachedRigidbody;
			
			if (body == null || body.isKinematic)
				yield break;
			
			if (body.gameObject.layer.Equals (8) || body.gameObject.layer.Equals(13))
				yield break;
			
			if (hit.moveDirection.y < -0.3f)
				yield break;
			
			var pushDir = new Vector3(hit.moveDirection.x, 0, 0);
			
			body.velocity = pushDir * heavyPushPower;
			body.constraints = RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezeRotation;
			if (AudioManager.instance != null)
			AudioManager.instance.PlaySoundFX (AudioManager.instance.fireball);
		}
	}
}
