/*
 * Plays the comic's looping music on Awake. Update turns three flags raised by ComicScript into
 * actions: enabling the page 2 and page 3 animators, and at the end storing ComicAnimationShown as
 * 1 in PlayerPrefs, starting the Social sign-in and fading out. Each flag is cleared when handled,
 * so each raise acts only once.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using GooglePlayGames;

public class ComicGlobalScript : MonoBehaviour {
	public Animator page1Anim;
	public Animator page2Anim;
	public Animator page3Anim;
	public SceneTransitionScript sceneTransitionScript;

	public bool showPage2;
	public bool showPage3;
	public bool comicDone;

	public AudioClip comicMusic;

	void Awake() {
		MusicManager.getGameMusic ().clip = comicMusic;
		MusicManager.getGameMusic ().loop = true;
		MusicManager.playMusic ();
	}

	void Update() {
		if (showPage2) {
			showPage2 = false;
			page2Anim.enabled = true;
		}

		if (showPage3) {
			showPage3 = false;
			page3Anim.enabled = true;
		}

		if (comicDone) {
			comicDone = false;
            PlayerPrefs.SetInt("ComicAnimationShown", 1);
            authenticate();
            sceneTransitionScript.fadeOut (3);
		}
	}

    void authenticate()
    {
        Social.localUser.Authenticate((bool success) => {
            if (success)
            {
            }
        });
    }

}
