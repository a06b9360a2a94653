/*
 * Runs the main menu scene: it loads saved player data once, sets the music and sound toggles, and
 * decides which stage panel of the level select to show first. Update routes the Escape key by
 * priority and drives three per-frame animations (the settings buttons opening, the credits roll,
 * the theme background tilt). It also swaps music when the level select snaps to another stage.
 * Panels such as statistics, credits, the exit dialog and the signposts are animated by
 * coroutines. Private show flags are set when a panel opens and cleared when it closes, and they
 * decide what Escape does. The nested serializable structs bundle each UI element's references and
 * its hidden and shown positions for the inspector; the nested Canvas struct hides
 * UnityEngine.Canvas inside this class.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Menu navigation (Settings, Play, Statistic, Exit) and Credit showing.
/// 
/// Handles managing player progression via Player Preferences and loading / creating data.
/// 
/// GPGS SDK authentication and showing achievements.
/// </summary>
public class StartScript : MonoBehaviour {

	#region Variables

	/// <summary>
	/// Enable / disable main game camera.
	/// </summary>
	public Camera mainCamera;
	/// <summary>
	/// Enable / disable main UI camera.
	/// </summary>
	public Camera uiCamera;
	/// <summary>
	/// Enable / disable statistics camera.
	/// </summary>
	public Camera statisticCamera;
	/// <summary>
	/// Enable / disable credits camera.
	/// </summary>
	public Camera creditsCamera;

	/// <summary>
	/// Main canvas reference.
	/// </summary>
	public Canvas mainCanvas;
	/// <summary>
	/// Info canvas reference.
	/// </summary>
	public Canvas tutorialCanvas;

	/// <summary>
	/// Play button reference.
	/// </summary>
	public StartButtons playButton;
	/// <summary>
	/// Start buttons reference.
	/// </summary>
	public StartButtons[] startButtons;

	/// <summary>
	/// Support buttons reference.
	/// </summary>
	public StartButtons[] supportButtons;
	/// <summary>
	/// Home button reference.
	/// </summary>
	public StartButtons homeButton;
	/// <summary>
	/// Setting on sprite.
	/// </summary>
	public Sprite settingsOn;
	/// <summary>
	/// Setting off sprite.
	/// </summary>
	public Sprite settingsOff;
	/// <summary>
	/// Music on sprite.
	/// </summary>
	public Sprite musicOn;
	/// <summary>
	/// Music off sprite.
	/// </summary>
	public Sprite musicOff;
	/// <summary>
	/// Sound on sprite.
	/// </summary>
	public Sprite soundOn;
	/// <summary>
	/// Sound off sprite.
	/// </summary>
	public Sprite soundOff;

	/// <summary>
	/// Title's reference.
	/// </summary>
	public Title title;
	/// <summary>
	/// Statistics panel's reference.
	/// </summary>
	public Statistics statistics;
	/// <summary>
	/// Curtain's reference.
	/// </summary>
	public Curtain curtain;
	/// <summary>
	/// Level select canvas' reference.
	/// </summary>
	public LevelSelect levelSelectParent;
	/// <summary>
	/// Credits panel's reference.
	/// </summary>
	public Credits credits;
	/// <summary>
	/// Credits canvas group reference.
	/// </summary>
	public CanvasGroup creditsExit;
	/// <summary>
	/// Tutorial content's reference.
	/// </summary>
	public TutorialContent tutorialContent;
	/// <summary>
	/// Theme background reference.
	/// </summary>
	public Transform themeBackground;
	/// <summary>
	/// Scene transition script's reference.
	/// </summary>
	public SceneTransitionScript sceneTransitionScript;
	/// <summary>
	/// Tutorial script's reference.
	/// </summary>
	public TutorialScript tutorialScript;
	/// <summary>
	/// Music source reference.
	/// </summary>
	public AudioSource audioSource;
	/// <summary>
	/// All music clips.
	/// </summary>
	public AudioClip[] audioClip;

	/// <summary>
	/// Is settings showing?
	/// </summary>
	private bool showSettings;
	/// <summary>
	/// Is credit showing?
	/// </summary>
	private bool showCredits;
	/// <summary>
	/// Is credits rolling or not?
	/// </summary>
	private bool creditsRolling;
	/// <summary>
	/// Is tutorial showing?
	/// </summary>
	private bool showTutorial;
	/// <summary>
	/// Is level select showing?
	/// </summary>
	private bool showLevelSelect;
	/// <summary>
	/// Is statistics showing?
	/// </summary>
	private bool showStatistics;
	/// <summary>
	/// Is exit panel showing?
	/// </summary>
	private bool showExit;

	/// <summary>
	/// Lerp value used for settings toggling.
	/// </summary>
	private float settingsToggleLerpValue;
	/// <summary>
	/// Lerp value used for credits rolling.
	/// </summary>
	private float creditsRollingLerpValue;
	/// <summary>
	/// Lerp value used for theme background rotation.
	/// </summary>
	private float rotationValue;

	/// <summary>
	/// Is music stopping?
	/// </summary>
	private bool musicStopping;

	/// <summary>
	/// Default render order of the curtain.
	/// </summary>
	private int curtainIndex;

	/// <summary>
	/// Exit panel's inital Y position.
	/// </summary>
	private float exitInitPosition;
	/// <summary>
	/// Exit panel's routine.
	/// </summary>
	private IEnumerator exitPanelRoutine;

	/// <summary>
	/// Stage panels reference.
	/// </summary>
	public RectTransform[] stagePanels;
	/// <summary>
	/// Exit panel's reference.
	/// </summary>
	public RectTransform exitPanel;
	/// <summary>
	/// Left signpost's reference.
	/// </summary>
	public RectTransform leftSignpost;
	/// <summary>
	/// Right signpost's reference.
	/// </summary>
	public RectTransform rightSignpost;
	/// <summary>
	/// Left signpost's text reference.
	/// </summary>
	public Text leftSignpostText;
	/// <summary>
	/// Right signpost's text reference.
	/// </summary>
	public Text rightSignpostText;

	/// <summary>
	/// Used for unlocking all levels for testing purposes.
	/// </summary>
	public bool unlockLevels;

	#endregion

	#region MonoBehaviour Methods

	/// <summary>
	/// Runs before Start, so the player data that Start and checkUnlocked read is always in place
	/// by then.
	/// </summary>
	private void Awake() {
		// DataScript.fileLoaded is static, so the save is read only the first time any scene runs
		// this; returning to the menu reuses the data in memory.
		if (!DataScript.fileLoaded) {
			// When load reports failure, the player data is set to its initial values instead, so
			// later code never sees it unset.
			if (!DataScript.load())
				DataScript.playerData.initData();
			DataScript.fileLoaded = true;
		}

		// Both lerp values start at 0, so the settings buttons start closed and any credits roll
		// starts from its first position.
		settingsToggleLerpValue = 0f;
		creditsRollingLerpValue = 0f;

		// The fade-in plays only when the scene was reached by a scene change, not when the
		// current and next scene are the same.
		if (GameManagerScript.currentScene != GameManagerScript.nextScene) {
			sceneTransitionScript.fadeIn();
		}
	}

	// Use this for initialization
	void Start () {
		// The level select strip is one canvas width per stage laid side by side; with a 1280-wide
		// canvas and 4 stages it becomes 5120 wide.
		levelSelectParent.rectTransform.sizeDelta = new Vector2(mainCanvas.rectTransform.sizeDelta.x * Constants.totalStages, mainCanvas.rectTransform.sizeDelta.y);

		// Locks and unlocks the level cards from the saved progress before any panel is shown.
		checkUnlocked();

		// audioClip is indexed by stage panel, the same index Update uses when a snap finishes, so
		// the menu starts with the clip of the stage named by DataScript.startTransitionEnd.
		MusicManager.getGameMusic().clip = audioClip[DataScript.startTransitionEnd];
		// startButtons[1] is the music toggle and startButtons[2] the sound toggle; their toggled
		// flag and icon are synced here with the stored on/off values, which the toggle methods
		// later flip.
		if (LopSurvival.musicOn == 1) {
			startButtons[1].toggled = true;
			startButtons[1].iconImage.sprite = musicOn;

			MusicManager.getGameMusic().loop = true;
			MusicManager.getGameMusic().volume = 1f;
			MusicManager.playMusic();
		} else {
			startButtons[1].toggled = false;
			startButtons[1].iconImage.sprite = musicOff;
		}
		if (LopSurvival.soundOn == 1) {
			startButtons[2].toggled = true;
			startButtons[2].iconImage.sprite = soundOn;
		} else {
			startButtons[2].toggled = false;
			startButtons[2].iconImage.sprite = soundOff;
		}

		// Three entry cases: jump straight into the level select, show the home screen on a given
		// stage, or show home on the stage of the last level played.
		if (DataScript.instantShowLevel) {
			int startAnimation = 0;
			// The "startAnimation" preference stores the highest stage whose arrival animation has
			// already played; a missing key counts as 0.
			if (PlayerPrefs.HasKey("startAnimation"))
				startAnimation = PlayerPrefs.GetInt("startAnimation");
			else
				PlayerPrefs.SetInt("startAnimation", 0);

			// Only a stage not yet animated gets the slide: the strip is placed on the stage
			// before it and then snapped to the new one. Input through the main canvas is switched
			// off first, and the stage is recorded afterwards so the slide plays once.
			if (startAnimation < DataScript.startTransitionEnd) {
                mainCanvas.gameObject.GetComponent<GraphicRaycaster>().enabled = false;
				StartCoroutine(changePanelPosition(DataScript.startTransitionEnd - 1, true));
				StartCoroutine(levelSelectParent.snapScript.snapToPanel(DataScript.startTransitionEnd, true));
				//animate left right signpost then
				checkSignpost(-1, levelSelectParent.snapScript.currentPanel);
				animateSignpostIn();
                PlayerPrefs.SetInt("startAnimation", DataScript.startTransitionEnd);
			} else {
				// A stage already animated is shown directly without the slide.
				StartCoroutine(changePanelPosition(DataScript.startTransitionEnd, true));
			}
		} else if (DataScript.instantShowHome) {
			// Cleared here so the next menu load does not take this path again.
			DataScript.instantShowHome = false;
			StartCoroutine (changePanelPosition (DataScript.startTransitionEnd, false));
		} else {
			// Integer division groups levels in threes per stage; lastLevel 7 gives stage 2.
			StartCoroutine (changePanelPosition (DataScript.playerData.lastLevel / 3, false));
		}
		// Saved so hideExitPanel knows where to slide the exit panel back to.
		exitInitPosition = exitPanel.anchoredPosition.y;
	}

	/// <summary>
	/// Repositioning X position of the level select panel. Animate the if needed (Instant Show).
	/// </summary>
	/// <param name="index">Index of the panel to be shown.</param>
	/// <param name="showLevels">Whether to animate the intro or not.</param>
	private IEnumerator changePanelPosition(int index, bool showLevels) {
		// The body runs at the end of the frame, so the positions read below are those left after
		// this frame's Start calls.
		yield return Constants.waitForEndOfFrame;

		if (showLevels) {
			showLevelSelect = true;
			// Only the instant-show path triggers the animator here; the home path only moves the
			// strip.
			mainCanvas.anim.SetTrigger ("InstantShowLevel");
		}

		// Cleared on both paths so a later return to the menu does not reopen the level select.
		DataScript.instantShowLevel = false;
		// Shifts the strip left by the panel's x and adds half the canvas width, so the chosen
		// panel sits at the canvas centre. A panel at x 1920 on a 1280-wide canvas gives -1920 +
		// 640 = -1280.
		levelSelectParent.rectTransform.anchoredPosition = new Vector2(-1f * (stagePanels[index].anchoredPosition.x) + mainCanvas.rectTransform.rect.width / 2, levelSelectParent.rectTransform.anchoredPosition.y);
		// Keeps the snap script's idea of the current panel in step with the position just set.
		levelSelectParent.snapScript.currentPanel = index;
	}

	// Update is called once per frame
	void Update() {
		// Escape closes the topmost open view in this order: credits, tutorial, level select,
		// statistics, exit dialog. With nothing open it opens the exit dialog, so a second press
		// closes it again.
		if (Input.GetKeyDown (KeyCode.Escape)) {
			if (showCredits) {
				creditsHide ();
			} else if (showTutorial) {
				homeShow ();
			} else if (showLevelSelect) {
				homeShow ();
			} else if (showStatistics) {
				statisticsHide ();
			} else if (showExit) {
				exitHide ();
			} else {
				exitShow ();
			}
		}

		#region Settings

		// settingsToggleLerpValue moves toward 1 while settings are open and toward 0 while
		// closed, at settingsToggleLerpSpeed per second, and is clamped at each end.
		if (showSettings) {
			if (settingsToggleLerpValue < 1f) {
				settingsToggleLerpValue += Constants.settingsToggleLerpSpeed * Time.deltaTime;
				// Only the buttons between the first and the last are driven; with 4 start buttons
				// that is indices 1 and 2. They stay active while moving and are switched off only
				// once fully closed.
				for (int i = 1; i < startButtons.Length - 1; i++) {
					startButtons[i].gameObject.SetActive(true);
				}
			} else {
				settingsToggleLerpValue = 1f;
				for (int i = 1; i < startButtons.Length - 1; i++) {
					startButtons[i].gameObject.SetActive(true);
				}
			}
		} else {
			if (settingsToggleLerpValue > 0f) {
				settingsToggleLerpValue -= Constants.settingsToggleLerpSpeed * Time.deltaTime;
				for (int i = 1; i < startButtons.Length - 1; i++) {
					startButtons[i].gameObject.SetActive(true);
				}
			} else {
				settingsToggleLerpValue = 0f;
				for (int i = 1; i < startButtons.Length - 1; i++) {
					startButtons[i].gameObject.SetActive(false);
				}
			}
		}

		// Skipped while credits show, because ShowCredits and HideCredits move the same buttons by
		// their transforms and this lerp would overwrite that.
		if (!showCredits) {
			for (int i = 1; i < startButtons.Length - 1; i++) {
				startButtons[i].rectTransform.anchoredPosition = Vector2.Lerp(startButtons[i].closedPosition, startButtons[i].openedPosition, settingsToggleLerpValue);
			}
		}

		#endregion

		#region Credit

		// The roll loops: when the value reaches 1 it wraps to 0 and the finish achievement is
		// sent, so this happens once per full pass while the credits stay open.
		if (creditsRolling) {
			if (creditsRollingLerpValue < 1f) {
				creditsRollingLerpValue += Constants.creditsRollingLerpSpeed * Time.deltaTime;
			} else {
				creditsRollingLerpValue = 0f;
				GPGSScript.unlockAchievement("YOUR_ACHIEVEMENT_FINISH_ID");
			}
			// Vector2.Lerp clamps its t to 0..1, so a frame overshooting 1 still places the
			// credits no further than hiddenUpPosition.
			credits.rectTransform.anchoredPosition = Vector2.Lerp(credits.hiddenDownPosition, credits.hiddenUpPosition, creditsRollingLerpValue);
		}

		#endregion

		#region Level Select

		if (showLevelSelect) {
			// A snap started by the user (not a self snap) stops the music once; musicStopping
			// keeps this from repeating each frame until the snap finishes.
			if (levelSelectParent.snapScript.startSnap && !levelSelectParent.snapScript.snapSelf && !musicStopping) {
				musicStopping = true;
				MusicManager.getGameMusic().Stop();
			} else if (levelSelectParent.snapScript.finishSnap && musicStopping) {
				musicStopping = false;
				MusicManager.getGameMusic().volume = 1f;

				MusicManager.getGameMusic().clip = audioClip[levelSelectParent.snapScript.currentPanel];
				MusicManager.playMusic();
			}
		}

		#endregion

		// Runs every frame, so the background follows the strip during drags and snaps alike.
		updateThemeRotation();
	}

	#endregion

	#region Toggles

	/// <summary>
	/// Both exit methods share exitPanelRoutine: a running show or hide is stopped first, so the
	/// two never move the panel at the same time.
	/// </summary>
	public void exitHide() {
		if (exitPanelRoutine != null) {
			StopCoroutine (exitPanelRoutine);
		}
		exitPanelRoutine = hideExitPanel ();
		StartCoroutine (exitPanelRoutine);
	}

	public void exitShow() {
		if (exitPanelRoutine != null) {
			StopCoroutine (exitPanelRoutine);
		}
		exitPanelRoutine = showExitPanel ();
		StartCoroutine (exitPanelRoutine);
	}

	/// <summary>
	/// Wired to the exit dialog's confirm button; Application.Quit has no effect in the editor.
	/// </summary>
	public void exitGame() {
		Application.Quit();
	}

	/// <summary>
	/// MENUS
	/// </summary>
	public void toggleSettings() {
		// Flips startButtons[0] and showSettings; Update then animates the other settings buttons
		// open or closed from showSettings.
		if (startButtons[0].toggled) {
			startButtons[0].iconImage.sprite = settingsOn;
			startButtons[0].toggled = false;
			showSettings = false;
		} else {
			startButtons[0].iconImage.sprite = settingsOff;
			startButtons[0].toggled = true;
			showSettings = true;
		}
	}

	/// <summary>
	/// Flips the music toggle, stores 1 or 0 under "Music" and calls
	/// LopSurvival.refreshLopSurvival. Turning it off stops only a clip that is playing; turning it
	/// on loops the current clip.
	/// </summary>
	public void toggleMusic() {
		if (startButtons[1].toggled) {
			startButtons[1].iconImage.sprite = musicOff;
			startButtons[1].toggled = false;
			PlayerPrefs.SetInt("Music", 0);
			LopSurvival.refreshLopSurvival();

			if (MusicManager.getGameMusic().isPlaying) {
				MusicManager.getGameMusic().Stop ();
			}
		} else {
			startButtons[1].iconImage.sprite = musicOn;
			startButtons[1].toggled = true;
			PlayerPrefs.SetInt("Music", 1);
			LopSurvival.refreshLopSurvival();

			MusicManager.getGameMusic().loop = true;
			MusicManager.playMusic();
		}
	}

	/// <summary>
	/// Same pattern as toggleMusic for the "Sound" key; playSoundEffect then checks
	/// LopSurvival.soundOn before playing.
	/// </summary>
	public void toggleSound() {
		if (startButtons[2].toggled) {
			startButtons[2].iconImage.sprite = soundOff;
			startButtons[2].toggled = false;
			PlayerPrefs.SetInt("Sound", 0);
		} else {
			startButtons[2].iconImage.sprite = soundOn;
			startButtons[2].toggled = true;
			PlayerPrefs.SetInt("Sound", 1);
		}
		LopSurvival.refreshLopSurvival();
	}

	public void statisticShow() {
		StartCoroutine(ShowStatistics());
	}

	public void statisticsHide() {
		StartCoroutine(HideStatistics());
	}

	/// <summary>
	/// Slides the statistics panel and its data in while fading the curtain from startAlpha to
	/// endAlpha, one step per frame.
	/// </summary>
	private IEnumerator ShowStatistics() {
		float statisticsShowLerpValue = 0f;

		curtain.image.enabled = true;

		// The value is applied before being raised, so the last frame in the loop is below 1; the
		// clamp after the loop sets the exact end state.
		while (statisticsShowLerpValue < 1) {
			statistics.rectTransform.anchoredPosition = Vector2.Lerp(statistics.hiddenPosition, statistics.shownPosition, statisticsShowLerpValue);
			statistics.statisticsData.rectTransform.anchoredPosition = Vector2.Lerp(statistics.statisticsData.hiddenPosition, statistics.statisticsData.shownPosition, statisticsShowLerpValue);
			curtain.canvasGroup.alpha = Mathf.Lerp(curtain.startAlpha, curtain.endAlpha, statisticsShowLerpValue);

			statisticsShowLerpValue += Constants.statisticsShowLerpSpeed * Time.deltaTime;
			yield return 0;
		}

		if (statisticsShowLerpValue > 1)
			statisticsShowLerpValue = 1;
		statistics.rectTransform.anchoredPosition = Vector2.Lerp(statistics.hiddenPosition, statistics.shownPosition, statisticsShowLerpValue);
		statistics.statisticsData.rectTransform.anchoredPosition = Vector2.Lerp(statistics.statisticsData.hiddenPosition, statistics.statisticsData.shownPosition, statisticsShowLerpValue);
		curtain.canvasGroup.alpha = Mathf.Lerp(curtain.startAlpha, curtain.endAlpha, statisticsShowLerpValue);

		// The main camera is turned off only once the panel fully covers the view, and
		// showStatistics is set last, so Escape cannot start a hide midway.
		mainCamera.enabled = false;
		
		showStatistics = true;
	}

	private IEnumerator HideStatistics() {
		// The camera is turned back on first so the menu is visible behind the panel as it slides
		// away.
		mainCamera.enabled = true;

		float statisticsShowLerpValue = 1f;

		// Mirrors ShowStatistics from 1 down to 0, then clamps to 0 and hides the curtain image.
		while (statisticsShowLerpValue > 0) {
			statistics.rectTransform.anchoredPosition = Vector2.Lerp(statistics.hiddenPosition, statistics.shownPosition, statisticsShowLerpValue);
			statistics.statisticsData.rectTransform.anchoredPosition = Vector2.Lerp(statistics.statisticsData.hiddenPosition, statistics.statisticsData.shownPosition, statisticsShowLerpValue);
			curtain.canvasGroup.alpha = Mathf.Lerp(curtain.startAlpha, curtain.endAlpha, statisticsShowLerpValue);

			statisticsShowLerpValue -= Constants.statisticsShowLerpSpeed * Time.deltaTime;
			yield return 0;
		}

		if (statisticsShowLerpValue < 0)
			statisticsShowLerpValue = 0;
		statistics.rectTransform.anchoredPosition = Vector2.Lerp(statistics.hiddenPosition, statistics.shownPosition, statisticsShowLerpValue);
		statistics.statisticsData.rectTransform.anchoredPosition = Vector2.Lerp(statistics.statisticsData.hiddenPosition, statistics.statisticsData.shownPosition, statisticsShowLerpValue);
		curtain.canvasGroup.alpha = Mathf.Lerp(curtain.startAlpha, curtain.endAlpha, statisticsShowLerpValue);

		curtain.image.enabled = false;

		showStatistics = false;
	}

	/// <summary>
	/// Sets the flag that Update and Escape use and plays the level select animation.
	/// </summary>
	public void levelSelectShow() {
		showLevelSelect = true;
		mainCanvas.anim.SetTrigger("ShowLevelSelect");

		// animateSignpostIn places both signposts, so checkSignpost is called again afterwards to
		// move the left one out on stage 0 or the right one out on stage 3.
		checkSignpost (-1, levelSelectParent.snapScript.currentPanel);
		animateSignpostIn ();
		checkSignpost (-1, levelSelectParent.snapScript.currentPanel);
	}

	/// <summary>
	/// Handles whichever of level select or tutorial is open; with neither open it does nothing.
	/// </summary>
	public void homeShow() {
		if (showLevelSelect) {
			mainCanvas.anim.SetTrigger("ShowHome");
			showLevelSelect = false;

			animateSignpostOut ();
		} else if (showTutorial) {
			mainCanvas.anim.SetTrigger("ShowHome");
			tutorialScript.tutorialHide();
			showTutorial = false;
		}
	}

	public void tutorialShow() {
		// Resets the tutorial content's horizontal position to 0 each time it opens; the vertical
		// position is kept.
		Vector2 position = tutorialContent.rectTransform.anchoredPosition;
		position.x = 0f;
		tutorialContent.rectTransform.anchoredPosition = position;

		showTutorial = true;
		mainCanvas.anim.SetTrigger("ShowTutorial");
		tutorialScript.tutorialShow();
	}

	/// <summary>
	/// Tilts the background in proportion to the strip's scroll: moving one full canvas width left
	/// turns it by Constants.themeRotationValue degrees, since -(-w) / (w / k) = k.
	/// </summary>
	private void updateThemeRotation() {
		rotationValue = -1f * (levelSelectParent.rectTransform.anchoredPosition.x / (mainCanvas.rectTransform.sizeDelta.x / Constants.themeRotationValue));
		Vector3 eulerAngles = themeBackground.rotation.eulerAngles;
		eulerAngles.z = rotationValue;
		themeBackground.rotation = Quaternion.Euler(eulerAngles);
	}

	/// <summary>
	/// CREDITS
	/// </summary>
	public void creditsShow() {
		// Set before the coroutine so Update stops driving the settings buttons and Escape routes
		// to creditsHide.
		showCredits = true;

		creditsRollingLerpValue = 0;
		StartCoroutine(ShowCredits());
	}

	/// <summary>
	/// Over about one second (lerpSpeed 1) it moves the main camera down 7.2 world units while the
	/// title, play button, start buttons and support buttons move up by the same amount.
	/// </summary>
	private IEnumerator ShowCredits() {
		Vector3 mainCameraInitialPosition = mainCamera.transform.position;
		Vector3 mainCameraTargetPosition = new Vector3 (mainCameraInitialPosition.x, mainCameraInitialPosition.y - 7.2f, mainCameraInitialPosition.z);

		Vector3 titleInitialPosition = title.transform.position;
		Vector3 titleTargetPosition = new Vector3 (titleInitialPosition.x, titleInitialPosition.y + 7.2f, titleInitialPosition.z);

		Vector3 playButtonInitialPosition = playButton.gameObject.transform.position;
		Vector3 playButtonTargetPosition = new Vector3 (playButton.gameObject.transform.position.x, playButton.gameObject.transform.position.y + 7.2f, playButton.gameObject.transform.position.z);

		Vector3[] startButtonInitialPosition = new Vector3[startButtons.Length];
		Vector3[] startButtonTargetPosition = new Vector3[startButtons.Length];
		Vector3[] supportButtonInitialPosition = new Vector3[supportButtons.Length];
		Vector3[] supportButtonTargetPosition = new Vector3[supportButtons.Length];

		for (int i = 0; i < startButtons.Length; i++) {
			startButtonInitialPosition [i] = startButtons[i].gameObject.transform.position;
			startButtonTargetPosition [i] = new Vector3 (startButtonInitialPosition [i].x, startButtonInitialPosition [i].y + 7.2f, startButtonInitialPosition [i].z);
		}

		for (int i = 0; i < supportButtons.Length; i++) {
			// Support buttons are switched on before their positions are read, so they travel with
			// the rest.
			supportButtons [i].gameObject.SetActive (true);
			supportButtonInitialPosition [i] = supportButtons [i].gameObject.transform.position;
			supportButtonTargetPosition [i] = new Vector3 (supportButtonInitialPosition [i].x, supportButtonInitialPosition [i].y + 7.2f, supportButtonInitialPosition [i].z);
		}

		// The canvas animator is turned off so it cannot overwrite the positions set by hand
		// below; HideCredits turns it back on at the end.
		mainCanvas.anim.enabled = false;

		float lerpValue = 0f;
		float lerpSpeed = 1f;
		while (lerpValue < 1) {
			// lerpValue is raised before use and can pass 1 on the last frame; Vector3.Lerp clamps
			// t, so nothing moves past its target.
			lerpValue += lerpSpeed * Time.deltaTime;
			mainCamera.transform.position = Vector3.Lerp(mainCameraInitialPosition, mainCameraTargetPosition, lerpValue);
			title.transform.position = Vector3.Lerp(titleInitialPosition, titleTargetPosition, lerpValue);
			playButton.gameObject.transform.position = Vector3.Lerp(playButtonInitialPosition, playButtonTargetPosition, lerpValue);
			for (int i = 0; i < startButtons.Length; i++) {
				startButtons[i].gameObject.transform.position = Vector3.Lerp(startButtonInitialPosition[i], startButtonTargetPosition[i], lerpValue);
			}
			for (int i = 0; i < supportButtons.Length; i++) {
				supportButtons[i].gameObject.transform.position = Vector3.Lerp(supportButtonInitialPosition[i], supportButtonTargetPosition[i], lerpValue);
			}
			yield return 0;
		}

		for (int i = 0; i < startButtons.Length; i++) {
			// Start buttons are switched off once moved away; HideCredits switches them on again
			// before moving them back.
			startButtons [i].gameObject.SetActive (false);
			startButtonInitialPosition [i] = startButtons[i].gameObject.transform.position;
			startButtonTargetPosition [i] = new Vector3 (startButtonInitialPosition [i].x, startButtonInitialPosition [i].y + 7.2f, startButtonInitialPosition [i].z);
		}

		// The credits exit group accepts input only now, and the roll in Update starts from here.
		creditsExit.blocksRaycasts = true;
		creditsExit.interactable = true;
		creditsRolling = true;
	}

	public void creditsHide() {
		// Acts only while the roll runs, so repeated Escape presses during the hide are ignored;
		// showCredits stays true until HideCredits ends.
		if (creditsRolling) {
			creditsRolling = false;
			// Both coroutines start together: the fade takes about a quarter second while the
			// slide back takes about one second.
			StartCoroutine(HideCredits());
			StartCoroutine(FadeOutCredits());
		}
	}

	/// <summary>
	/// Reverses ShowCredits from wherever things stand, moving the camera up and the menu elements
	/// down 7.2 world units, and the credits down 720 UI units from their current roll position.
	/// </summary>
	private IEnumerator HideCredits() {
		Vector3 mainCameraInitialPosition = mainCamera.transform.position;
		Vector3 mainCameraTargetPosition = new Vector3 (mainCameraInitialPosition.x, mainCameraInitialPosition.y + 7.2f, mainCameraInitialPosition.z);

		Vector3 titleInitialPosition = title.transform.position;
		Vector3 titleTargetPosition = new Vector3 (titleInitialPosition.x, titleInitialPosition.y - 7.2f, titleInitialPosition.z);

		Vector3 playButtonInitialPosition = playButton.gameObject.transform.position;
		Vector3 playButtonTargetPosition = new Vector3 (playButton.gameObject.transform.position.x, playButton.gameObject.transform.position.y - 7.2f, playButton.gameObject.transform.position.z);

		Vector3[] startButtonInitialPosition = new Vector3[startButtons.Length];
		Vector3[] startButtonTargetPosition = new Vector3[startButtons.Length];
		Vector3[] supportButtonInitialPosition = new Vector3[supportButtons.Length];
		Vector3[] supportButtonTargetPosition = new Vector3[supportButtons.Length];

		Vector2 creditsInitialPosition = credits.rectTransform.anchoredPosition;
		Vector2 creditsTargetPosition = new Vector2 (credits.rectTransform.anchoredPosition.x, credits.rectTransform.anchoredPosition.y - 720f);

		for (int i = 0; i < startButtons.Length; i++) {
			// Start buttons are reactivated before their positions are read, since ShowCredits
			// left them inactive.
			startButtons [i].gameObject.SetActive (true);
			startButtonInitialPosition [i] = startButtons[i].gameObject.transform.position;
			startButtonTargetPosition [i] = new Vector3 (startButtonInitialPosition [i].x, startButtonInitialPosition [i].y - 7.2f, startButtonInitialPosition [i].z);
		}

		for (int i = 0; i < supportButtons.Length; i++) {
			supportButtonInitialPosition [i] = supportButtons[i].gameObject.transform.position;
			supportButtonTargetPosition [i] = new Vector3 (supportButtonInitialPosition [i].x, supportButtonInitialPosition [i].y - 7.2f, supportButtonInitialPosition [i].z);
		}

		float lerpValue = 0f;
		float lerpSpeed = 1f;
		while (lerpValue < 1) {
			lerpValue += lerpSpeed * Time.deltaTime;
			mainCamera.transform.position = Vector3.Lerp(mainCameraInitialPosition, mainCameraTargetPosition, lerpValue);
			title.transform.position = Vector3.Lerp(titleInitialPosition, titleTargetPosition, lerpValue);
			playButton.gameObject.transform.position = Vector3.Lerp(playButtonInitialPosition, playButtonTargetPosition, lerpValue);
			credits.rectTransform.anchoredPosition = Vector2.Lerp(creditsInitialPosition, creditsTargetPosition, lerpValue);
			for (int i = 0; i < startButtons.Length; i++) {
				startButtons[i].gameObject.transform.position = Vector3.Lerp(startButtonInitialPosition[i], startButtonTargetPosition[i], lerpValue);
			}
			for (int i = 0; i < supportButtons.Length; i++) {
				supportButtons[i].gameObject.transform.position = Vector3.Lerp(supportButtonInitialPosition[i], supportButtonTargetPosition[i], lerpValue);
			}
			yield return 0;
		}

		// Support buttons are hidden again only after they have moved back.
		for (int i = 0; i < supportButtons.Length; i++) {
			supportButtons[i].gameObject.SetActive (false);
		}

		// The credits are reset to their start position and full opacity, so the next creditsShow
		// begins the roll visibly from the bottom.
		credits.rectTransform.anchoredPosition = credits.hiddenDownPosition;
		credits.canvasGroup.alpha = 1;

		creditsExit.blocksRaycasts = false;
		creditsExit.interactable = false;

		// Cleared last, so Update resumes driving the settings buttons only after the buttons are
		// home.
		showCredits = false;
		mainCanvas.anim.enabled = true;
	}

	/// <summary>
	/// Fades the credits from 1 to 0 at four units per second, about 0.25 seconds; HideCredits
	/// restores the alpha to 1 when it ends.
	/// </summary>
	private IEnumerator FadeOutCredits() {
		float creditsInitialAlpha = 1;
		float creditsTargetAlpha = 0;

		float lerpValue = 0f;
		float lerpSpeed = 4f;
		while (lerpValue < 1) {
			lerpValue += lerpSpeed * Time.deltaTime;
			credits.canvasGroup.alpha = Mathf.Lerp(creditsInitialAlpha, creditsTargetAlpha, lerpValue);
			yield return 0;
		}
	}

	/// <summary>
	/// LEVEL SELECT
	/// </summary>
	public void goToLevel(int sceneIndex) {
		// Level buttons pass a zero-based index and the scene index is that plus 3, so level 0
		// loads scene 3.
		sceneTransitionScript.fadeOut(sceneIndex + 3);
	}

	/// <summary>
	/// Explore on facebook.
	/// </summary>
	public void openFacebookPage() {
		// Opens the external page and sends the explore achievement each time; the Twitter method
		// does the same.
		Application.OpenURL("https://facebook.com/ExampleGamePage");

		GPGSScript.unlockAchievement ("YOUR_ACHIEVEMENT_EXPLORE_ID");
	}

	/// <summary>
	/// Explore on twitter.
	/// </summary>
	public void openTwitterPage() {
		Application.OpenURL("https://twitter.com/ExampleGamePage");

		GPGSScript.unlockAchievement("YOUR_ACHIEVEMENT_EXPLORE_ID");
	}

	/// <summary>
	/// Rate Lop Survival on Play Store.
	/// </summary>
	public void rateGame() {
		Application.OpenURL("http://market.android.com/details?id=com.example.lopsurvival");
	}

	/// <summary>
	/// Show achievements in GPGS.
	/// </summary>
	public void showAchievements() {
		// Shows the achievements UI directly when signed in; otherwise it signs in first and shows
		// it only if that succeeds.
		if (Social.localUser.authenticated)
			Social.ShowAchievementsUI ();
		else
			authenticate (true);
	}
		
	/// <summary>
	/// GPGS SDK authenticate.
	/// </summary>
	/// <param name="showAchievements">If set to <c>true</c> will do action Show achievements after successful authentication.</param>
	private void authenticate(bool showAchievements) {
		// The callback runs when authentication completes; on failure nothing is shown.
		Social.localUser.Authenticate((bool success) => {
			if (success && showAchievements) {
				Social.ShowAchievementsUI ();
			}
		});
	}

	#endregion

	#region LevelSelect Checkers

	/// <summary>
	/// Lock levels depending on obtained carrots (or 100% in previous level).
	/// </summary>
	private void checkUnlocked() {
		// Counts every carrot obtained over all levels, three slots per level; this total is
		// compared with each level's carrot threshold below.
		int totalCarrot = 0;
		for (int i = 0; i < Constants.totalLevels; i++) {
			for (int j = 0; j < 3; j++) {
				if (DataScript.playerData.obtainedCarrot[i][j]) {
					totalCarrot++;
				}
			}
		}

		for (int i = 0; i < Constants.totalLevels; i++) {
			// With unlockLevels set, every card is shown unlocked with its percentage and carrots,
			// skipping both rules.
			if (!unlockLevels) {
				int totalWin;
				if (i > 0) {
					// Level i needs a win on level i - 1; a missing entry in totalWin is caught
					// and counted as no wins. Level 0 is never locked by this rule.
					try {
						totalWin = DataScript.playerData.totalWin[i - 1];
					} catch (System.IndexOutOfRangeException) {
						totalWin = 0;
					}
				} else {
					totalWin = 0;
				}

				if (totalWin <= 0 && i > 0) {
					levelSelectParent.levelSelectDetail[i].unlocked.gameObject.SetActive(false);
					levelSelectParent.levelSelectDetail[i].locked.gameObject.SetActive(true);

					// The note uses i, which is the one-based number of the previous level: the
					// card at index 2 asks for level 2, the one at index 1.
					levelSelectParent.levelSelectDetail[i].lockedNote.text = "Get 100% on Level " + i + " to unlock";
					levelSelectParent.levelSelectDetail[i].lockedNote.lineSpacing = 1f;
				} else if (totalCarrot < Constants.carrotsNeeded[i]) {
					levelSelectParent.levelSelectDetail[i].unlocked.gameObject.SetActive(false);
					levelSelectParent.levelSelectDetail[i].locked.gameObject.SetActive(true);

					levelSelectParent.levelSelectDetail[i].lockedNote.text = Constants.carrotsNeeded[i] + " carrots to unlock\n\n" + totalCarrot + " / " + Constants.carrotsNeeded[i];
					levelSelectParent.levelSelectDetail[i].lockedNote.lineSpacing = 0.9f;
				} else {
					levelSelectParent.levelSelectDetail[i].unlocked.gameObject.SetActive(true);
					levelSelectParent.levelSelectDetail[i].locked.gameObject.SetActive(false);

					levelSelectParent.levelSelectDetail[i].percentage.text = DataScript.playerData.percentage[i] + "%";

					// Counts this level's carrots and lights that many carrot images from the
					// first one; which slots were earned does not change which images light.
					int carrot = 0;
					for (int j = 0; j < 3; j++) {
						if (DataScript.playerData.obtainedCarrot[i][j])
							carrot++;
					}
					for (int j = 0; j < carrot; j++) {
						levelSelectParent.levelSelectDetail[i].carrotFront[j].enabled = true;
					}
				}
			} else {
				levelSelectParent.levelSelectDetail[i].unlocked.gameObject.SetActive(true);
				levelSelectParent.levelSelectDetail[i].locked.gameObject.SetActive(false);

				levelSelectParent.levelSelectDetail[i].percentage.text = DataScript.playerData.percentage[i] + "%";

				int carrot = 0;
				for (int j = 0; j < 3; j++) {
					if (DataScript.playerData.obtainedCarrot[i][j])
						carrot++;
				}
				for (int j = 0; j < carrot; j++) {
					levelSelectParent.levelSelectDetail[i].carrotFront[j].enabled = true;
				}
			}	
		}
	}

	#endregion

	#region Sound Effect Methods

	/// <summary>
	/// Play sound effect.
	/// </summary>
	/// <param name="clip">Audio clip to be played.</param>
	public void playSoundEffect(AudioClip clip) {
		// A single AudioSource is reused, so a new effect replaces one still playing.
		if (LopSurvival.soundOn == 0)
			return;
		
		audioSource.clip = clip;
		audioSource.Play();
	}

	#endregion

	#region Coroutines

	/// <summary>
	/// Show exit panel.
	/// </summary>
	private IEnumerator showExitPanel() {
		// Flag is set at once so Escape closes the dialog even while it is still sliding in.
		showExit = true;
		curtain.image.enabled = true;
		// The curtain's sibling index is saved for hideExitPanel, then the curtain and the panel
		// are moved to the end in that order, so the panel draws above the curtain and both above
		// the rest.
		curtainIndex = curtain.gameObject.transform.GetSiblingIndex ();
		curtain.gameObject.transform.SetAsLastSibling ();
		exitPanel.gameObject.transform.SetAsLastSibling ();
		exitPanel.gameObject.SetActive (true);

		// Slides at 2000 units per second toward y 0 and fades the curtain toward 0.5; the loop
		// stops once y is at or below 5, so the panel can stop up to 5 units above 0.
		while (exitPanel.anchoredPosition.y > 5f) {
			exitPanel.anchoredPosition = Vector2.MoveTowards (exitPanel.anchoredPosition, new Vector2 (exitPanel.anchoredPosition.x, 0f), 2000f * Time.deltaTime);
			curtain.canvasGroup.alpha = Mathf.MoveTowards (curtain.canvasGroup.alpha, 0.5f, 2f * Time.deltaTime);
			yield return 0;
		}

		// The curtain blocks clicks on the menu below only after the panel has arrived; clearing
		// the routine field marks that nothing is running.
		curtain.canvasGroup.blocksRaycasts = true;
		exitPanelRoutine = null;
	}

	/// <summary>
	/// Hide exit panel.
	/// </summary>
	private IEnumerator hideExitPanel() {
		// Restores the curtain's saved sibling index before sliding back.
		curtain.gameObject.transform.SetSiblingIndex (curtainIndex);

		// Moves the panel back up to the y recorded in Start and fades the curtain to 0.
		while (exitPanel.anchoredPosition.y < exitInitPosition) {
			exitPanel.anchoredPosition = Vector2.MoveTowards (exitPanel.anchoredPosition, new Vector2 (exitPanel.anchoredPosition.x, exitInitPosition), 2000f * Time.deltaTime);
			curtain.canvasGroup.alpha = Mathf.MoveTowards (curtain.canvasGroup.alpha, 0f, 2f * Time.deltaTime);
			yield return 0;
		}

		// showExit is cleared only once the panel is home, so Escape during the slide goes through
		// exitShow and reverses it.
		curtain.canvasGroup.blocksRaycasts = false;
		curtain.image.enabled = false;
		showExit = false;
		exitPanel.gameObject.SetActive (true);
		exitPanelRoutine = null;
	}

	/// <summary>
	/// Both coroutines set their signpost at once and end on the next frame; there is no tweening.
	/// </summary>
	private void animateSignpostIn() {
		StartCoroutine (leftSignpostIn ());
		StartCoroutine (rightSignpostIn ());
	}

	private IEnumerator leftSignpostIn() {
		// Places the left signpost 120 units in from the left edge at y 145; a 1280-wide canvas
		// gives x = -(640 - 120) = -520, and rightSignpostIn mirrors this to +520.
		Vector2 signEnd = new Vector2 (-1f * (mainCanvas.rectTransform.rect.width / 2 - 120f), 145f);
		leftSignpost.anchoredPosition = signEnd;
		yield return null;
	}

	private IEnumerator rightSignpostIn() {
		Vector2 signEnd = new Vector2 (mainCanvas.rectTransform.rect.width / 2 - 120f, 145f);
		rightSignpost.anchoredPosition = signEnd;
		yield return null;
	}

	private void animateSignpostOut() {
		StartCoroutine (leftSignpostOut ());
		StartCoroutine (rightSignpostOut ());
	}

	private IEnumerator leftSignpostOut() {
		// The out position is the same centred spot below the canvas for both signposts.
		leftSignpost.anchoredPosition = new Vector2 (0f, -100f);
		yield return null;
	}

	private IEnumerator rightSignpostOut() {
		rightSignpost.anchoredPosition = new Vector2 (0f, -100f);
		yield return null;
	}

	#endregion

	#region UI Button Methods

	/// <summary>
	/// Snaps one panel left and disables both signpost buttons so further taps do nothing during
	/// the snap; checkSignpost turns them back on.
	/// </summary>
	public void tapLeftSignpost() {
		StartCoroutine (levelSelectParent.snapScript.snapToPanel (levelSelectParent.snapScript.currentPanel - 1, false));
		leftSignpost.gameObject.GetComponent<Button>().enabled = false;
		rightSignpost.gameObject.GetComponent<Button>().enabled = false;
	}

	public void tapRightSignpost() {
		StartCoroutine (levelSelectParent.snapScript.snapToPanel (levelSelectParent.snapScript.currentPanel + 1, false));
		leftSignpost.gameObject.GetComponent<Button>().enabled = false;
		rightSignpost.gameObject.GetComponent<Button>().enabled = false;
	}

	#endregion

	#region Miscellaneous

	/// <summary>
	/// Sets the signposts for the four stage panels: the left sign names the previous stage and the
	/// right sign the next one. At panel 0 the left sign goes out and at panel 3 the right sign
	/// does.
	/// </summary>
	public void checkSignpost(int prevIndex, int currentIndex) {
		leftSignpost.gameObject.GetComponent<Button>().enabled = true;
		rightSignpost.gameObject.GetComponent<Button>().enabled = true;

		switch (currentIndex) {
		case 0:
			StartCoroutine (leftSignpostOut ());
			rightSignpostText.text = "Sakura Blossom";
			break;
		case 1:
			// A signpost is brought back in only when arriving from the end panel where it was
			// hidden; a prevIndex of -1 never brings one in.
			if (prevIndex == 0) 
				StartCoroutine (leftSignpostIn ());
			leftSignpostText.text = "Tropical Jungle";
			rightSignpostText.text = "Pine Woods";
			break;
		case 2:
			if (prevIndex == 3)
				StartCoroutine (rightSignpostIn ());
			leftSignpostText.text = "Sakura Blossom";
			rightSignpostText.text = "Mystic Forest";
			break;
		case 3:
			StartCoroutine (rightSignpostOut ());
			leftSignpostText.text = "Pine Woods";
			break;
		}
	}

	#endregion

	#region Structs

	/// <summary>
	/// Struct containing Canvas detail.
	/// </summary>
	[System.Serializable]
	public struct Canvas {
		/// <summary>
		/// Fields for the menu canvas; mainCanvas.rectTransform gives the width used for strip
		/// size, panel centring, theme tilt and signpost placement.
		/// </summary>
		public GameObject gameObject;
		public RectTransform rectTransform;
		public Animator anim;
	}

	/// <summary>
	/// Struct containing Credits detail.
	/// </summary>
	[System.Serializable]
	public struct Credits {
		public GameObject gameObject;
		public RectTransform rectTransform;
		public CanvasGroup canvasGroup;
		/// <summary>
		/// The roll in Update moves the credits from hiddenDownPosition to hiddenUpPosition;
		/// HideCredits resets them to hiddenDownPosition.
		/// </summary>
		public Vector2 hiddenDownPosition;
		public Vector2 hiddenUpPosition;
	}

	/// <summary>
	/// Struct containing Curtain detail.
	/// </summary>
	[System.Serializable]
	public struct Curtain {
		public GameObject gameObject;
		public RectTransform rectTransform;
		public Image image;
		public CanvasGroup canvasGroup;
		/// <summary>
		/// ShowStatistics fades the curtain from startAlpha to endAlpha and HideStatistics fades it
		/// back.
		/// </summary>
		public float startAlpha;
		public float endAlpha;
	}

	/// <summary>
	/// Struct containing Level Select detail.
	/// </summary>
	[System.Serializable]
	public struct LevelSelect {
		public GameObject gameObject;
		public RectTransform rectTransform;
		public SnapScript snapScript;
		public ScrollPanelScript scrollPanelScript;
		/// <summary>
		/// Indexed by level from 0 to Constants.totalLevels - 1 in checkUnlocked, so it needs one
		/// entry per level.
		/// </summary>
		public LevelSelectDetail[] levelSelectDetail;
	}

	/// <summary>
	/// Struct containing Level Select's Detail detail.
	/// </summary>
	[System.Serializable]
	public struct LevelSelectDetail {
		public Transform unlocked, locked;
		public Text lockedNote;
		public Text lockedCarrot;
		public Text percentage;
		/// <summary>
		/// checkUnlocked enables up to three of these, one per carrot obtained in the level.
		/// </summary>
		public Image[] carrotFront;
	}

	/// <summary>
	/// Struct containing StartButtons detail.
	/// </summary>
	[System.Serializable]
	public struct StartButtons {
		public GameObject gameObject;
		public RectTransform rectTransform;
		public Image iconImage;
		/// <summary>
		/// Holds whether this button is on; the toggle methods flip it and swap the icon to match.
		/// </summary>
		public bool toggled;
		/// <summary>
		/// Update lerps the settings buttons between these two anchored positions by
		/// settingsToggleLerpValue.
		/// </summary>
		public Vector2 closedPosition;
		public Vector2 openedPosition;
	}

	/// <summary>
	/// Struct containing Statistics detail.
	/// </summary>
	[System.Serializable]
	public struct Statistics {
		public GameObject gameObject;
		public RectTransform rectTransform;
		/// <summary>
		/// The statistics coroutines lerp between these positions, and the data panel uses its own
		/// pair in the same step.
		/// </summary>
		public Vector2 hiddenPosition;
		public Vector2 shownPosition;
		public StatisticsData statisticsData;
	}

	/// <summary>
	/// Struct containing StatisticsData detail.
	/// </summary>
	[System.Serializable]
	public struct StatisticsData {
		public GameObject gameObject;
		public RectTransform rectTransform;
		public Vector2 hiddenPosition;
		public Vector2 shownPosition;
	}

	/// <summary>
	/// Struct containing Title detail.
	/// </summary>
	[System.Serializable]
	public struct Title {
		public GameObject gameObject;
		public Transform transform;
		public Image image;
	}

	/// <summary>
	/// Struct containing Tutorial Content detail.
	/// </summary>
	[System.Serializable]
	public struct TutorialContent {
		public GameObject gameObject;
		public RectTransform rectTransform;
	}

	#endregion
}
