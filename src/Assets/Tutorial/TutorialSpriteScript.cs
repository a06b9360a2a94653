/*
 * Runs one looping demonstration on a single object and switches it by index: 1 uses lopJump, 2
 * lopSlide, 3 spring, 4 the two holes and 5 button; any other value waits a frame. For a new
 * index, turnOffAnim resets the outgoing animator, stores the index and calls resetAnim, which
 * stops every coroutine on this component and starts animate again.
 */
using UnityEngine;
using System.Collections;

public class TutorialSpriteScript : MonoBehaviour
{
	public int index;
	public GameObject lopJump;
	public GameObject lopSlide;
	public GameObject spring;
	public Animator holeOne;
	public Animator holeTwo;
	public Animation leftPaw;
	public Animation rightPaw;
	public Animation button;
	private bool stopAll;
	private bool animRun;
	private Animator anim;
	private WaitForSeconds waitJump;
	private WaitForSeconds wait2;
	private WaitForSeconds wait1;
	private Rigidbody2D jumpBody;

	// Use this for initialization
	void Start ()
	{
		animRun = true;
		// Start overrides any inspector value, so index 3 always plays first.
		index = 3;
		waitJump = new WaitForSeconds (0.45f);
		wait2 = new WaitForSeconds (2.0f);
		wait1 = new WaitForSeconds (1.0f);
		// The rigidbody is cached once here, while each animator is fetched again on every pass.
		jumpBody = lopJump.GetComponent<Rigidbody2D> ();
		StartCoroutine (animate ());
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	IEnumerator animate ()
	{
		while (animRun) {
			if (index == 1) {
				anim = lopJump.GetComponent<Animator> ();
				anim.enabled = true;
				anim.SetBool ("Jumping", false);
				yield return wait1;
				leftPaw.Play ();
				yield return waitJump;
				// Applies an impulse of 4.5 along this object's up axis; Jumping stays set until
				// the upward speed falls to 0.1 or below.
				jumpBody.AddForce (transform.up * 4.5f, ForceMode2D.Impulse);
				anim.SetBool ("Jumping", true);
				while (jumpBody.velocity.y > 0.1) {
					yield return null;
				}
				anim.SetBool ("Jumping", false);
				yield return wait2;
			}
			else if (index == 2) {
				anim = lopSlide.GetComponent<Animator> ();
				anim.enabled = true;
				anim.SetBool ("Sliding", false);
				yield return wait1;
				rightPaw.Play ();
				yield return waitJump;
				anim.SetBool ("Sliding", true);
				yield return wait1;
				anim.SetBool ("Sliding", false);
				yield return wait2;
			}
			else if (index == 3) {
				anim = spring.GetComponent<Animator> ();
				anim.enabled = true;
				yield return wait2;
				anim.enabled = false;
			}
			else if (index == 4) {
				// Three flips per pass leave the holes opposite to their start, so passes
				// alternate between these two branches.
				if (!holeOne.GetBool ("Open")) {
					holeOne.SetBool ("Open", true);
					holeTwo.SetBool ("Close", true);
					yield return wait2;
					holeOne.SetBool ("Open", false);
					holeTwo.SetBool ("Close", false);
					yield return wait2;
					holeOne.SetBool ("Open", true);
					holeTwo.SetBool ("Close", true);
				}
				else if (holeOne.GetBool ("Open")) {
					holeOne.SetBool ("Open", false);
					holeTwo.SetBool ("Close", false);
					yield return wait2;
					holeOne.SetBool ("Open", true);
					holeTwo.SetBool ("Close", true);
					yield return wait2;
					holeOne.SetBool ("Open", false);
					holeTwo.SetBool ("Close", false);
				}
				yield return wait2;
			}
			else if (index == 5) {
				button.Play ();
				yield return wait2;
			}
			else {
				yield return null;
			}
		}
	}

	/// <summary>
	/// Asking for the index already playing does nothing, so the running loop is not restarted.
	/// </summary>
	public void switchAnim (int newIndex)
	{
		if (index != newIndex) {
			StartCoroutine (turnOffAnim (newIndex));
		}
	}

	IEnumerator turnOffAnim (int newIndex)
	{
		if (index == 1) {
			anim = lopJump.GetComponent<Animator> ();
			anim.SetBool ("Jumping", false);
			yield return new WaitForSeconds (0.1f);
			anim.enabled = false;
		}
		else if (index == 2) {
			anim = lopSlide.GetComponent<Animator> ();
			anim.SetBool ("Sliding", false);
			yield return new WaitForSeconds (0.1f);
			anim.enabled = false;
		}
		else if (index == 3) {
			anim = spring.GetComponent<Animator> ();
			anim.enabled = false;
		}
		// The new index is stored before resetAnim, because StopAllCoroutines there also ends this
		// coroutine, and it is not resumed after its final yield.
		index = newIndex;
		resetAnim ();
		yield return null;
	}

	public void resetAnim ()
	{
		StopAllCoroutines ();
		StartCoroutine (animate ());
	}
}
