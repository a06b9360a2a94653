/*
 * Clears LopScript.hitWall when this collider leaves Ground or Stick, and also when the component
 * is disabled, so the flag cannot stay set.
 */
using UnityEngine;

public class LopBouncerScript : MonoBehaviour {
    public GameObject lop;
	public LopScript lopScript;

	// Use this for initialization
	private void Start () {
	}

	// Update is called once per frame
	private void Update () {
	}

    private void OnCollisionEnter2D(Collision2D other)
    {
    }

    private void OnCollisionStay2D(Collision2D other)
    {
    }

    private void OnCollisionExit2D(Collision2D other)
    {
		if (other.gameObject.CompareTag ("Ground") || other.gameObject.CompareTag ("Stick")) {
			lopScript.hitWall = false;
		} 
    }

	private void OnDisable()
	{
		lopScript.hitWall = false;
	}
}
