using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// Plays the enter and exit transition: a sphere overlay scaled on a separate camera, plus a
/// pulsing icon. fadeOut starts loading the target scene once its animation ends.
/// </summary>
public class SceneTransitionScript : MonoBehaviour {
	public Camera mainCamera, transitionCamera;
	public Canvas transitionCanvas;
	public CanvasGroup uiCanvasToDisable;
	public Image sceneTransitionImage, sceneTransitionIconImage;
	public RectTransform sceneTransitionIconRectTransform;
	public GameObject transitionSphere;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	//Fades in the scene
	public void fadeIn() {
		GameManagerScript.currentScene = Application.loadedLevel;
		StartCoroutine(FadeIn());
	}
	
	//Fades out the scene, change to sceneIndex scene
	public void fadeOut(int sceneIndex) {
		GameManagerScript.currentScene = Application.loadedLevel;
		// Stored before the coroutine starts so other scripts can read the target scene during the
		// fade.
		GameManagerScript.nextScene = sceneIndex;

		//Fades out music if music is on
		if (LopSurvival.musicOn == 1) {
			// The music fade runs alongside the visual fade, since both coroutines start in the
			// same frame.
			StartCoroutine(MusicManager.fadeOutMusic(0.7f));

		}
		StartCoroutine(FadeOut(sceneIndex));
	}
	
	//Method to show scene
	IEnumerator FadeIn() {
		//Sets scene overlay circle to be small
		Vector3 sphereBegin = new Vector3(0f, 0f, 1f);
		Vector3 sphereEnd = new Vector3(15f, 15f, 1f);
		// The sphere starts at zero scale, so the scene stays covered until the last phase expands
		// it.
		transitionSphere.transform.localScale = sphereBegin;
		transitionCamera.enabled = true;
		sceneTransitionIconImage.enabled = true;
		if (uiCanvasToDisable != null) {
			// UI input is blocked for the whole transition and is restored only at the end of
			// FadeIn. FadeOut never restores it because the scene is replaced.
			uiCanvasToDisable.blocksRaycasts = false;
		}
		

		//Initiates lerp
		float lerpValue = 0f;
		float lerpSpeed = 2f;
		//Shows image until it expands to its normal size
		Vector2 startScale = new Vector2(0.7f, 0.7f);
		Vector2 endScale = new Vector2(0.75f, 0.75f);
		Vector2 targetScale = Vector2.zero;
		// Each phase lasts about 1/lerpSpeed seconds: 0.5s, 0.25s and 1s here. The last step can
		// push lerpValue past 1, but Vector2.Lerp clamps t, so the end scale is hit exactly.
		while (lerpValue < 1f) {
			lerpValue += lerpSpeed * Time.deltaTime;
			sceneTransitionIconRectTransform.localScale = Vector2.Lerp(startScale, endScale, lerpValue);
			yield return 0;
		}

		//Initiates lerp
		lerpValue = 0f;
		lerpSpeed = 4f;
		//Slowly hide the logo
		while (lerpValue < 1f) {
			lerpValue += lerpSpeed * Time.deltaTime;
			sceneTransitionIconRectTransform.localScale = Vector2.Lerp(endScale, targetScale, lerpValue);
			yield return 0;
		}

		//Initiates lerp
		lerpValue = 0f;
		lerpSpeed = 1f;
		//Shows scene
		while (lerpValue < 1f) {
			lerpValue += lerpSpeed * Time.deltaTime;
			transitionSphere.transform.localScale = Vector3.Lerp(sphereBegin, sphereEnd, lerpValue);
			yield return 0;
		}
		// The transition camera is turned off only after the sphere has fully expanded.
		transitionCamera.enabled = false;
		if (uiCanvasToDisable != null) {
			uiCanvasToDisable.blocksRaycasts = true;
		}
		GameManagerScript.finishedTransition = true;
	}
	
	//Method to hide scene
	IEnumerator FadeOut(int sceneIndex) {

		//Initiates lerp
		float lerpValue = 0f;
		float lerpSpeed = 1f;
		if (uiCanvasToDisable != null) {
			uiCanvasToDisable.blocksRaycasts = false;
		}
		transitionCamera.enabled = true;

		// The reverse of FadeIn: the sphere shrinks from 15 to 0 over about 1s, covering the
		// scene.
		Vector3 sphereBegin = new Vector3(15f, 15f, 1f);
		Vector3 sphereEnd = new Vector3(0f, 0f, 1f);
		while (lerpValue < 1f) {
			lerpValue += lerpSpeed * Time.deltaTime;
			transitionSphere.transform.localScale = Vector3.Lerp(sphereBegin, sphereEnd, lerpValue);
			yield return 0;
		}
		// The icon appears only once the scene is fully covered.
		sceneTransitionIconImage.enabled = true;
		

		//Initiates lerp
		lerpValue = 0f;
		lerpSpeed = 2f;
		//Shows image until it expands beyond its normal size
		Vector2 startScale = Vector2.zero;
		Vector2 endScale = new Vector2(0.75f, 0.75f);
		Vector2 targetScale = new Vector2(0.7f, 0.7f);
		while (lerpValue < 1f) {
			lerpValue += lerpSpeed * Time.deltaTime;
			sceneTransitionIconRectTransform.localScale = Vector2.Lerp(startScale, endScale, lerpValue);
			yield return 0;
		}
		
		//Initiates lerp
		lerpValue = 0f;
		lerpSpeed = 4f;
		//Shows the logo
		while (lerpValue < 1f) {
			lerpValue += lerpSpeed * Time.deltaTime;
			sceneTransitionIconRectTransform.localScale = Vector2.Lerp(endScale, targetScale, lerpValue);
			yield return 0;
		}

		//Swtiches to the next level
		mainCamera.enabled = false;
		// LoadLevelAsync returns at once, so the flag below is cleared while the load is still
		// running.
		Application.LoadLevelAsync(sceneIndex);
		GameManagerScript.finishedTransition = false;
	}
}
