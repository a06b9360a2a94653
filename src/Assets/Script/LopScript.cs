/*
 * Runs the player character: Update casts two short rays down from groundCheck to set grounded,
 * reads the last touch (left half jumps, right half slides) and turns it into flags, and
 * FixedUpdate uses those flags to set velocity and apply the jump impulse. Other scripts share
 * state through public flags such as hitWall, hitRavine, holeDrop, bounceBack and onSpring.
 * Collision and trigger callbacks end the game on spikes, save collected carrots and start the
 * walk home. Input and movement wait until GameManagerScript.finishedTransition is set and stop
 * while tutorialShowing is set.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class LopScript : MonoBehaviour {

	public bool grounded;
	public bool squeezed;
	/// <summary>
	/// One-shot request, set when a slide is released or a jump cancels a slide; the next
	/// FixedUpdate runs the overlap test and clears it.
	/// </summary>
	public bool calculateSqueeze;
	public bool bounceBack;

	public bool topHit;

	public bool hitRavine;
	public bool hitUnderground;
	public bool hitSpring;
	public bool walkHome;
	public bool arrivedHome;

	public bool jump;
	public bool slide;

	/// <summary>
	/// Carries a jump from Update into FixedUpdate so the impulse is applied in the physics step.
	/// </summary>
	public bool jumpFixed;

	public bool hitWall;
	public bool onSpring;

	public bool dead;

	/// <summary>
	/// Only its sign is read here: the ravine stop applies only while it is below zero.
	/// </summary>
	public int yVelocity;

	public GlobalScript globalScript;

    public GameObject squeezeCheck;
	public GameObject groundCheck;
	public LayerMask whatIsGround;
	public ResultScript result;

	public Rigidbody2D rb;
	public Animator anim;
	public AudioSource audioSource;
	public AudioSource buttonAudioSource;

	public AudioClip[] audioClip;

	public GameObject ravineObject;
	public bool sameRavineObject;

	public bool holeDrop;

	/// <summary>
	/// Keeps the looping slide clip from being restarted every frame; it is reset when the slide
	/// ends.
	/// </summary>
	private bool slideTrigger;

	/// <summary>
	/// Keeps a second collider-mode coroutine from starting while one is still waiting.
	/// </summary>
	private bool isSwitchingColliderType;

	private RaycastHit2D hitFront;
	private RaycastHit2D hitBack;

	// Use this for initialization
	void Start () {
		rb = GetComponent<Rigidbody2D> ();
		anim = GetComponent<Animator> ();
		Time.timeScale = Constants.timeScale;
		bounceBack = false;
		holeDrop = false;
		slideTrigger = false;
		onSpring = false;
		setStartingPosition ();
	}

	void FixedUpdate() {
		if (!GameManagerScript.finishedTransition || GameManagerScript.tutorialShowing) {
			return;
		}

		// workaround - RectTransform's workaround issue
		if (!anim.enabled) {
			anim.enabled = true;
		}

		if (calculateSqueeze) {
			// True if any ground-layer collider overlaps a 0.25 radius circle at squeezeCheck;
			// Update then ends the game on its next frame. This runs before the gameEnd check.
			squeezed = Physics2D.OverlapCircle (squeezeCheck.transform.position, 0.25f, whatIsGround);
			calculateSqueeze = false;
		}

		if (globalScript.gameEnd)
			return;

		// Landing clears all ravine state, and if a hole drop was running it also lifts
		// globalScript.stopAll.
		if (grounded) {
			hitRavine = false;
			hitUnderground = false;
			ravineObject = null;
			sameRavineObject = false;

			if (holeDrop) {
				holeDrop = false;
				globalScript.stopAll = false;
			} 

			// A ravine fall switches to Continuous detection; once grounded, it goes back to
			// Discrete after a short delay.
			if (rb.collisionDetectionMode == CollisionDetectionMode2D.Continuous && !isSwitchingColliderType) {
				isSwitchingColliderType = true;
				StartCoroutine (switchColliderTypeToDiscrete ());
			}
		}
			

		// Only one branch runs per step, in priority order. bounceBack leaves velocity alone until
		// vertical speed is exactly zero. A wall or hole drop zeroes horizontal speed. Otherwise
		// the character walks at a constant speed.
		if (bounceBack) {
			if (rb.velocity.y == 0)
				bounceBack = false;
		} else if (hitWall || holeDrop) {
			rb.velocity = new Vector2 (0, rb.velocity.y);
		} else if (hitRavine) {
			// Stops forward motion only while falling into a ravine not already handled, using
			// Continuous detection for the fall.
			if (!sameRavineObject && yVelocity < 0) {
				if (rb.collisionDetectionMode == CollisionDetectionMode2D.Discrete)
					rb.collisionDetectionMode = CollisionDetectionMode2D.Continuous;
				rb.velocity = new Vector2 (0, rb.velocity.y);
			}
		} else if (!globalScript.gameEnd && !globalScript.stopAll) {
			rb.velocity = new Vector2 (Constants.walkForce, rb.velocity.y);
		}


		if (jumpFixed) {
			// Vertical speed is zeroed first so each jump gets the same height whatever the
			// earlier fall speed.
			rb.velocity = new Vector2 (rb.velocity.x, 0);
			rb.AddForce (new Vector2(0, Constants.jumpForce), ForceMode2D.Impulse);
			jumpFixed = false;
		}
			
	}

	void Update () {
		// The rays start 0.2 either side of groundCheck and reach 8 units down. A miss reports
		// distance 0, so the > 0 test keeps misses from counting as ground.
		hitFront = Physics2D.Raycast (new Vector2 (groundCheck.transform.position.x + 0.2f, groundCheck.transform.position.y), new Vector2 (0, -1), 8f, whatIsGround);
		hitBack = Physics2D.Raycast (new Vector2 (groundCheck.transform.position.x - 0.2f, groundCheck.transform.position.y), new Vector2 (0, -1), 8f, whatIsGround);
		if ((hitFront.distance <= Constants.groundTreshold && hitFront.distance > 0) || (hitBack.distance <= Constants.groundTreshold && hitBack.distance > 0 )) {
			grounded = true;
		} else {
			grounded = false;
		}

		// grounded is still updated during transitions so it is correct when play begins.
		if (!GameManagerScript.finishedTransition || GameManagerScript.tutorialShowing) {
			return;
		}

		if (globalScript.gameEnd || walkHome || globalScript.stopAll)
			return;

		if (grounded && !onSpring) {
			// Only the last touch is read, and Screen.width / 2 is integer division. With width
			// 1080, a touch beginning at x = 540 is not left of 540, so it slides. Stationary and
			// Ended touches need x > 540, so at exactly 540 they neither hold nor release.
			if (Input.touchCount > 0) {
				if (Input.GetTouch (Input.touchCount - 1).phase == TouchPhase.Began) {
					if (Input.GetTouch (Input.touchCount - 1).position.x < Screen.width / 2) { // left
						Jump ();
					} else {
						SlideStart ();
						SlideHold ();
					}
				} else if (Input.GetTouch (Input.touchCount - 1).phase == TouchPhase.Stationary) {
					if (Input.GetTouch (Input.touchCount - 1).position.x > Screen.width / 2) {
						SlideHold ();
					} 
				} else if (Input.GetTouch (Input.touchCount - 1).phase == TouchPhase.Ended) {
					if (Input.GetTouch (Input.touchCount - 1).position.x > Screen.width / 2) {
						SlideRelease ();
					} 
				}
			} 
		}

		// The slide only lasts while grounded; leaving the ground ends it and stops the looping
		// clip.
		if (slide && grounded) {
			playSoundEffect (1);
			anim.SetBool ("Sliding", true);
		} else if (!slide && grounded) {
			audioSource.loop = false;
			anim.SetBool ("Sliding", false);
			slideTrigger = false;
			slide = false;
		} else if (slide && !grounded) {
			audioSource.loop = false;
			anim.SetBool ("Sliding", false);
			slideTrigger = false;
			slide = false;
		}

		// A jump requested in the air stays pending and fires on landing. Jumping out of a slide
		// ends the slide and schedules a squeeze check. Each jump is counted, saved and reported.
		if (jump && grounded && !onSpring) {
			if (anim.GetBool ("Sliding") && !globalScript.gameEnd) {
				slide = false;
				calculateSqueeze = true;
			}
			jumpFixed = true;
			jump = false;

			playSoundEffect (0);

			DataScript.playerData.totalJump++;

			DataScript.save ();

			GPGSScript.incrementAchievement ("ACHIEVEMENT_ID_NOVICE_OF_JUMP");
			GPGSScript.incrementAchievement ("ACHIEVEMENT_ID_BASIC_JUMP");
			GPGSScript.incrementAchievement ("ACHIEVEMENT_ID_INTERMEDIATE_JUMP");
		}


		if (!grounded) {
			anim.SetBool ("Jumping", true);
			anim.SetBool ("Sliding", false);
			anim.SetFloat ("vSpeed", this.GetComponent<Rigidbody2D>().velocity.y);
		} else {
			anim.SetBool ("Jumping", false);
		}

		// Consumed once, so the game-over call is made for a single frame only.
		if (squeezed) {
			squeezed = false;

			playSoundEffect (3);
			globalScript.gameOver (new Vector2 (transform.position.x, transform.position.y), 4);
			anim.SetBool ("Squeezed", true);
		}
	}

	void LateUpdate () {
	}

	void OnCollisionEnter2D(Collision2D other) {
		// The gameEnd test stops repeated spike hits from calling gameOver again; the upward
		// impulse sends the character up as the Dead animation plays.
		if (other.gameObject.CompareTag("Spike") && !globalScript.gameEnd) {
			playSoundEffect (6);
			globalScript.gameOver (new Vector2 (transform.position.x, transform.position.y), 1);
			rb.velocity = new Vector2 (0, 0);
			rb.AddForce (new Vector2 (0, Constants.jumpForce), ForceMode2D.Impulse);
			anim.SetBool ("Dead", true);
		}
	}
		
	void OnTriggerEnter2D(Collider2D other) {
		if (other.gameObject.CompareTag("Carrot")) {
			Destroy (other.gameObject);
			globalScript.getCarrot ();
			playSoundEffect (4);
			// Destroy is deferred to the end of the frame, so the carrot's CarrotScript can still
			// be read here; the flag is stored by level and carrotIndex.
			DataScript.playerData.obtainedCarrot [GameManagerScript.gameLevel] [other.gameObject.GetComponent<CarrotScript> ().carrotIndex] = true;
			DataScript.save ();

            GPGSScript.unlockAchievement ("ACHIEVEMENT_ID_SWEET_LOVER");
			GPGSScript.incrementAchievement ("ACHIEVEMENT_ID_CARROT_TAKER");
			GPGSScript.incrementAchievement ("ACHIEVEMENT_ID_CARROT_EATER");
			GPGSScript.incrementAchievement ("ACHIEVEMENT_ID_MASTERED_EATER");
		} else if (other.gameObject.CompareTag("Home") && other.gameObject.name == "HomeFront") {
			walkHome = true;
			anim.SetBool ("Sliding", false);
			anim.SetBool ("Jumping", false);
		} 
	}

	void OnTriggerExit2D(Collider2D other) {
		// arrivedHome makes this happen only once, even if the door trigger is exited again.
		if (other.gameObject.CompareTag ("Home") && other.gameObject.name == "Door" && !arrivedHome) {
			playSoundEffect (9);
			other.gameObject.GetComponent<SpriteRenderer> ().enabled = true;
			arrivedHome = true;
			globalScript.gameOver (new Vector2 (transform.position.x, transform.position.y), 7);
		}
	}

	IEnumerator pushUp() {
		yield return 0; // Wait for a single frame
		rb.velocity = new Vector2 (0, 0);
		rb.AddForce (new Vector2 (0, Constants.jumpForce), ForceMode2D.Impulse); // Force must not be applied in trigger or collision event
	}

	/// <summary>
	/// Resets the flag after switching, so a later ravine fall can schedule this again.
	/// </summary>
	IEnumerator switchColliderTypeToDiscrete() {
		yield return Constants.wait001s;
		rb.collisionDetectionMode = CollisionDetectionMode2D.Discrete;

		isSwitchingColliderType = false;
	}

	/// <summary>
	/// Only raises the flag; Update acts on it once the character is grounded and not on a spring.
	/// </summary>
	public void Jump() {
		jump = true;
	}

	/// <summary>
	/// Counts and saves the slide and reports achievements but does not change movement; SlideHold
	/// starts the slide itself.
	/// </summary>
	public void SlideStart() {
		DataScript.playerData.totalSlide++;

		DataScript.save ();

		GPGSScript.incrementAchievement ("ACHIEVEMENT_ID_NOVICE_OF_SLIDE");
		GPGSScript.incrementAchievement ("ACHIEVEMENT_ID_BASIC_SLIDE");
		GPGSScript.incrementAchievement ("ACHIEVEMENT_ID_INTERMEDIATE_SLIDE");
	}

	public void SlideHold() {
		slide = true;
	}

	/// <summary>
	/// Requesting a squeeze check here ends the game if the character stands up under ground.
	/// </summary>
	public void SlideRelease() {
		slide = false;
		calculateSqueeze = true;
	}

	/// <summary>
	/// Draws circles in the editor around the two check points.
	/// </summary>
	void OnDrawGizmos() {
		Gizmos.color = Color.blue;
		Gizmos.DrawWireSphere (new Vector2(groundCheck.transform.position.x, groundCheck.transform.position.y), 0.24f);
		Gizmos.color = Color.red;
		Gizmos.DrawWireSphere (new Vector2(squeezeCheck.transform.position.x, squeezeCheck.transform.position.y), 0.25f);
	}

	/// <summary>
	/// Index 13 plays the button source even when sound is off. Index 1 loops and starts only once
	/// until slideTrigger is reset. Index 2 is skipped once the Squeezed animation is set. Every
	/// other index replaces the current clip and plays it once.
	/// </summary>
	public void playSoundEffect(int i) {
		if (i == 13) {
			buttonAudioSource.Play ();
		}

		if (LopSurvival.soundOn == 0)
			return;

		if(i == 1) {
			if (!slideTrigger) {
				slideTrigger = true;
				audioSource.clip = audioClip [i];
				audioSource.loop = true;
				audioSource.Play ();
			}
		} else if (i == 2) {
			audioSource.loop = false;
			if (!anim.GetBool ("Squeezed")) {
				audioSource.clip = audioClip [i];
				audioSource.Play ();
			}
		}
		else if(i != 13) {	
			audioSource.loop = false;
			audioSource.clip = audioClip [i];
			audioSource.Play ();
		} 
	}

	/// <summary>
	/// Relies on the child order 0 to 12; reordering the children breaks this method and lopAppear.
	/// </summary>
	public void lopDisappear(){
		transform.GetChild (0).GetComponent<CircleCollider2D> ().enabled = false;
		transform.GetChild (1).GetComponent<CircleCollider2D> ().enabled = false;
		transform.GetChild (2).GetComponent<BoxCollider2D> ().enabled = false;
		transform.GetChild (3).gameObject.SetActive (false); //greystar
		transform.GetChild (4).gameObject.SetActive (false); //psoionbubble
		transform.GetChild (5).GetComponent<BoxCollider2D> ().enabled = false; //squeezer
		transform.GetChild (6).GetComponent<SpriteRenderer> ().enabled = false; //tail
		transform.GetChild (7).GetComponent<SpriteRenderer> ().enabled = false; //ear
		transform.GetChild (8).GetComponent<SpriteRenderer> ().enabled = false; //bowtie
		transform.GetChild (9).GetComponent<SpriteRenderer> ().enabled = false;
		transform.GetChild (9).GetChild(0).GetComponent<SpriteRenderer> ().enabled = false;
		transform.GetChild (9).GetChild(1).GetComponent<SpriteRenderer> ().enabled = false;
		transform.GetChild (9).GetChild(2).GetComponent<SpriteRenderer> ().enabled = false;
		transform.GetChild (10).GetComponent<SpriteRenderer> ().enabled = false;
		transform.GetChild (11).GetComponent<SpriteRenderer> ().enabled = false;
		transform.GetChild (12).GetComponent<SpriteRenderer> ().enabled = false;
	}

	public void lopAppear(){
		transform.GetChild (0).GetComponent<CircleCollider2D> ().enabled = true;
		transform.GetChild (1).GetComponent<CircleCollider2D> ().enabled = true;
		transform.GetChild (2).GetComponent<BoxCollider2D> ().enabled = true;
		transform.GetChild (3).gameObject.SetActive (true); //greystar
		transform.GetChild (4).gameObject.SetActive (true); //psoionbubble
		transform.GetChild (5).GetComponent<BoxCollider2D> ().enabled = true; //squeezer
		transform.GetChild (6).GetComponent<SpriteRenderer> ().enabled = true; //tail
		transform.GetChild (7).GetComponent<SpriteRenderer> ().enabled = true; //ear
		transform.GetChild (8).GetComponent<SpriteRenderer> ().enabled = true; //bowtie
		transform.GetChild (9).GetComponent<SpriteRenderer> ().enabled = true;
		transform.GetChild (9).GetChild(0).GetComponent<SpriteRenderer> ().enabled = true;
		transform.GetChild (9).GetChild(1).GetComponent<SpriteRenderer> ().enabled = true;
		transform.GetChild (9).GetChild(2).GetComponent<SpriteRenderer> ().enabled = true;
		transform.GetChild (10).GetComponent<SpriteRenderer> ().enabled = true;
		transform.GetChild (11).GetComponent<SpriteRenderer> ().enabled = true;
		transform.GetChild (12).GetComponent<SpriteRenderer> ().enabled = true;
	}

	/// <summary>
	/// Only x is set, so the scene's y position is kept.
	/// </summary>
	private void setStartingPosition() {
		Vector2 temp = transform.position;
		temp.x = Constants.lopStartPosition;
		transform.position = temp;
	}
}
