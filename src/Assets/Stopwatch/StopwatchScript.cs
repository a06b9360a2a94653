using UnityEngine;
using System.Diagnostics;

public class StopwatchScript : MonoBehaviour
{
	Stopwatch stopwatch = new Stopwatch ();
	// Use this for initialization
	void Start ()
	{
		stopwatch.Start ();
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Stops once gameEnd is set, then disables this component's per-frame check.
		if (gameObject.GetComponent<GlobalScript> ().gameEnd) {
			stopwatch.Stop ();
			GetComponent<StopwatchScript> ().enabled = false;
		}
	}
}
