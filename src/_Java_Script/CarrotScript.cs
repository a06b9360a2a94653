using UnityEngine;

public class CarrotScript : MonoBehaviour {

	public int carrotIndex;
	// Use this for initialization
	void Start () {
		// Hide this carrot if already obtained on the current level.
		if(DataScript.playerData.obtainedCarrot[GameManagerScript.gameLevel][carrotIndex]){
			gameObject.SetActive (false);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
