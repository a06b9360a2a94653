using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// The result screen. It records the outcome, saves, animates the progress bar and handles the
/// retry, next, home and share buttons.
/// </summary>
public class ResultScript : MonoBehaviour {
	public RectTransform lopProgress, lopIconPosition;
	public Text lopPercentage, attemptNo;
	public Sprite[] deathIllustration;
	public GameObject deathIllustrationBackObj, deathIllustrationObj, home;
	public Animator deathIllustrationAnim;
	public GameObject[] carrots;
	public SceneTransitionScript sceneTransitionScript;
	public Image retryNextIcon;
	public AudioSource audioSource, audioSourceButton;
	public AudioClip[] audioClip;
	public Sprite nextSprite;
	public Text deathIllustrationTitle, deathIllustrationDetail;
	public Vector2 lopPosition;
	public int carrotCount, attemptCount, causeOfDeath, secondsPassed, gameLevel;
	public float startPositionY;
	private float percentage, lerpValue, lerpAddition;
	private bool isLoadingLevel;

	// Use this for initialization
	void Start() {
	}

	// Update is called once per frame
	void Update() {}

	public void showResult() {
		//Calculates lop travel distance percentage
		Vector2 homePosition = new Vector2(home.gameObject.transform.position.x -
			Constants.endPointToHomeX, home.gameObject.transform.position.y -
			Constants.endPointToHomeY);
		// This is the fraction of the start-to-home distance covered. Start 100 away and lop 25
		// away gives 0.75.
		percentage = 1.0f - Vector2.Distance(lopPosition, homePosition) /
			Vector2.Distance(
				new Vector2(Constants.lopStartPosition, startPositionY), homePosition);
		if (percentage > 1.0f) {
			percentage = 1.0f;
		}

		// Sets animation for death illustration
		deathIllustrationObj.GetComponent<Image>().sprite = deathIllustration
			[causeOfDeath - 1];
		deathIllustrationObj.GetComponent<Image>().SetNativeSize();
		deathIllustrationAnim.enabled = true;
		deathIllustrationAnim.SetInteger("CauseOfDeath", causeOfDeath);

		// Sets message and scoreboard based on the cause of death
		switch (causeOfDeath) {
			// Cases 1–5 bump a per-cause counter and an achievement. Case 6 only sets text. Case 7
			// means home was reached.
			case 1:
				deathIllustrationTitle.text = "Spike";
				deathIllustrationDetail.text = "Ouch! Spikes are not good for " +
					"your butt, take care!";
				DataScript.playerData.deathSpike++;
				GPGSScript.incrementAchievement("CgkIs7_S05gTEAIQDw");
				break;
			case 2:
				deathIllustrationTitle.text = "Ravine";
				deathIllustrationDetail.text = "Even though Loppie can jump high, " +
					"ravines are just too deep for it!";
				DataScript.playerData.deathRavine++;
				GPGSScript.incrementAchievement("CgkIs7_S05gTEAIQCw");
				break;
			case 3:
				deathIllustrationTitle.text = "Caught by Wolf";
				deathIllustrationDetail.text = "The wicked wolf was always behind " +
					"you. Run as fast as you can to avoid him!";
				DataScript.playerData.deathCaught++;
				GPGSScript.incrementAchievement("CgkIs7_S05gTEAIQDA");
				break;
			case 4:
				deathIllustrationTitle.text = "Squeezed";
				deathIllustrationDetail.text = "Loppie just bumped its head, " +
					"be careful not to stand in narrow spaces!";
				DataScript.playerData.deathSqueezed++;
				GPGSScript.incrementAchievement("CgkIs7_S05gTEAIQDQ");
				break;
			case 5:
				deathIllustrationTitle.text = "Wolf Trap";
				deathIllustrationDetail.text = "The sly wolf didn't hunt you " +
					"without preparations, remember the location of its traps " +
					"and avoid them!";
				DataScript.playerData.deathTrap++;
				GPGSScript.incrementAchievement("CgkIs7_S05gTEAIQDg");
				break;
			case 6:
				deathIllustrationTitle.text = "Arrow";
				deathIllustrationDetail.text = "With the speed of technology " +
					"growth, the wolf can now make arrows! Don't let him outsmart you!";
				break;
			case 7:
				deathIllustrationTitle.text = "Home";
				deathIllustrationDetail.text = "Yeay! Loppie went home safely! " +
					"It can now enjoy the fruit of its hard work.";
				// RetryNextBtnPress compares against this sprite to tell Next from Retry.
				retryNextIcon.sprite = nextSprite;
				retryNextIcon.rectTransform.anchoredPosition = new Vector2(10f, 0f);
				break;
		}

		if (causeOfDeath != 7) {
			DataScript.playerData.totalDeath[GameManagerScript.gameLevel]++;
			GPGSScript.unlockAchievement("CgkIs7_S05gTEAIQBw");
			GPGSScript.incrementAchievement("CgkIs7_S05gTEAIQCA");
			GPGSScript.incrementAchievement("CgkIs7_S05gTEAIQCQ");
			GPGSScript.incrementAchievement("CgkIs7_S05gTEAIQCg");
		} else {
			DataScript.playerData.totalWin[GameManagerScript.gameLevel]++;
			GPGSScript.unlockAchievement("CgkIs7_S05gTEAIQGQ");
			GPGSScript.incrementAchievement("CgkIs7_S05gTEAIQGg");
			GPGSScript.incrementAchievement("CgkIs7_S05gTEAIQGw");
			GPGSScript.incrementAchievement("CgkIs7_S05gTEAIQHA");
		}
		DataScript.playerData.totalPlaytime[GameManagerScript.gameLevel] +=
			secondsPassed;

		//Updates the lop percentage
		int roundedPercentage = (int)Mathf.Round(percentage * 100);
		// The best percentage per level is only ever raised.
		if (DataScript.playerData.percentage[GameManagerScript.gameLevel]
		    < roundedPercentage) {
			DataScript.playerData.percentage[GameManagerScript.gameLevel] =
				roundedPercentage;
		} if (DataScript.playerData.lastLevel < gameLevel) {
			// This is a separate if, not else-if, so it runs whether or not the percentage
			// improved.
			DataScript.playerData.lastLevel = gameLevel;
		}
		attemptNo.text = "#" + attemptCount;

		//Displays collected carrot on the result scene
		for (int i = 0; i < carrotCount; i++) {
			// carrots needs at least carrotCount entries.
			carrots[i].SetActive(true);
		}

		//Saves data
		DataScript.save();

		//Starts Lop Progress animation
		StartCoroutine(ShowLopProgress());

		//Checks for achievements to be unlocked or increment
		int totalLevelsCompleted = 0, totalLevelsWin = 0, totalPlaytime = 0,
		totalCarrotCollected = 0;
		// Each stage holds three levels: stage i covers levels 3i..3i+2. totalCarrotCollected
		// keeps running across stages, so it is compared cumulatively.
		for (int i = 0; i < Constants.totalStages; i++) {
			int levelsCompleted = 0;
			// Reset per stage, so the check below needs all three levels of this stage to be won.
			totalLevelsWin = 0;
			for (int j = 0 + (i * 3); j < 3 + (i * 3); j++) {
				int obtainedCarrotSingleLevel = 0;
				for (int k = 0; k < 3; k++) {
					if (DataScript.playerData.obtainedCarrot[j][k]) {
						obtainedCarrotSingleLevel++;
					}
				}
				totalCarrotCollected += obtainedCarrotSingleLevel;
				if (DataScript.playerData.totalWin[j] > 0) {
					totalLevelsWin++;
					if (obtainedCarrotSingleLevel >= 3) {
						// A level counts as completed only when it is won and all three of its
						// carrots are collected.
						levelsCompleted++;
					}
				}
				totalPlaytime += DataScript.playerData.totalPlaytime[j];
			}
			if (levelsCompleted >= 3) {
				totalLevelsCompleted++;
			}
			if (totalCarrotCollected >= Constants.carrotsNeeded[i * 3] &&
			    totalLevelsWin >= 3) {
				// Stage 0 unlocks nothing here.
				if (i == 3) {
					GPGSScript.unlockAchievement("CgkIs7_S05gTEAIQHw");
				} else if (i == 2) {
					GPGSScript.unlockAchievement("CgkIs7_S05gTEAIQHg");
				} else if (i == 1) {
					GPGSScript.unlockAchievement("CgkIs7_S05gTEAIQHQ");
				}
			}
		}
		
		// Read as seconds, these are 2, 24 and 48 hours. Only the highest tier reached is unlocked
		// in a call.
		if (totalPlaytime >= 172800) {
			GPGSScript.unlockAchievement("CgkIs7_S05gTEAIQGA");
		} else if (totalPlaytime >= 86400) {
			GPGSScript.unlockAchievement("CgkIs7_S05gTEAIQFw");
		} else if (totalPlaytime >= 7200) {
			GPGSScript.unlockAchievement("CgkIs7_S05gTEAIQFg");
		}
		
		// Same pattern: only the top tier reached is unlocked.
		if (totalLevelsCompleted >= 4) {
			GPGSScript.unlockAchievement("CgkIs7_S05gTEAIQKQ");
		} else if (totalLevelsCompleted >= 3) {
			GPGSScript.unlockAchievement("CgkIs7_S05gTEAIQKA");
		} else if (totalLevelsCompleted >= 2) {
			GPGSScript.unlockAchievement("CgkIs7_S05gTEAIQJw");
		} else if (totalLevelsCompleted >= 1) {
			GPGSScript.unlockAchievement("CgkIs7_S05gTEAIQJg");
		}
		
		if (attemptCount >= 250) {
			GPGSScript.unlockAchievement("CgkIs7_S05gTEAIQIg");
		} else if (attemptCount >= 100) {
			GPGSScript.unlockAchievement("CgkIs7_S05gTEAIQIQ");
		} else if (attemptCount >= 50) {
			GPGSScript.unlockAchievement("CgkIs7_S05gTEAIQIA");
		}
	}

	//Manages Lop Progress animation, shows the travel distance percentage gained
	IEnumerator ShowLopProgress() {
		yield return Constants.wait1s;

		float lopProgressWidth = Mathf.Round(percentage *
			Constants.lopProgressMaxWidth);
		// Starting at -0.05 makes the first frame show 0. Rounding to two decimals keeps the 0.05
		// steps exact, so it reaches 1 after 21 frames.
		lerpValue = -0.05f;
		lerpAddition = 0.05f;
		float percent = 0f;

		//Plays different sound effect depending on the result
		if (causeOfDeath != 7) {
			playSoundEffect(1);
		} else {
			playSoundEffect(2);
		}

		while (lerpValue < 1f) {
			//Overcomes Mathf.Lerp floating point error
			lerpValue = (float) System.Math.Round(
				lerpValue + lerpAddition, 2);
			//Constraints lerpValue between 0 and 1
			if (lerpValue > 1f) {
				lerpValue = 1f;
			}

			//Updates progress bar length
			float width = Mathf.Lerp(0f, lopProgressWidth, lerpValue);
			Vector2 sizeDelta = lopProgress.sizeDelta;
			sizeDelta.x = width;
			lopProgress.sizeDelta = sizeDelta;

			//Updates progress bar lop icon position
			Vector3 position = lopIconPosition.transform.localPosition;
			// The icon follows the bar's right edge.
			position.x = Constants.lopIconStartPosition + width;
			lopIconPosition.transform.localPosition = position;
			
			//Updates progress bar percentage text
			percent = Mathf.Round(lerpValue * percentage * 100);
			lopPercentage.text = (int)percent + "%";
			yield return 0;
		}
		// At 100% this snaps to the full width, because lopProgressWidth was rounded.
		if (percent >= 100f) {
			Vector2 sizeDelta = lopProgress.sizeDelta;
			sizeDelta.x = Constants.lopProgressMaxWidth;
			lopProgress.sizeDelta = sizeDelta;
			Vector3 position = lopIconPosition.transform.localPosition;
			position.x = Constants.lopIconStartPosition + Constants.lopProgressMaxWidth;
			lopIconPosition.transform.localPosition = position;
		}
	}

	//Manages Retry and Next button
	public void RetryNextBtnPress() {
		// Blocks repeated presses. It is never cleared here because a scene load replaces this
		// object.
		if (!isLoadingLevel) {
			isLoadingLevel = true;
			//If Next button is pressed
			if (retryNextIcon.sprite == nextSprite) {
				//Checks if the player have enough carrots to unlock next stage
				int obtainedCarrot = 0;
				// Counts carrots across every level, not just this stage.
				for (int levelNum = 0; levelNum < Constants.totalLevels; levelNum++) {
					for (int i = 0; i < 3; i++) {
						if (DataScript.playerData.obtainedCarrot[levelNum][i]) {
							obtainedCarrot++;
						}
					}
				}

				//Makes sure 'startAnimation' PlayerPrefs is set to the minimum
				//value if it is not set already
				if (!PlayerPrefs.HasKey("startAnimation")) {
					PlayerPrefs.SetInt("startAnimation", 0);
				}

				//If stuck in Multiple Exit and try to go back, the game
				//will crash due to obstructed method from being called and
				//the referenced registry gets diposed, this will prevent
				//it from doing so
				DataScript.attempts = 0;

				//If last level in the last stage is beated, returns
				//the player to the home scene to see the growth
				if (gameLevel == 11) {
					HomeBtnPress();
				}
				//If all requirement to move to the next level is cleared
				//and the next stage has not yet unlocked, this will show
				//a stage unlocked notification on the level select scene
				else if (obtainedCarrot >= Constants.carrotsNeeded[
					gameLevel + 1] &&
					PlayerPrefs.GetInt("startAnimation") >=
					(gameLevel + 1) / 3) {
					// Taken only when enough carrots are held and startAnimation already reaches
					// the next stage index, for example level 5 gives (5+1)/3 = 2.
					sceneTransitionScript.fadeOut(Application.loadedLevel + 1);
				}
				//Goes to the level select scene and the level will immediately be
				//selected with each progression animation of the tree skipped
				else {
					DataScript.instantShowLevel = true;
					DataScript.startTransitionEnd = (gameLevel +
						1) / 3;
					// Scene 3 is also the target of HomeBtnPress.
					sceneTransitionScript.fadeOut(3);
				}
			}
			//If Retry button is pressed, calls ResetLevel coroutine
			else {
				StartCoroutine(ResetLevel());
			}
		}
	}

	//Manages Facebook button
	public void FacebookBtnPress() {
		Application.OpenURL("https://www.facebook.com/dialog/feed?" +
			"app_id=YOUR_FACEBOOK_APP_ID&display=touch" +
			"&redirect_uri=https%3A%2F%2Fwww.facebook.com" +
			"&link=https%3A%2F%2Fplay.google.com%2Fstore%2Fapps%2Fdetails?id=" +
			"com.zentalin.lopsurvival&picture=https%3A%2F%2Fvorsz.com" +
			"%2FGame_Logo%2Flopsurvival.png&name=Lop+Survival" +
			"&caption=Help+Loppie+find+its+way+home" +
			"&description=I+just+got+" +
			(int)Mathf.Round(percentage * 100) + "+percent+on+Level+" +
			(gameLevel + 1));
		GPGSScript.unlockAchievement("CgkIs7_S05gTEAIQAg");
	}

	//Manages Twitter button
	public void TwitterBtnPress() {
		// The level is shown 1-based and the percentage rounded to a whole number.
		Application.OpenURL("https://www.twitter.com/intent/tweet?text=I%20" +
			"just%20got%20" + (int)Mathf.Round(percentage * 100) +
			"%20percent%20on%20Level%20" + (gameLevel + 1) +
			",%20come%20join%20me%20at%20%23LopSurvival%20here%3A&url=" +
			"http%3A%2F%2Fplay.google.com%2Fstore%2Fapps%2Fdetails?id=com." +
			"zentalin.lopsurvival");
		GPGSScript.unlockAchievement("CgkIs7_S05gTEAIQAg");
	}

	//Reset the level, this is to avoid fade in animation is shown on the Stage
	//scene when 'Retry' button is pressed
	IEnumerator ResetLevel() {
		yield return Constants.wait03s;
		// Reloads the current scene directly, without fadeOut.
		Application.LoadLevelAsync(Application.loadedLevel);
	}

	//Manages Death Illustration information panel
	public void showDeathInfo() {
		playSoundEffect(3);
		// The animator is enabled on the first show and left enabled.
		deathIllustrationBackObj.GetComponent<Animator>().enabled = true;
		deathIllustrationBackObj.GetComponent<Animator>().SetBool("ShowInfo",
			true);
	}
	public void hideDeathInfo() {
		playSoundEffect(3);
		deathIllustrationBackObj.GetComponent<Animator>().SetBool("ShowInfo",
			false);
	}

	//Manages Home button
	public void HomeBtnPress() {
		//If stuck in Multiple Exit and try to go back, the game
		//will crash due to obstructed method from being called and
		//the referenced registry gets diposed, this will prevent
		//it from doing so
		DataScript.attempts = 0;

		DataScript.instantShowHome = true;
		// Integer division gives the stage index, for example level 7 gives 2.
		DataScript.startTransitionEnd = gameLevel / 3;
		sceneTransitionScript.fadeOut(3);
	}

	//Plays sound effect if none is playing already
	public void playSoundEffect(int i) {
		if (LopSurvival.soundOn == 0) {
			return;
		}
		// A clip already playing is never interrupted, so the new request is dropped.
		if (!audioSource.isPlaying) {
			audioSource.clip = audioClip[i];
			audioSource.Play();
		}
	}
	public void playSoundEffect(AudioClip audioClip) {
		if (LopSurvival.soundOn == 0) {
			return;
		}
		if (!audioSource.isPlaying) {
			audioSource.clip = audioClip;
			audioSource.Play();
		}
	}
	public void playSoundEffectButton(AudioClip audioClip) {
		if (LopSurvival.soundOn == 0) {
			return;
		}
		if (!audioSourceButton.isPlaying) {
			audioSourceButton.clip = audioClip;
			audioSourceButton.Play();
		}
	}
}
