/*
 * Keeps a wolf just off the camera's left edge at Lop's height until it touches an object tagged
 * WolfCatch, which ends the game once. A coroutine then plays the catch: the wolf closes in above
 * Lop, both play catch animations, the wolf drags Lop back to where the catch began, and gameOver
 * is called.
 */
using UnityEngine;
using System.Collections;

public class WolfScript : MonoBehaviour
{
	public GameObject Lop;
	public GlobalScript globalScript;
	public bool lopCaught;
	public bool wolfCatch;
	public float catchSpeed;
	private Animator anim;

	// Use this for initialization
	void Start ()
	{
		transform.position = Lop.transform.position - new Vector3 (10.0f, 0.0f, 0.0f);
		lopCaught = false;
		catchSpeed = 2.5f;
		anim = gameObject.GetComponent<Animator> ();
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (!lopCaught && GameManagerScript.finishedTransition) {
			// The camera's left edge is its x minus half of CameraScript.width, shifted further by
			// Constants.wolfHandPivot.
			transform.position = new Vector2 (Camera.main.transform.position.x - Camera.main.GetComponent<CameraScript> ().width / 2.0f - Constants.wolfHandPivot, Lop.transform.position.y);
		}
	}

	void OnTriggerEnter2D (Collider2D coll)
	{
		// The gameEnd check lets only the first touch start the catch. Lop's body is then frozen
		// so physics cannot move it during the sequence.
		if (coll.gameObject.CompareTag ("WolfCatch") && !globalScript.gameEnd) {
			globalScript.gameEnd = true;
			lopCaught = true;
			Rigidbody2D lopBody = Lop.GetComponent<Rigidbody2D> ();
			lopBody.isKinematic = true;
			lopBody.velocity = new Vector2 (0.0f, 0.0f);
			lopBody.gravityScale = 0.0f;
			StartCoroutine (WolfCatch ());
		}
	}

	IEnumerator WolfCatch ()
	{
		gameObject.GetComponent<BoxCollider2D> ().enabled = false;
		transform.position += new Vector3 (0, 0.8f, 0);
		Lop.GetComponent<LopScript> ().playSoundEffect (5);

		Vector3 originPos = transform.position;
		Vector3 currentPos = transform.position - (Lop.transform.position + new Vector3 (0, 0.8f, 0));

		// Only the x gap is tested. The wolf moves toward a point 0.8 above Lop at catchSpeed + 3,
		// which is 5.5 units per second with the Start value, until it is within 0.05.
		while (System.Math.Abs (currentPos.x) >= 0.05f) {
			transform.position = Vector2.MoveTowards (transform.position, Lop.transform.position + new Vector3 (0, 0.8f, 0), (catchSpeed + 3.0f) * Time.deltaTime);
			currentPos = transform.position - (Lop.transform.position + new Vector3 (0, 0.8f, 0));
			yield return 0;
		}
		anim.SetBool ("Catch", true);
		Lop.GetComponent<Animator> ().SetBool ("Caught", true);
		yield return 0;
		Lop.transform.position += new Vector3 (0, 0.25f, 0);
		yield return Constants.wait1s;
		// Lop's position is recorded here, before the drag, and passed to gameOver.
		Vector2 lopPos = new Vector2 (Lop.transform.position.x, Lop.transform.position.y);

		currentPos = transform.position - originPos;
		while (System.Math.Abs (currentPos.x) >= 0.05f) {
			transform.position = Vector2.MoveTowards (transform.position, originPos, catchSpeed * Time.deltaTime);
			Lop.transform.position = Vector2.MoveTowards (Lop.transform.position, originPos - new Vector3 (0, 0.5f, 0), catchSpeed * Time.deltaTime);
			currentPos = transform.position - originPos;
			yield return 0;
		}
		globalScript.gameOver (lopPos, 3);
	}

}
