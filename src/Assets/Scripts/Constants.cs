/*
 * Shared static settings filled by initConstants, whose body runs only once thanks to inited.
 * Until then, numbers read 0 and references read null. Music and sound come from PlayerPrefs and
 * read 0 when the keys are absent.
 */
using UnityEngine;

public class Constants {

	public static int music;
	public static int sound; 

	public static int screenWidth;
	public static int screenHeight;

	public static int fps;
	public static int animationFps;

	public static int totalStages;
	public static int totalLevels;
	public static bool inited = false;

	public static float timeScale;
	public static float lopStartPosition;
	public static float lopProgressMaxWidth;
	public static float lopIconStartPosition;
	public static float wolfHandPivot;

	public static float cameraMove;
	public static float cameraForce;
	public static float walkForce;
	public static float jumpForce;

	public static float bounceBackForce;
	public static float groundTreshold;
	public static float springForce;

	public static float endPointToHomeX;
	public static float endPointToHomeY;

	public static WaitForSeconds wait1s;
	public static WaitForSeconds wait2s;
	public static WaitForSeconds wait001s;
	public static WaitForSeconds wait01s;
	public static WaitForSeconds wait03s;
	public static WaitForEndOfFrame waitForEndOfFrame;

	public static string fileName;

	public static float startButtonsDistance;
	public static float settingsToggleLerpSpeed;
	public static float statisticsShowLerpSpeed;
	public static float creditsRollingLerpSpeed;
	public static float themeRotationValue;

	public static void initConstants() {
		if (!inited) {
			music = PlayerPrefs.GetInt ("Music");
			sound = PlayerPrefs.GetInt ("Sound");

			fps = 45;
			animationFps = 24;
			totalStages = 4;
			totalLevels = 12;

			timeScale = 1.5f;
			lopStartPosition = -2.5f;
			lopIconStartPosition = -231;
			lopProgressMaxWidth = 398;

			wolfHandPivot = 0.45f;
			cameraMove = 0.72f;
			cameraForce = 2.72f;
			walkForce = 2.72f;
			jumpForce = 8f;

			groundTreshold = 0.3f;
			bounceBackForce = -3.0f;
			// Derived from jumpForce: 1.5 × 8 gives 12.
			springForce = 1.5f * jumpForce;

			endPointToHomeX = 0.1259f;
			endPointToHomeY = 1.4625f;

			// Created once and shared so coroutines can yield the same objects instead of
			// allocating new ones on every wait.
			wait1s = new WaitForSeconds (1f);
			wait2s = new WaitForSeconds (2f);
			wait001s = new WaitForSeconds (0.01f);
			wait01s = new WaitForSeconds (0.1f);
			wait03s = new WaitForSeconds (0.3f);
			waitForEndOfFrame = new WaitForEndOfFrame ();

			// DataScript appends this to Application.persistentDataPath, and adds .tmp for the
			// temporary save file.
			fileName = "/playerData.dat";

			startButtonsDistance = 128;
			settingsToggleLerpSpeed = 8f;
			statisticsShowLerpSpeed = 3f;
			creditsRollingLerpSpeed = 0.02f;
			themeRotationValue = 36.0f;

			inited = true;
		}
	}
		
	/// <summary>
	/// Sized 12 at type initialization, separately from initConstants. Its entries stay 0 unless
	/// set elsewhere, and its length does not follow totalLevels.
	/// </summary>
	public static int[] carrotsNeeded = new int[12];
}
