/*
 * Holds scene and tutorial state in statics shared across scenes. On startup it fills the constant
 * and achievement tables, then loads scene 2 asynchronously if the comic flag is saved, otherwise
 * scene 1.
 */
using UnityEngine;

public class GameManagerScript : MonoBehaviour 
{
	public static int currentScene = 0;
	public static int nextScene;
	public static bool finishedTransition = false;
	public static bool tutorialShowing = false;
	public static bool tutorialHiding = false;
	public static int tutorialTapTimes = 0;
	public static int gameLevel;

	void Awake() {
		Constants.initConstants();
		AchievementData.initAchievementData();
		Application.LoadLevelAsync(PlayerPrefs.HasKey("ComicAnimationShown") ? 2 : 1);
	}

    /// <summary>
    /// Returns true while the tutorial should stay visible. Level 0 needs four taps, levels 3, 6
    /// and 9 need one, and the saved key stops the tutorial from reappearing.
    /// </summary>
    public static bool tutorialTapped() {
        tutorialTapTimes++;
		if (gameLevel == 0) {
			if (tutorialTapTimes >= 4) {
				PlayerPrefs.SetInt ("Tutorial1", 1);
				tutorialHiding = true;
				return false;
			}
		} else {
			if (tutorialTapTimes >= 1) {
				if (gameLevel == 3) {
					PlayerPrefs.SetInt ("Tutorial2", 1);
				} else if (gameLevel == 6) {
					PlayerPrefs.SetInt ("Tutorial3", 1);
				} else if (gameLevel == 9) {
					PlayerPrefs.SetInt ("Tutorial4", 1);
				}
				tutorialHiding = true;
				return false;
			}
		}
		return true;
	}
}
