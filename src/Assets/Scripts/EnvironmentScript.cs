/*
 * Runs this object's animation only while a camera sees it, using its legacy Animation component
 * if present and its Animator otherwise. Objects tagged AnimatedBg start 1 s after becoming
 * visible. Others wait until GameManagerScript reports the transition finished and no tutorial
 * showing. Becoming invisible stops any pending start and disables the component.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnvironmentScript : MonoBehaviour {

	void OnBecameVisible() {
		if (gameObject.GetComponent<Animation> () != null) {
			if (gameObject.CompareTag ("AnimatedBg")) {
				StartCoroutine (enableAnimationDelay ());
			} else {
				StartCoroutine (enableAnimation ());
			}
		} else {
			if (gameObject.CompareTag ("AnimatedBg")) {
				StartCoroutine (enableAnimatorDelay ());
			} else {
				StartCoroutine (enableAnimator ());
			}
		}
	}

	void OnBecameInvisible() {
		StopAllCoroutines ();
		if (gameObject.GetComponent<Animation> () != null) {
			gameObject.GetComponent<Animation> ().enabled = false;
		} else {
			gameObject.GetComponent<Animator> ().enabled = false;
		}
	}

	IEnumerator enableAnimationDelay() {
		yield return Constants.wait1s;
		gameObject.GetComponent<Animation> ().enabled = true;
	}

	IEnumerator enableAnimatorDelay() {
		yield return Constants.wait1s;
		gameObject.GetComponent<Animator> ().enabled = true;
	}


	IEnumerator enableAnimation() {
		while (!GameManagerScript.finishedTransition || GameManagerScript.tutorialShowing) {
			// Polls once per frame until play is running.
			yield return 0;
		}
		gameObject.GetComponent<Animation> ().enabled = true;
	}

	IEnumerator enableAnimator() {
		while (!GameManagerScript.finishedTransition || GameManagerScript.tutorialShowing) {
			yield return 0;
		}
		gameObject.GetComponent<Animator> ().enabled = true;
	}
}
