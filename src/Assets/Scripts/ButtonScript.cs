/*
 * A one-shot trigger. When a Player-tagged collider enters before the game ends, it starts the
 * animation, disables the box collider so it cannot fire again, plays sound 13, counts and saves
 * the press, and increments its achievement. callStick deactivates the gate of each stick whose
 * container is activated and activates the rest.
 */
using UnityEngine;

public class ButtonScript : MonoBehaviour {
	private Animator anim;
	public StickContainerScript[] stickContainer; 
	public GlobalScript globalScript;

	void Start () {
		anim = GetComponent<Animator> ();
	}

	void Update () {
	}

	void OnTriggerEnter2D (Collider2D other) {

		if (other.gameObject.CompareTag ("Player") && !globalScript.gameEnd) {
			anim.enabled = true;
			GetComponent<BoxCollider2D> ().enabled = false;

			// The Player-tagged collider may lack a LopScript, so in that case the sound is played
			// through its parent's LopScript.
			if (other.GetComponent<LopScript> () != null) {
				other.GetComponent<LopScript> ().playSoundEffect (13);
			} else {
				other.transform.parent.GetComponent<LopScript> ().playSoundEffect (13);
			}
			DataScript.playerData.buttonPress++;
			GPGSScript.incrementAchievement (GPGSScript.achievement_what_does_this_button_do);
			DataScript.save ();
		}
	}
		
	public void callStick() {
		for(int i = 0; i < stickContainer.Length; i++) {
			if (stickContainer [i].activated == true) {
				stickContainer [i].stick.deactivateGate ();
			} else {
				stickContainer [i].stick.activateGate (false);
			}
		}
	}
}
