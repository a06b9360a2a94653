/*
 * Reports player achievements through the platform's Social API, and only while the local user is
 * authenticated; otherwise each call returns without reporting. Progressive achievements get a
 * whole-number percentage by dividing a saved counter in DataScript.playerData by a target from
 * AchievementData.achievementTarget. Once that percentage reaches 100, the achievement is sent as
 * a full unlock instead of a progress value.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.GameCenter;

public class GameCenterScript : MonoBehaviour 
{
	/// <summary>
	/// These achievement identifiers are passed unchanged to the reporting calls. They are const so
	/// the switch statements below can use them as case labels.
	/// </summary>
	public const string achievement_carrot_fan = "carrotfan";
	public const string achievement_carrot_lord = "carrotlord";
	public const string achievement_welcome_home = "welcomehome";
	public const string achievement_headbang = "headbang";
	public const string achievement_show_off = "showoff";
	public const string achievement_hopper = "hopper";
	public const string achievement_the_lop_descends = "thelopdescends";
	public const string achievement_perfectionist_iii = "perfectionist3";
	public const string achievement_happy_meal = "happymeal";
	public const string achievement_pine_woods = "pinewoods";
	public const string achievement_its_a_trap = "itsatrap";
	public const string achievement_mystic_forest = "mysticforest";
	public const string achievement_perfectionist_i = "perfectionist1";
	public const string achievement_master_hopper = "masterhopper";
	public const string achievement_obsessed = "obsessed";
	public const string achievement_burp = "burp";
	public const string achievement_pro_hopper = "prohopper";
	public const string achievement_who_we_are = "whoweare";
	public const string achievement_master_slider = "masterslider";
	public const string achievement_enthusiast = "enthusiast";
	public const string achievement_slider = "slider";
	public const string achievement_masochist = "masochist";
	public const string achievement_persistent = "persistent";
	public const string achievement_perfectionist_ii = "perfectionist2";
	public const string achievement_into_the_abyss = "intotheabyss";
	public const string achievement_first_blood = "firstblood";
	public const string achievement_perfectionist_iv = "perfectionist4";
	public const string achievement_suicidal = "suicidal";
	public const string achievement_i_will_survive = "iwillsurvive";
	public const string achievement_pro_slider = "proslider";
	public const string achievement_newbie = "newbie";
	public const string achievement_supporter = "supporter";
	public const string achievement_carrot_holic = "carrotholic";
	public const string achievement_home_sweet_home = "homesweethome";
	public const string achievement_leap_of_faith = "leapoffaith";
	public const string achievement_the_lop_returns = "thelopreturns";
	public const string achievement_butthurt = "butthurt";
	public const string achievement_addicted = "addicted";
	public const string achievement_sakura_blossom = "sakurablossom";
	public const string achievement_no_place_like_home = "noplacelikehome";
	public const string achievement_never_give_up = "nevergiveup";
	public const string achievement_what_does_this_button_do = "whatdoesthisbuttondo";

	/// <summary>
	/// Reports the achievement as 100 percent complete in one call. When no user is authenticated,
	/// the request is dropped, not queued.
	/// </summary>
	public static void unlockAchievement (string achievementId)
	{
		if (Social.localUser.authenticated) 
		{
			GKAchievementReporter.ReportAchievement(achievementId, 100, true);
		}
	}

	/// <summary>
	/// Progress is recomputed from stored totals rather than stepped up, so calling this twice with
	/// the same saved data reports the same percentage. An ID that matches no branch leaves percent
	/// at 0 and reports zero progress.
	/// </summary>
	public static void incrementAchievement (string achievementId)
	{
		if (Social.localUser.authenticated) 
		{
			float percent = 0;
			// Only these three IDs enter the carrot branch, so the inner switch only has to pick
			// which achievementTarget entry divides the shared carrot total.
			if (achievementId == achievement_carrot_fan || 
				achievementId == achievement_carrot_holic || 
				achievementId == achievement_carrot_lord) 
			{					
				int level = 0;
				switch (achievementId) {
				case achievement_carrot_fan:
					level = 4;
					break;
				case achievement_carrot_holic:
					level = 5;
					break;
				case achievement_carrot_lord:
					level = 6;
					break;
				}
				int count = 0;
				// Counts collected carrots across every level, checking three slots per level in
				// obtainedCarrot.
				for (int i=0; i<Constants.totalLevels; i++) {
					for (int j=0; j<3; j++) {
						if (DataScript.playerData.obtainedCarrot [i] [j])
							count++;							
					}
				}
				// The float cast avoids integer division, and Floor drops the fraction. For
				// example, 18 carrots against a target of 40 gives 45, and 19 against 40 gives
				// 47.5, which is floored to 47.
				percent = Mathf.Floor ((float)count / AchievementData.achievementTarget [level] * 100);
			} else if (achievementId == achievement_newbie || 
				achievementId == achievement_masochist || 
				achievementId == achievement_suicidal)
			{
				int level = 0;
				switch (achievementId)
				{
				case achievement_newbie:
					level = 8;
					break;
				case achievement_masochist:
					level = 9;
					break;
				case achievement_suicidal: 
					level = 10;
					break;
				}
				int count = 0;
				// Deaths are summed over all levels, so these tiers measure the lifetime death
				// count rather than any one level's count.
				for (int i=0; i<Constants.totalLevels; i++) {
					count += DataScript.playerData.totalDeath [i]; 
				}
				percent = Mathf.Floor ((float)count / AchievementData.achievementTarget [level] * 100);
			} else if (achievementId == achievement_into_the_abyss) {
				int level = 11;
				percent = Mathf.Floor ((float)DataScript.playerData.deathRavine / AchievementData.achievementTarget [level] * 100);
			} else if (achievementId == achievement_happy_meal) {
				int level = 12;
				percent = Mathf.Floor ((float)DataScript.playerData.deathCaught / AchievementData.achievementTarget [level] * 100);
			} else if (achievementId == achievement_headbang) {
				int level = 13;
				percent = Mathf.Floor ((float)DataScript.playerData.deathSqueezed / AchievementData.achievementTarget [level] * 100);
			} else if (achievementId == achievement_its_a_trap) {
				int level = 14;
				percent = Mathf.Floor ((float)DataScript.playerData.deathTrap / AchievementData.achievementTarget [level] * 100);
			} else if (achievementId == achievement_butthurt) {
				int level = 15;
				percent = Mathf.Floor ((float)DataScript.playerData.deathSpike / AchievementData.achievementTarget [level] * 100);
			} else if (achievementId == achievement_slider || 
				achievementId == achievement_pro_slider ||
				achievementId == achievement_master_slider) 
			{
				int level = 0;
				switch (achievementId) {
				case achievement_slider:
					level = 16;
					break;
				case achievement_pro_slider:
					level = 17;
					break;
				case achievement_master_slider:
					level = 18;
					break;
				}
				// The slider and hopper tiers divide the lifetime totals totalSlide and totalJump
				// directly, with no per-level summing.
				percent = Mathf.Floor ((float)DataScript.playerData.totalSlide / AchievementData.achievementTarget [level] * 100);
			} else if (achievementId == achievement_hopper || 
				achievementId == achievement_pro_hopper ||
				achievementId == achievement_master_hopper) 
			{
				int level = 0;
				switch (achievementId) {
				case achievement_hopper:
					level = 19;
					break;
				case achievement_pro_hopper:
					level = 20;
					break;
				case achievement_master_hopper:
					level = 21;
					break;
				}
				percent = Mathf.Floor ((float)DataScript.playerData.totalJump / AchievementData.achievementTarget [level] * 100);
			} else if (achievementId == achievement_no_place_like_home || 
				achievementId == achievement_home_sweet_home || 
				achievementId == achievement_the_lop_returns) 
			{
				int level = 0;
				switch (achievementId) {
				case achievement_no_place_like_home:
					level = 26;
					break;
				case achievement_home_sweet_home:
					level = 27;
					break;
				case achievement_the_lop_returns:
					level = 28;
					break;
				}
				int count = 0;
				// Wins are summed across all levels before being divided by the chosen tier's
				// target.
				for (int i=0; i<Constants.totalLevels; i++) {
					count += DataScript.playerData.totalWin [i]; 
				}
				percent = Mathf.Floor ((float)count / AchievementData.achievementTarget [level] * 100);
			} else if (achievementId == achievement_leap_of_faith) {
				int level = 35;
				percent = Mathf.Floor ((float)DataScript.playerData.springJump / AchievementData.achievementTarget [level] * 100);
			} else if (achievementId == achievement_the_lop_descends) {
				int level = 36;
				percent = Mathf.Floor ((float)DataScript.playerData.holeIn / AchievementData.achievementTarget [level] * 100);
			} else if (achievementId == achievement_what_does_this_button_do) {
				int level = 37;
				percent = Mathf.Floor ((float)DataScript.playerData.buttonPress / AchievementData.achievementTarget [level] * 100);
			}
			// A counter at or past its target, such as 45 against 40 giving 112, is sent as a full
			// unlock rather than as progress above 100.
			if (percent >= 100) {
				GKAchievementReporter.ReportAchievement(achievementId, 100, true);
			} else {
				// The completion callback is empty, so a failed progress report is neither retried
				// nor surfaced to the caller.
				Social.ReportProgress(achievementId, percent, (success) => {});
			}
		}
	}
}
