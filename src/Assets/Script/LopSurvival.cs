/*
 * Holds sound and music switches read from PlayerPrefs, which default to 1 when unset.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LopSurvival : MonoBehaviour {

    public static int soundOn = PlayerPrefs.GetInt("Sound", 1);
    public static int musicOn = PlayerPrefs.GetInt("Music", 1);

    public static void refreshLopSurvival()
    {
        soundOn = PlayerPrefs.GetInt("Sound", 1);
        musicOn = PlayerPrefs.GetInt("Music", 1);
    }
}
