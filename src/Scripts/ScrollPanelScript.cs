using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;

/// <summary>
/// A horizontal drag panel kept within [minX, maxX], with optional inertia after release.
/// </summary>
public class ScrollPanelScript:MonoBehaviour,
	IBeginDragHandler, IDragHandler, IEndDragHandler, IPointerDownHandler {
	Vector2 initPos;
	Vector3 panelPos, inertiaPoint;
	public Camera cam;
	RectTransform rect;
	bool inertia;
	public RectTransform canvas;
	public bool inertiaOn;
	public float minX, maxX, velocity;
	public bool calcVelocity;
	public float cursorDistance;

	// Use this for initialization
	void Start () {
		rect = GetComponent<RectTransform>();
		inertia = false;
		// Waits for the end of the first frame so both rect widths are settled. For example, a
		// canvas of 800 and a panel of 2000 give minX = -1200.
		StartCoroutine(changeMin());
		velocity = 0;
	}

	//Manages calculation of minimum bounds of this scroll panel
	IEnumerator changeMin() {
		yield return new WaitForEndOfFrame();
		minX = canvas.rect.width - rect.rect.width;
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	//Manages on down event onto this scroll panel
	public void OnPointerDown(PointerEventData eventData) {
		// A press stops any running inertia, because inertiaSim checks this flag every frame.
		inertia = false;
		calcVelocity = false;
	}

	//Manages on begin event
	public void OnBeginDrag(PointerEventData eventData) {
		panelPos = GetComponent<RectTransform>().anchoredPosition;
		initPos = eventData.position;
		inertiaPoint = eventData.position;
	}

	//Manages on drag event
	public void OnDrag(PointerEventData data) {
		// diff is the pointer travel since the drag began. The panel moves opposite to it, and y
		// is pinned to 0.
		Vector2 diff = initPos - data.position;
		rect.anchoredPosition = new Vector2(panelPos.x, 0f)
			- new Vector2(diff.x, 0f);
		rect.anchoredPosition = new Vector2(Mathf.Clamp(rect.anchoredPosition.x,
			minX, maxX), rect.anchoredPosition.y);
		// Keeps this event's diff so OnEndDrag can take the last step as the velocity.
		inertiaPoint = diff;
	}

	//Manages on end event
	public void OnEndDrag(PointerEventData eventData) {
		Vector3 diff = initPos - eventData.position;
		cursorDistance = diff.x;
		Vector3 velocityVector = diff - inertiaPoint;
		velocity = velocityVector.x;
		calcVelocity = true;
		if (inertiaOn) {
			inertia = true;
			StartCoroutine(inertiaSim(velocity));
		}
	}

	//Manages inertia calculation when the player drag the scroll panel
	IEnumerator inertiaSim(float vel) {
		// Moves by vel each frame, not scaled by deltaTime, and shrinks it by 1.5 per frame. A vel
		// of 6 moves 6, 4.5, 3 and 1.5, which is 15 in total.
		while (Mathf.Abs(vel) >= 1.5f && inertia) {
			rect.anchoredPosition -= new Vector2(vel, 0f);
			rect.anchoredPosition = new Vector2(Mathf.Clamp(
				rect.anchoredPosition.x, minX, maxX), rect.anchoredPosition.y);
			if (vel > 0) {
				vel -= 1.5f;
			} else {
				vel += 1.5f;
			}
			// Coming within 1 unit of either bound ends the inertia.
			if (rect.anchoredPosition.x <= minX+1f || rect.anchoredPosition.x >=
				maxX-1f) {
				vel = 0f;
			}
			velocity = vel;
			yield return null;
		}
		// Also reached when a press stopped the loop, so velocity always reads 0 afterwards.
		velocity = 0f;
	}

	//Toggles inertia on or off
	public void inertiaToggle(bool stat) {
		inertia = stat;
	}
}
