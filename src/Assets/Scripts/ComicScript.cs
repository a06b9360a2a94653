/*
 * Each method only raises a flag that comicGlobalScript acts on in its next Update.
 */
using UnityEngine;

public class ComicScript : MonoBehaviour {
	public ComicGlobalScript comicGlobalScript;

	public void page2Show() {
		comicGlobalScript.showPage2 = true;
	}

	public void page3Show() {
		comicGlobalScript.showPage3 = true;
	}

	public void moveToMenu() {
		comicGlobalScript.comicDone = true;
	}

}
