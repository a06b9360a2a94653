/*
 * Shows and hides the tutorial panels and, on taps, hands the looping demonstration from one panel
 * to the next.
 */
using UnityEngine;

public class TutorialScript : MonoBehaviour
{
	public Animator anim;
	public TutorialPanelScript[] tutorialPanelScript;
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (GameManagerScript.tutorialShowing && GameManagerScript.finishedTransition && Input.touchCount > 0 && Input.GetTouch (0).phase == TouchPhase.Began) {
			if (GameManagerScript.tutorialTapped ()) {
				// After a counted tap, the panel at tutorialTapTimes - 1 is turned off and the one
				// at tutorialTapTimes restarts. The count must therefore stay between 1 and the
				// array length minus 1.
				StartCoroutine (tutorialPanelScript [GameManagerScript.tutorialTapTimes - 1].turnOffAnim ());
				tutorialPanelScript [GameManagerScript.tutorialTapTimes].resetAnim ();
			}
		}
	}

	public void tutorialShow ()
	{
		tutorialPanelScript [0].animRun = true;
		for (int i = 0; i < tutorialPanelScript.Length; i++) {
			if (i > 0) {
				tutorialPanelScript [i].animRun = false;
			}
			else {
				tutorialPanelScript [i].StartCoroutine (tutorialPanelScript [i].animate ());
			}
		}
		anim.SetTrigger ("ShowTutorial");
		
	}

	public void tutorialHide ()
	{
		for (int i = 0; i < tutorialPanelScript.Length; i++) {
			tutorialPanelScript [i].animRun = false;
		}
		anim.SetTrigger ("ShowHome");
		
	}
}
