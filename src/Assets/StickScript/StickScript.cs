/*
 * Drives a stretchable gate. activateGate shows the base cap and sprite and grows the stick's y
 * scale until it reaches the stickEnd marker, then shows the end cap. deactivateGate hides the end
 * cap and shrinks the stick back. Both write the activated flag onto the container, and Start
 * reads it back so an active gate reappears fully extended at once.
 */
using UnityEngine;
using System.Collections;

public class StickScript : MonoBehaviour
{
	public GameObject stickEnd;
	public GameObject startHead;
	public GameObject endHead;
	public bool sideways;
	public StickContainerScript container;
	private bool activated;
	private SpriteRenderer sprite;
	private BoxCollider2D coll;
	private Vector3 originStart;
	private Vector3 originEnd;

	// Use this for initialization
	void Start ()
	{
		sprite = GetComponent<SpriteRenderer> ();
		sprite.enabled = false;
		coll = GetComponent<BoxCollider2D> ();
		startHead.SetActive (false);
		endHead.SetActive (false);
		activated = container.activated;
		if (activated) {
			activateGate (true);
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	public void activateGate (bool instant)
	{
		Vector3 endPoint = stickEnd.transform.position;
		startHead.transform.position = transform.position;
		// The 0.03 cap offset runs along x for sideways sticks and along y otherwise; the -1 y
		// scale flips the start cap.
		if (sideways)
			startHead.transform.position += new Vector3 (-0.03f, 0, 0);
		else
			startHead.transform.position += new Vector3 (0, -0.03f, 0);
		startHead.transform.localScale = new Vector2 (1, -1);
		startHead.SetActive (true);
		sprite.enabled = true;
		activated = true;
		container.activated = true;
		StartCoroutine (stretchStick (endPoint, instant));
	}

	IEnumerator stretchStick (Vector3 endPoint, bool instant)
	{
		coll.enabled = true;
		// The target scale is five times the world distance. A marker 2 units away gives 10, which
		// grows at 50 scale units per second and is reached in about 0.2 s; the loop stops once
		// within 0.1 of it.
		float stickHeight = Vector3.Distance (transform.position, endPoint) * 5;
		if (instant) {
			transform.localScale = new Vector2 (1, stickHeight);
		} else {
			while (Mathf.Abs (transform.localScale.y) < stickHeight - 0.1f) {
				float stretchHeight = Mathf.MoveTowards (transform.localScale.y, stickHeight, Time.deltaTime * 50);
				transform.localScale = new Vector2 (1, stretchHeight);
				yield return null;
			}
		}
		endHead.transform.position = stickEnd.transform.position;
		if (sideways)
			endHead.transform.position += new Vector3 (0.03f, 0, 0);
		else
			endHead.transform.position += new Vector3 (0, 0.03f, 0);
		endHead.transform.localScale = new Vector2 (1, 1);
		endHead.SetActive (true);
		yield return null;
	}

	public void deactivateGate ()
	{
		Vector3 endPoint = stickEnd.transform.position;
		endHead.SetActive (false);
		activated = false;
		container.activated = false;
		StartCoroutine (shrinkStick (endPoint));
	}

	IEnumerator shrinkStick (Vector3 endPoint)
	{
		// The collider turns off before shrinking starts, while stretchStick turns it on before
		// growing.
		coll.enabled = false;
		while (Mathf.Abs (transform.localScale.y) > 0.1f) {
			float stretchHeight = Mathf.MoveTowards (transform.localScale.y, 0, Time.deltaTime * 50);
			transform.localScale = new Vector2 (1, stretchHeight);
			yield return null;
		}
		startHead.SetActive (false);
		sprite.enabled = false;
		yield return null;
	}


}
