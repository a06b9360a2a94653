/*
 * Each frame copies cam's x onto this object, keeping its own y and z.
 */
using UnityEngine;

public class BackgroundScript : MonoBehaviour {
    public GameObject cam;
	private Vector3 cameraPos;

	void Start () {
	}

	void Update () {
		cameraPos = cam.transform.position;

		Vector3 pos = transform.position;
		pos.x = cameraPos.x;
		transform.position = pos;
	}
}
