using UnityEngine;

public class ScrollResolutionScript : MonoBehaviour {
	public Camera subCam;
	public RectTransform mainCanvas, hLine, mainPanel;

	// Use this for initialization
	void Start () {
		//Sets scroll panel resolution
		float xNormalized = (mainPanel.offsetMin.x + hLine.offsetMin.x) /
			mainCanvas.rect.width;
		// Camera viewport rects are normalized to 0..1. Offsets of 100+50 on a 1000-wide canvas
		// give x = 0.15.
		float widthNormalized = hLine.rect.width / mainCanvas.rect.width;
		subCam.rect = new Rect(xNormalized, subCam.rect.y, widthNormalized,
			subCam.rect.height);
	}

	// Update is called once per frame
	void Update () {
		
	}
}
