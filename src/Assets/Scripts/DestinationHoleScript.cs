/*
 * Shows the lop emerging from a hole. The sprite is hidden on Awake. CameraScript.moveToPosition
 * places the lop here with gravity off and then calls callAnimation, which shows the sprite and
 * runs a pop (when isGround) or a fall. Both scroll the _AlphaTex offset of spriteRender's
 * material with MoveTowards, set the animator's done flag, hide spriteRender, shift the lop and
 * restore gravityScale 2.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DestinationHoleScript : MonoBehaviour {

	public SpriteRenderer spriteRender;
	SpriteRenderer thisSprite;
	public GameObject lop;
	public GlobalScript globalScript;

	public bool isGround;

	Animator animator;

	void Awake () {
		thisSprite = GetComponent<SpriteRenderer> ();
		thisSprite.enabled = false;
	}

	void Start () {
		animator = GetComponent<Animator> ();
	}

	void Update () {

	}

	public void callAnimation() {
		thisSprite.enabled = true;
		spriteRender.enabled = true;
		if (isGround) {
			StartCoroutine (animatePop ());
		} else {
			StartCoroutine (animateFall ());
		}
		lop.GetComponent<LopScript> ().slide = false;
	}

	/// <summary>
	/// Offset y goes from 0.5 down to -0.65 at 2.5 per second (1.15 in about 0.46 s), then back up
	/// to -0.45 at 1.5 per second (about 0.13 s). MoveTowards lands exactly on each target, so both
	/// loops end.
	/// </summary>
	IEnumerator animatePop() {
		float origin = 0.5f;
		float top = -0.65f;
		float end = -0.45f;
		spriteRender.material.SetTextureOffset ("_AlphaTex", new Vector2 (-0.5f, origin));
		lop.GetComponent<LopScript> ().playSoundEffect (12);
		while (spriteRender.material.GetTextureOffset ("_AlphaTex").y > top) {
			Vector2 alphaTex = spriteRender.material.GetTextureOffset ("_AlphaTex");
			alphaTex.y = Mathf.MoveTowards (alphaTex.y, top, 2.5f * Time.deltaTime);
			spriteRender.material.SetTextureOffset ("_AlphaTex", alphaTex);
			yield return null;
		}
		yield return Constants.wait001s;
		animator.SetBool ("done", true);
		while (spriteRender.material.GetTextureOffset ("_AlphaTex").y < end) {
			Vector2 alphaTex = spriteRender.material.GetTextureOffset ("_AlphaTex");
			alphaTex.y = Mathf.MoveTowards (alphaTex.y, end, 1.5f * Time.deltaTime);
			spriteRender.material.SetTextureOffset ("_AlphaTex", alphaTex);
			yield return null;
		}
		spriteRender.enabled = false;
		lop.transform.position += new Vector3 (0f, 0.45f, 0f);
		lop.GetComponent<LopScript> ().lopAppear ();
		// Only this ground path clears globalScript.stopAll and turns on squeeze checks.
		globalScript.stopAll = false;
		lop.GetComponent<LopScript> ().calculateSqueeze = true;
		lop.GetComponent<Rigidbody2D> ().gravityScale = 2;
	}

	/// <summary>
	/// After a 0.1 s wait, the offset rises from -1.5 to -0.5 at 3 per second (about 0.33 s). The
	/// lop is then lowered 0.5 and left airborne with holeDrop set.
	/// </summary>
	IEnumerator animateFall() {
		yield return Constants.wait01s;
		float origin = -1.5f;
		float end = -0.5f;
		spriteRender.material.SetTextureOffset ("_AlphaTex", new Vector2 (-0.5f, origin));
		lop.GetComponent<LopScript> ().playSoundEffect (12);
		while (spriteRender.material.GetTextureOffset ("_AlphaTex").y < end) {
			Vector2 alphaTex = spriteRender.material.GetTextureOffset ("_AlphaTex");
			alphaTex.y = Mathf.MoveTowards (alphaTex.y, end, 3f * Time.deltaTime);
			spriteRender.material.SetTextureOffset ("_AlphaTex", alphaTex);
			yield return null;
		}
		yield return Constants.wait001s;
		animator.SetBool ("done", true);
		spriteRender.enabled = false;
		lop.transform.position -= new Vector3 (0f, 0.5f, 0f);
		lop.GetComponent<LopScript> ().lopAppear ();
		lop.GetComponent<LopScript> ().holeDrop = true;
		lop.GetComponent<LopScript> ().grounded = false;
		lop.GetComponent<Rigidbody2D> ().gravityScale = 2;
	}
}
