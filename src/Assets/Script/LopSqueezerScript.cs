using UnityEngine;

public class LopSqueezerScript : MonoBehaviour {

	public LopScript lopScript;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// topHit is a single bool, so leaving any Ground collider clears it.
	/// </summary>
	void OnTriggerEnter2D(Collider2D other) {
		if (other.gameObject.CompareTag("Ground")) {
			lopScript.topHit = true;
		}
	}

	void OnTriggerExit2D(Collider2D other) {
		if (other.gameObject.CompareTag("Ground")) {
			lopScript.topHit = false;
		}
	}
}
