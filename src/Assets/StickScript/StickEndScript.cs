using UnityEngine;

public class StickEndScript : MonoBehaviour
{
	private SpriteRenderer sprite;
	// Use this for initialization
	void Start ()
	{
		sprite = GetComponent<SpriteRenderer> ();
		// Hidden at start; this script never shows the sprite again.
		sprite.enabled = false;
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
}
