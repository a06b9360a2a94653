/*
 * Fades the comic sprite's alpha from 0 to 1 over about a second and holds it for 5 seconds. It
 * then starts the Social sign-in and calls sceneTransitionScript.fadeOut(3). A touch before the
 * routine reaches its own fade-out stops the routine and fades out at once, skipping the sign-in.
 */
using System.Collections;
using UnityEngine;
using GooglePlayGames;
public class ComicFlatScript : MonoBehaviour {
	public SceneTransitionScript sceneTransitionScript;
	public SpriteRenderer spriteRenderer;
	IEnumerator showComicRoutine;
	bool touched;
	bool fadeOut;

	void Awake ()
	{
		// Kept so that Update can stop this same running instance.
		showComicRoutine = ShowComic ();
		StartCoroutine (showComicRoutine);
		touched = false;
	}

	void Update() {
		if (Input.touchCount > 0 && !touched && fadeOut == false) {
			touched = true;
			StopCoroutine (showComicRoutine);
			sceneTransitionScript.fadeOut (3);
		}
	}

	IEnumerator ShowComic() {
		float lerpValue = 0;
		float lerpSpeed = 1;
		while (lerpValue < 1) {
			spriteRenderer.color = new Color (spriteRenderer.color.r, spriteRenderer.color.g, spriteRenderer.color.b, lerpValue);
			lerpValue += lerpSpeed * Time.deltaTime;
			yield return 0;
		}
		yield return Constants.wait2s;
		yield return Constants.wait2s;
		yield return Constants.wait1s;
		authenticate();
		fadeOut = true;
		sceneTransitionScript.fadeOut (3);
	}

	void authenticate()
	{
		Social.localUser.Authenticate ((bool success) => {
			if (success) {
			}
		});
	}
}
