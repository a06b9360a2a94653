/*
 * Moves the camera through a level. FixedUpdate pushes it right at Constants.cameraForce while
 * play runs, and Update slides it between an upper view at y 0 and a lower one at y -7.2 as the
 * lop crosses y -3.5. Scrolling pauses while the lop drops into a new ravine and resumes once it
 * is grounded. It ends when x reaches a stop point derived from homePos. The cameraMove flag keeps
 * only one vertical move running at a time.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CameraScript : MonoBehaviour {

	public GlobalScript globalScript;
	public GameObject lop;
	public LopScript lopScript;

	public Transform homePos;
	public float height;
	public float width;

	Rigidbody2D rb;
	BoxCollider2D boxCollider;

	public bool canMove;
	public bool cameraMove;
	public bool arriveHome;

	float cameraStopPosX;

	void Start () {
		cameraMove = false;
		canMove = true;

		rb = GetComponent<Rigidbody2D> ();
		boxCollider = GetComponent<BoxCollider2D> ();
		setStartingPosition ();
	}

	void FixedUpdate() {

		if (!GameManagerScript.finishedTransition || GameManagerScript.tutorialShowing) {
			return;
		}

		if (canMove && !globalScript.gameEnd && !globalScript.stopAll) {
			rb.velocity = new Vector2 (Constants.cameraForce, rb.velocity.y);
		} else {
			rb.velocity = new Vector2 (0, rb.velocity.y);
		}

		// This check comes last so that reaching home overrides the scroll set above. Nothing here
		// clears arriveHome once it is set.
		if (arriveHome) {
			rb.velocity = new Vector2 (0, rb.velocity.y);
		}
	}

	void Update () {
		if (!GameManagerScript.finishedTransition || GameManagerScript.tutorialShowing) {
			return;
		}

		if (lop.transform.position.y < -3.5f && !cameraMove && lopScript.hitUnderground && !globalScript.gameEnd) {
			cameraMove = true;
			StartCoroutine (moveCamera (2));
		} else if (lop.transform.position.y >= -3.5f && !cameraMove && !globalScript.gameEnd) {
			cameraMove = true;
			StartCoroutine (moveCamera (1));
		}

		if (!canMove && lopScript.grounded) {
			canMove = true;
		}

		if (!lopScript.grounded && lopScript.hitRavine && lopScript.yVelocity < 0 && !lopScript.sameRavineObject) {
			canMove = false;
		}

		if (transform.position.x >= cameraStopPosX) {
			arriveHome = true;
		}
	}

	void OnTriggerEnter2D(Collider2D other) {
	}

	void OnTriggerExit2D(Collider2D other) {
	}

	IEnumerator disableObject(GameObject obj) {
		yield return Constants.wait1s;
		obj.SetActive (false);
	}

	IEnumerator moveCamera(int direction) {
		if (direction == 1) {
			while (transform.position.y < 0) {
				Vector3 temp = transform.position;
				// Steps by cameraMove (0.72) per frame, rounded to two places so float error
				// cannot leave y just short of the target. Starting from -7.2, ten steps give
				// exactly 0.
				temp.y = (float) Math.Round(temp.y + Constants.cameraMove, 2);
				transform.position = temp;
				yield return null;
			}
			cameraMove = false;
		} else if(direction == 2) {
			while (transform.position.y > -7.2f) {
				Vector3 temp = transform.position;
				temp.y = (float) Math.Round(temp.y - Constants.cameraMove,2);
				transform.position = temp;
				yield return null;
			}
			cameraMove = false;
		}
	}

	IEnumerator enableAnimation(GameObject obj) {
		yield return Constants.wait2s;
		obj.GetComponent<Animator> ().enabled = true;
	}

	public void setStartingPosition() {
		// Example: orthographic size 3.6 and aspect 16:9 give height 7.2 and width 12.8. The start
		// x of 0 then puts the left edge at -6.4, and the stop x puts the right edge 1.7 past
		// homePos.
		height = 2f * Camera.main.orthographicSize;
		width = height * Camera.main.aspect;
		cameraStopPosX = homePos.position.x + 1.7f - (width / 2);
		Vector3 pos = transform.position;
		pos.x = (width / 2) - 6.4f;
		transform.position = pos;
	}

	public void callMoveCoroutine(GameObject dest) {
		StartCoroutine (moveToPosition (dest));
	}

	public IEnumerator moveToPosition(GameObject dest) {
		// Only x is compared. The pan ends within 0.001 of the point that puts the destination 4
		// units right of the camera's left edge. Vector2 sets z to 0, hence the reset to -10
		// below.
		while (Vector2.Distance (new Vector2(dest.transform.position.x + (width/2) - 4, 0), new Vector2(transform.position.x, 0)) >= 0.001){
			transform.position = Vector2.MoveTowards (transform.position, new Vector2 (dest.transform.position.x + (width / 2) - 4, transform.position.y), 30f * Time.deltaTime);
			transform.position = new Vector3 (transform.position.x , transform.position.y, -10);
			yield return null;
		}
		cameraMove = true;
		if (dest.transform.position.y < -3.5f) {
			StartCoroutine (moveCamera (2));
		} else {
			StartCoroutine (moveCamera (1));
		}
		// Gravity is cut so the lop stays at the hole until DestinationHoleScript restores it. The
		// hole is activated first because a coroutine cannot start on an inactive object.
		lop.GetComponent<Rigidbody2D> ().gravityScale = 0;
		lop.transform.position = dest.transform.position;
		dest.SetActive (true);
		dest.GetComponent<DestinationHoleScript> ().callAnimation ();
	}
}
