/*
 * Runs one level scene. On load it records progress, starts music and the tutorial if due, loads
 * saved player data once per session and restores the carrot icons already collected. On death it
 * freezes horizontal motion, stops the timer and, after a delay, passes cause, position, carrots
 * and elapsed time to ResultScript. Tutorial hiding goes through GameManagerScript's static flags,
 * which Update polls.
 */
using UnityEngine;
using System.Collections;

public class GlobalScript : MonoBehaviour
{
	public GameObject[] carrotDisplay;
	public GameObject result;
	public GameObject lop;
	
	public ResultScript resultScript;
	public SceneTransitionScript sceneTransitionScript;
	public TutorialScript tutorialScript;
	public GameObject colliders;
	
	public bool gameStart;
	public bool gameEnd;
	public bool stopAll;
	public int carrotCount;
	public int attemptCount;
	public float startPosY;
	public int gameLevel;
	public AudioClip currentGameMusic;

	/// <summary>
	/// The stopwatch starts at scene load and stops in gameOver, so the reported seconds cover only
	/// time spent alive.
	/// </summary>
	private System.Diagnostics.Stopwatch stopwatch = new System.Diagnostics.Stopwatch ();

    private void Awake() {
		// This must run before the carrot loop below, because that loop indexes obtainedCarrot by
		// this static copy rather than by the field.
		GameManagerScript.gameLevel = gameLevel;
		if (!PlayerPrefs.HasKey("startAnimation")) {
			PlayerPrefs.SetInt("startAnimation", 0);
		}
		int lastLevel = PlayerPrefs.GetInt("startAnimation");
		// Stores the highest value of gameLevel / 3 reached. Integer division makes levels 6, 7
		// and 8 all store 2, and replaying an earlier level never lowers the stored value.
		if ((gameLevel / 3) > lastLevel) {
			// Player reached new level
			PlayerPrefs.SetInt("startAnimation", gameLevel / 3);
		}

        if (GameManagerScript.currentScene != GameManagerScript.nextScene) {
			sceneTransitionScript.fadeIn ();
			MusicManager.getGameMusic ().clip = currentGameMusic;
			if (LopSurvival.musicOn == 1) {
				MusicManager.getGameMusic().loop = true;
				MusicManager.getGameMusic().volume = 1;
				MusicManager.playMusic();
			}
        }

		if (tutorialScript != null) {
			if (gameLevel == 0) {
				if (PlayerPrefs.GetInt ("Tutorial1", 0) == 0) {
					StartCoroutine (ShowTutorial ());
				}
			} else if (gameLevel == 3) {
				if (PlayerPrefs.GetInt ("Tutorial2", 0) == 0) {
					StartCoroutine (ShowTutorial ());
				}
			} else if (gameLevel == 6) {
				if (PlayerPrefs.GetInt ("Tutorial3", 0) == 0) {
					StartCoroutine (ShowTutorial ());
				}
			} else if (gameLevel == 9) {
				if (PlayerPrefs.GetInt ("Tutorial4", 0) == 0) {
					StartCoroutine (ShowTutorial ());
				}
			}
		}

		stopwatch.Start ();

		stopAll = false;
		gameStart = true;
		gameEnd = false;
		attemptCount = 0;
		startPosY = lop.gameObject.transform.position.y;

		// Player data is loaded or initialized only in the first level scene of a session.
		// attempts is reset there and then counted up once per scene load below.
		if (!DataScript.fileLoaded) {
			DataScript.attempts = 0;
			if (!DataScript.load()) {
				DataScript.playerData.initData ();
			}
			DataScript.fileLoaded = true;
		}

		// Reset before replaying saved carrots, because getCarrot uses carrotCount as the index of
		// the next icon.
		carrotCount = 0;
		for (int i=0; i<DataScript.playerData.obtainedCarrot[GameManagerScript.gameLevel].Length; i++) {
			if (DataScript.playerData.obtainedCarrot[GameManagerScript.gameLevel][i]) {
				getCarrot();
			}
		}

		DataScript.attempts++;
	}

    private	void Update() {
		// HideTutorial clears this flag straight away, so one hide request starts only one
		// coroutine.
		if (GameManagerScript.tutorialHiding) {
			StartCoroutine (HideTutorial ());
		}
    }

	public void gameOver(Vector2 lopPosition, int causeOfDeath)
	{
		Rigidbody2D lopRb = lop.GetComponent<Rigidbody2D> ();
		lopRb.velocity = new Vector2 (0, lopRb.velocity.y);

		gameEnd = true;
		object[] param = new object[2] { lopPosition, causeOfDeath };
        stopwatch.Stop ();
		StartCoroutine (DisplayResult (param));
	}
	
	public void lopCaught()
	{
		gameEnd = true;
	}

	public void getCarrot()
	{	
		// Each call lights the next icon in order, so carrotDisplay needs at least as many entries
		// as carrots that can be counted.
		carrotDisplay [carrotCount++].SetActive (true);
	}

	private IEnumerator DisplayResult(object[] param)
	{
		// Cause 4 waits an extra Constants.wait03s on top of the usual one-second delay.
		if ((int)param [1] == 4) {
			yield return Constants.wait1s;
			yield return Constants.wait03s;
		} else {
			yield return Constants.wait1s;
		}

		// Cause 1 keeps gravity and velocity; every other cause freezes the body in place.
		if ((int)param [1] != 1) {
			lop.GetComponent<Rigidbody2D> ().gravityScale = 0;
			lop.GetComponent<Rigidbody2D> ().velocity = Vector2.zero;
		}

		colliders.SetActive (false);
		attemptCount++;
		resultScript.lopPosition = (Vector2)param [0];
		resultScript.causeOfDeath = (int)param [1];
		resultScript.startPositionY = startPosY;
		resultScript.carrotCount = carrotCount;
		resultScript.attemptCount = DataScript.attempts;

		resultScript.secondsPassed = (int)stopwatch.Elapsed.TotalSeconds;
		resultScript.gameLevel = gameLevel;

		resultScript.showResult ();
		resultScript.playSoundEffect (0);
		result.GetComponent<Animation> ().Play ();
	}

	private IEnumerator ShowTutorial() {
		GameManagerScript.tutorialShowing = true;
		GameManagerScript.tutorialTapTimes = 0;
		yield return Constants.waitForEndOfFrame;
		while (GameManagerScript.finishedTransition == false) {
			// Yielding 0 waits one frame, so the tutorial appears on the first frame after the
			// transition reports it has finished.
			yield return 0;
		}
		tutorialScript.tutorialShow ();
	}

	private IEnumerator HideTutorial() {
		GameManagerScript.tutorialHiding = false;
		tutorialScript.tutorialHide ();
		yield return Constants.wait1s;
		GameManagerScript.tutorialShowing = false;
	}
}
