/*
 * Fills the statistics screen once in Start. For each index below totalColumn it writes the
 * playtime, the death and win counts and the carrot total into the matching Text of each array, so
 * every array must hold at least totalColumn entries.
 */
using UnityEngine;
using UnityEngine.UI;

public class StatisticScript : MonoBehaviour
{
	public Text[] time;
	public Text[] death;
	public Text[] win;
	public Text[] carrot;
	public int totalColumn = 12;

	void Start ()
	{
		for (int i = 0; i < totalColumn; i++) {
			// 3725 seconds gives 1 hour, 2 minutes and 5 seconds, shown as 01:02:05 after the zero
			// padding below.
			int hour = DataScript.playerData.totalPlaytime [i] / 3600;
			int minutes = (DataScript.playerData.totalPlaytime [i] % 3600) / 60;
			int seconds = DataScript.playerData.totalPlaytime [i] % 60;
			time [i].text = string.Empty;
			if (hour < 10) {
				time [i].text += "0";
			}
			time [i].text += hour + ":";
			if (minutes < 10) {
				time [i].text += "0";
			}
			time [i].text += minutes + ":";
			if (seconds < 10) {
				time [i].text += "0";
			}
			time [i].text += seconds;
			death [i].text = string.Empty + DataScript.playerData.totalDeath [i];
			win [i].text = string.Empty + DataScript.playerData.totalWin [i];
			int carrotCounter = 0;
			for (int j = 0; j < DataScript.playerData.obtainedCarrot[i].Length; j++) {
				if (DataScript.playerData.obtainedCarrot [i] [j]) {
					carrotCounter++;
				}
			}
			carrot [i].text = string.Empty + carrotCounter;
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
}
