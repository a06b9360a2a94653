/*
 * Plays the fall-into-hole effect by sliding the mask's alpha texture offset upward, then tells
 * the camera to move to the destination. HoleScript assigns lop and destination before the mask is
 * activated.
 */
using UnityEngine;

public class HoleMaskScript : MonoBehaviour
{
	private SpriteRenderer spriteRender;
	public CameraScript cameraScript;

	private float distance;
	public GameObject destination;
    public GameObject lop;

    private void Start ()
	{
		spriteRender = GetComponent<SpriteRenderer> ();
		StartCoroutine(animateFall ());
	}

    private void Update()
    {
    }

	private System.Collections.IEnumerator animateFall()
	{
		float origin = -0.5f;
		float end = 0.5f;

		distance = Mathf.Abs (lop.transform.position.x - transform.position.x);
		float newX;
		if (lop.transform.position.x > transform.position.x) {
			// Shifts the horizontal offset by half the gap between lop and mask, toward the lop's
			// side. For example, a lop at x 3 and a mask at x 2 give a distance of 1 and a newX of
			// -1.0.
			newX = origin - distance*0.5f;
		} else {
			newX = origin + distance*0.5f;
		}
		lop.GetComponent<LopScript> ().playSoundEffect (11); // hole in

		spriteRender.material.SetTextureOffset("_AlphaTex", new Vector2(newX, origin));

		// The offset rises 1 unit at 2.5 per second, so the wipe takes about 0.4 seconds.
		while (spriteRender.material.GetTextureOffset ("_AlphaTex").y < 0.5) {
			Vector2 alphaTex = spriteRender.material.GetTextureOffset ("_AlphaTex");
			alphaTex.y = Mathf.MoveTowards (alphaTex.y, end, 2.5f * Time.deltaTime);
			spriteRender.material.SetTextureOffset ("_AlphaTex", alphaTex);
			yield return null;
		}

			
		cameraScript.callMoveCoroutine (destination);

	}
}
