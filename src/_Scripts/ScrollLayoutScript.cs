using UnityEngine;
using UnityEngine.UI;

public class ScrollLayoutScript : MonoBehaviour {
	public RectTransform canvas;
	private RectTransform scrollPanel;
	private HorizontalLayoutGroup layout;
	public LayoutElement item;
	private int itemTotal;
	// Use this for initialization
	void Start () {
		scrollPanel = this.GetComponent<RectTransform>();
		layout = this.GetComponent<HorizontalLayoutGroup>();

		//Sets padding
		layout.padding.left = (int)canvas.rect.width/2 - (int)item.minWidth
			/2;

		//Sets spacing, depending on the cases
		if (this.GetComponent<SnapScript>().inStage) {
			layout.spacing = (int)canvas.rect.width/2 - ((int)item.minWidth
				*1/2);
		} else {
			layout.spacing = (int)canvas.rect.width/2 - ((int)item.minWidth
				*3/4);
		}

		//Adjust scroll panel width and height
		itemTotal = transform.childCount;
		// Width is both paddings plus all items plus the gaps between them. The int casts
		// truncate.
		scrollPanel.sizeDelta = new Vector2((layout.padding.left*2) +
			((int)item.minWidth * itemTotal) + (layout.spacing * (itemTotal-1)),
			scrollPanel.sizeDelta.y);
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
