/*
 * Detects the lop settling into a hole. On the first qualifying trigger contact it counts and
 * saves the hole entry, halts the lop and the game, starts the hole animation and slides the hole
 * under the lop. It also hands lop and destination to the mask, which startMask then activates.
 */
using UnityEngine;
using System.Collections;

public class HoleScript : MonoBehaviour
{
    public GameObject lop;
    public GameObject destination;
	public GlobalScript globalScript;
	public HoleMaskScript mask;

	private bool firstContact;

	// Use this for initialization
	private void Start ()
	{
		firstContact = true;
	}
	
    private void Update ()
    { 
    }

    private void OnTriggerEnter2D(Collider2D coll)
    { 
		if (coll.gameObject.CompareTag ("Player") && firstContact) {
			// Requires near-zero or downward vertical speed, so a lop passing upward through the
			// trigger is ignored. firstContact keeps this from firing twice.
			if (lop.GetComponent<Rigidbody2D> ().velocity.y <= 0.1f && !globalScript.gameEnd) {
                DataScript.playerData.holeIn++;
                GPGSScript.incrementAchievement("ACHIEVEMENT_ID_PLACEHOLDER");
                DataScript.save();
				lop.GetComponent<Animator> ().SetBool ("Sliding", false);
				firstContact = false;
				globalScript.stopAll = true;
				GetComponent<Animator> ().enabled = true;
				lop.GetComponent<Rigidbody2D> ().velocity = new Vector2 (0f, 0f);
				StartCoroutine (moveHole ());
				mask.lop = lop;
				mask.destination = destination;
			}
        }
    }

	public void startMask()
	{
		mask.gameObject.SetActive (true);
		lop.GetComponent<LopScript> ().lopDisappear ();
	}

	private IEnumerator moveHole()
	{
		float distance = Mathf.Abs (lop.transform.position.x - transform.position.x) / 2;
		// distance is half the x gap and is measured before each step, so the loop stops once the
		// gap falls below 0.02, with the hole moving at 2 units per second.
		while (distance >= 0.01f) {
			distance = Mathf.Abs (lop.transform.position.x - transform.position.x) / 2;
			transform.position = Vector2.MoveTowards (transform.position, new Vector2 (lop.transform.position.x,transform.position.y),  2.0f * Time.deltaTime);
			yield return null;
		}
	}
}
