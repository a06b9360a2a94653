/*
 * Keeps one music object alive across scene loads and plays or fades its first AudioSource.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class MusicManager : MonoBehaviour
{
	public static MusicManager instance = null;

	public void Awake()
	{
		// A later copy destroys itself, so the first instance wins.
		if (instance == null)
		{
			DontDestroyOnLoad(this);
			instance = this;
		}
		else if (instance != this)
		{
			Destroy(gameObject);
		}
	}

	public static AudioSource getGameMusic() {
		return MusicManager.instance.GetComponents<AudioSource> () [0];
	}

	public static IEnumerator fadeOutMusic(float lerpSpeed) {
		float lerpValue = 0;
		// Lerp clamps its input; at lerpSpeed 0.5 the fade to silence takes about two seconds.
		while (lerpValue < 1) {
			lerpValue += lerpSpeed * Time.deltaTime;
			MusicManager.instance.GetComponents<AudioSource> () [0].volume = Mathf.Lerp (1.0f, 0.0f, lerpValue);
			yield return 0;
		}
	}
		
	public static void playMusic() {
		if (LopSurvival.musicOn == 1) {
			MusicManager.instance.GetComponents<AudioSource> () [0].Play ();
		}
	}
}
