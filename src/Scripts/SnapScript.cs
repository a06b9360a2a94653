/*
 * Centres one child of a horizontally scrolling panel: Update waits for the ScrollPanelScript's
 * calcVelocity flag, picks the next, previous or same child, and starts snapToPanel, which eases
 * the panel there and reports the new index to whichever listener is set.
 */
using UnityEngine;
using System.Collections;

public class SnapScript : MonoBehaviour {
	public StartScript startScript;
	public TutorialSpriteScript tutorialSpriteScript;
	public bool inStage;
	public int currentPanel;
	public bool startSnap, snapSelf, finishSnap;
	public float dragThreshold = 100f;
	public float snapSpeed = 10f;
	private RectTransform rect;
	private ScrollPanelScript scrollPanel;

	// Use this for initialization
	void Awake () {
		rect = GetComponent<RectTransform>();
		scrollPanel = GetComponent<ScrollPanelScript>();
	}

	// Update is called once per frame
	void Update () {
		//Snaps to the next, previous or same panel when a drag ends
		if (scrollPanel.calcVelocity) {
			// Cleared first so one finished drag starts one snap; a drag beyond 100 units either
			// way steps one child, a shorter one snaps back.
			scrollPanel.calcVelocity = false;
			int index = currentPanel;
			if (scrollPanel.cursorDistance > dragThreshold) {
				index++;
			} else if (scrollPanel.cursorDistance < -dragThreshold) {
				index--;
			}
			StartCoroutine(snapToPanel(index, false));
		}
	}

	//Moves the panel so that child index stands in the canvas' middle
	public IEnumerator snapToPanel(int index, bool instant) {
		yield return Constants.waitForEndOfFrame;

		index = Mathf.Clamp(index, 0, transform.childCount - 1);
		int previousPanel = currentPanel;
		// A child at x = 1920 on a 1280-wide canvas gives targetX = -1920 + 640 = -1280, bringing
		// that child to mid-canvas.
		float targetX = -1f * ((RectTransform)transform.GetChild(index)).anchoredPosition.x + scrollPanel.canvas.rect.width / 2;
		snapSelf = index == currentPanel;
		startSnap = true;
		finishSnap = false;

		while (!instant && Mathf.Abs(rect.anchoredPosition.x - targetX) > 1f) {
			rect.anchoredPosition = new Vector2(Mathf.Lerp(rect.anchoredPosition.x, targetX, snapSpeed * Time.deltaTime), rect.anchoredPosition.y);
			yield return null;
		}
		rect.anchoredPosition = new Vector2(targetX, rect.anchoredPosition.y);

		currentPanel = index;
		startSnap = false;
		finishSnap = true;
		if (startScript != null) {
			startScript.checkSignpost(previousPanel, currentPanel);
		}
		if (tutorialSpriteScript != null) {
			tutorialSpriteScript.switchAnim(currentPanel);
		}
	}
}
