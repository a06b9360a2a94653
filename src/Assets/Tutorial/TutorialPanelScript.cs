/*
 * Plays one looping demonstration on a tutorial panel, chosen by panelID; panels 0 and 3 only wait
 * a frame per pass. animate loops while animRun is true, so clearing the flag ends the loop after
 * the current pass. turnOffAnim resets that panel's animator and stops the coroutines running on
 * this panel, and resetAnim starts the loop again.
 */
using UnityEngine;
using System.Collections;

public class TutorialPanelScript : MonoBehaviour
{
	public int index;
	public int panelID;
	public GameObject lopJump;
	public GameObject lopSlide;
	public GameObject spring;
	public Animator holeOne;
	public Animator holeTwo;
	public Animation leftPaw;
	public Animation rightPaw;
	public Animation button;
	public bool stopAll;
	public bool animRun;
	private Animator anim;
	private WaitForSeconds waitJump;
	private WaitForSeconds wait2;
	private WaitForSeconds wait1;

	// Use this for initialization
	void Start ()
	{
		// The wait objects are built once and reused by every pass of the loop.
		animRun = true;
		waitJump = new WaitForSeconds (0.45f);
		wait2 = new WaitForSeconds (2.0f);
		wait1 = new WaitForSeconds (1.0f);
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	public IEnumerator animate ()
	{
		while (animRun) {
			if (panelID == 0) {
				yield return 0;
			}
			else if (panelID == 1) {
				anim = lopJump.GetComponent<Animator> ();
				Rigidbody2D jumpBody = lopJump.GetComponent<Rigidbody2D> ();
				anim.enabled = true;
				anim.SetBool ("Jumping", false);
				yield return wait1;
				leftPaw.Play ();
				yield return waitJump;
				// Applies an impulse of 4.5 along the panel's up axis. The inner loop then waits
				// until the vertical speed falls to 0.1 or below, roughly the top of the jump,
				// before clearing Jumping.
				jumpBody.AddForce (transform.up * 4.5f, ForceMode2D.Impulse);
				anim.SetBool ("Jumping", true);
				while (jumpBody.velocity.y > 0.1) {
					yield return null;
				}
				anim.SetBool ("Jumping", false);
				yield return wait2;
			}
			else if (panelID == 2) {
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
			else if (panelID == 3) {
				yield return 0;
			}
			else if (panelID == 4) {
				anim = spring.GetComponent<Animator> ();
				anim.enabled = true;
				yield return wait2;
				anim.enabled = false;
			}
			else if (panelID == 5) {
				// Each pass flips both holes three times and so ends opposite to how it began; the
				// next pass takes the other branch and keeps the alternation going.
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
			else if (panelID == 6) {
				button.Play ();
				yield return wait2;
			}
		}
	}

	public IEnumerator turnOffAnim ()
	{
		if (panelID == 1) {
			anim = lopJump.GetComponent<Animator> ();
			anim.SetBool ("Jumping", false);
			yield return new WaitForSeconds (0.1f);
			anim.enabled = false;
		}
		else if (panelID == 2) {
			anim = lopSlide.GetComponent<Animator> ();
			anim.SetBool ("Sliding", false);
			yield return new WaitForSeconds (0.1f);
			anim.enabled = false;
		}
		else if (panelID == 4) {
			anim = spring.GetComponent<Animator> ();
			anim.enabled = false;
		}
		// Stops the coroutines started on this panel, such as animate. TutorialScript starts
		// turnOffAnim on its own component, so this call does not cut turnOffAnim short.
		StopAllCoroutines ();
		yield return null;

	}

	public void resetAnim ()
	{
		animRun = true;
		StartCoroutine (animate ());
	}
}
