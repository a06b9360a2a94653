/*
 * Holds the local achievement table as two parallel static arrays: index i of achievementTitle
 * names the achievement whose goal count is achievementTarget[i]. initAchievementData sizes both
 * arrays from totalAchievements and fills 42 entries. The arrays are null until it is first
 * called, and each later call builds new arrays rather than adding to the old ones. No instance
 * state is used, even though the class is a MonoBehaviour.
 */
using System.Security.Cryptography;
using UnityEngine;
using UnityEngine.UI;

public class AchievementData : MonoBehaviour {

    /// <summary>
    /// Sets the length of both arrays. It must match the number of indexed entries below: an index
    /// at or past it throws IndexOutOfRangeException, and any slot left unfilled stays null or 0.
    /// </summary>
    public static int totalAchievements;
    public static string[] achievementTitle;
    public static int[] achievementTarget;

    public static void initAchievementData()
	{
		/* ------------------- Change total achievement here -------------------*/
		totalAchievements = 42;
		/* --------------------------------- End -------------------------------*/

		achievementTitle = new string[totalAchievements];
		achievementTarget = new int[totalAchievements];

		/* ------------------- Change achievement title here -------------------*/
		achievementTitle[0] = "Who We Are";
		// Each title line pairs with the target line under it at the same index, so keep the two
		// indices equal when adding or reordering entries.
		achievementTarget [0] = 1;

		achievementTitle[1] = "Supporter";
		achievementTarget [1] = 1;

		achievementTitle[2] = "Show Off";
		achievementTarget [2] = 1;

		achievementTitle[3] = "Burp";
		achievementTarget [3] = 1;

		// The carrot tiers 12, 24 and 36 top out at 36. That is the 12 levels in
		// Constants.totalLevels times the 3 carrot slots each level gets in
		// PlayerData.obtainedCarrot.
		achievementTitle[4] = "Carrot Fan";
		achievementTarget [4] = 12;

		achievementTitle[5] = "Carrot Holic";
		achievementTarget [5] = 24;

		achievementTitle[6] = "Carrot Lord";
		achievementTarget [6] = 36;

		achievementTitle[7] = "First Blood";
		achievementTarget [7] = 1;

		achievementTitle[8] = "Newbie";
		// Newbie, Masochist and Suicidal step 500, 2000, 5000, the same steps used by the Slider
		// and Hopper tiers.
		achievementTarget [8] = 500;

		achievementTitle[9] = "Masochist";
		achievementTarget [9] = 2000;

		achievementTitle[10] = "Suicidal";
		achievementTarget [10] = 5000;

		achievementTitle[11] = "Into The Abyss";
		achievementTarget [11] = 500;

		achievementTitle[12] = "Happy Meal";
		achievementTarget [12] = 500;

		achievementTitle[13] = "Headbang";
		achievementTarget [13] = 500;

		achievementTitle[14] = "It's a Trap";
		achievementTarget [14] = 500;

		achievementTitle[15] = "Butthurt";
		achievementTarget [15] = 500;

		achievementTitle[16] = "Slider";
		achievementTarget [16] = 500;

		achievementTitle[17] = "Pro Slider";
		achievementTarget [17] = 2000;

		achievementTitle[18] = "Master Slider";
		achievementTarget [18] = 5000;

		achievementTitle[19] = "Hopper";
		achievementTarget [19] = 500;

		achievementTitle[20] = "Pro Hopper";
		achievementTarget [20] = 2000;

		achievementTitle[21] = "Master Hopper";
		achievementTarget [21] = 5000;

		achievementTitle[22] = "Enthusiast";
		achievementTarget [22] = 7200;

		achievementTitle[23] = "Addicted";
		achievementTarget [23] = 86400;

		achievementTitle[24] = "Obsessed";
		achievementTarget [24] = 172800;

		achievementTitle[25] = "Welcome Home";
		achievementTarget [25] = 1;

		achievementTitle[26] = "No Place Like Home";
		achievementTarget [26] = 6;

		achievementTitle[27] = "Home Sweet Home";
		achievementTarget [27] = 12;

		achievementTitle[28] = "The Lop Returns";
		achievementTarget [28] = 24;

		achievementTitle[29] = "Sakura Blossom";
		achievementTarget [29] = 1;

		achievementTitle[30] = "Pine Woods";
		achievementTarget [30] = 1;

		achievementTitle[31] = "Mystic Forest";
		achievementTarget [31] = 1;

		achievementTitle[32] = "Persistent";
		achievementTarget [32] = 50;

		achievementTitle[33] = "Never Give Up";
		achievementTarget [33] = 100;

		achievementTitle[34] = "I Will Survive!";
		achievementTarget [34] = 250;

		achievementTitle[35] = "Leap of Faith";
		achievementTarget [35] = 500;

		achievementTitle[36] = "The Lop Descends";
		achievementTarget [36] = 500;

		achievementTitle[37] = "What Does This Button Do?";
		achievementTarget [37] = 500;

		achievementTitle[38] = "Perfectionist I";
		achievementTarget [38] = 1;

		achievementTitle[39] = "Perfectionist II";
		achievementTarget [39] = 1;

		achievementTitle[40] = "Perfectionist III";
		achievementTarget [40] = 1;

		achievementTitle[41] = "Perfectionist IV";
		achievementTarget [41] = 1;
		/* --------------------------------- End -------------------------------*/
	}
}
