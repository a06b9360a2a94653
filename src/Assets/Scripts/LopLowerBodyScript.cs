/*
 * Handles the lop's lower-body trigger contacts. Ravines end the game with cause 2; traps end it
 * with cause 5 and snap the trap under the lop. Underground zones only update the ravine state on
 * LopScript.
 */
using UnityEngine;

public class LopLowerBodyScript : MonoBehaviour
{
    public GameObject lop;
	public LopScript lopScript;

    // Use this for initialization
	private void Start ()
    {
    }

    // Update is called once per frame
	private void Update ()
    {
    }

	private void OnTriggerEnter2D (Collider2D other)
    {
		// The gameEnd check stops a second lethal trigger from calling gameOver again after the
		// first one.
		if (other.gameObject.CompareTag ("Ravine") && !lopScript.globalScript.gameEnd) {
			lopScript.hitRavine = true;
			lopScript.hitUnderground = false;
			lopScript.playSoundEffect (7); // lop dies

			lopScript.anim.SetBool ("Dead", true);
			lopScript.rb.velocity = new Vector2 (0, lopScript.rb.velocity.y);
            lopScript.globalScript.gameOver(new Vector2(transform.position.x, transform.position.y), 2); // ravine
		} else if (other.gameObject.CompareTag ("Underground")) {
			lopScript.hitRavine = true;
			lopScript.hitUnderground = true;
			// The first underground object entered is remembered, and entering that same object
			// again sets sameRavineObject.
			if (lopScript.ravineObject != null) {
				if (lopScript.ravineObject == other.gameObject) {
					lopScript.sameRavineObject = true;
				}
			} else {
				lopScript.ravineObject = other.gameObject;
			}
			
			// yVelocity records only direction: -1 when falling, and 1 when rising or at rest.
			if (lop.GetComponent<Rigidbody2D>().velocity.y < 0) {
				lopScript.yVelocity = -1;
			} else {
				lopScript.yVelocity = 1;
			}
		} else if (other.gameObject.CompareTag ("Trap") && !lopScript.globalScript.gameEnd) {
            lopScript.globalScript.gameOver(new Vector2(transform.position.x, transform.position.y), 5); // trap
			lop.GetComponent<Rigidbody2D> ().velocity = new  Vector2 (0, 0);
			lopScript.playSoundEffect (8); // caught in trap

			lopScript.anim.SetBool ("Trapped", true);
			Vector3 trapPosition = other.gameObject.transform.position;
			// Only x is copied, so the trap lines up under the lop while keeping its own height.
			trapPosition.x = transform.position.x;
			other.gameObject.transform.position = trapPosition;
			other.gameObject.GetComponent<Animator> ().SetBool ("Activate", true);
        }
    }
}
