using UnityEngine;

public class StickContainerScript : MonoBehaviour
{
	public StickScript stick;
	/// <summary>
	/// StickScript reads this at Start and rewrites it on every toggle.
	/// </summary>
	public bool activated;
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
}
