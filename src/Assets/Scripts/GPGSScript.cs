/*
 * Holds the Play Games achievement ID strings and two reporting helpers. The 42 constants match
 * the 42 titles in AchievementData by name but not by order, so they cannot be looked up by that
 * table's index. Both helpers do nothing unless Social.localUser is authenticated, which
 * ComicFlatScript and ComicGlobalScript request. A call made before sign-in is dropped, not
 * queued.
 */
using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

public static class GPGSScript {

	/// <summary>
	/// Each value is the ID sent to the service. The name after achievement_ is the AchievementData
	/// title in lowercase, with underscores for spaces and without punctuation.
	/// </summary>
	public const string achievement_carrot_fan = "YOUR_ACHIEVEMENT_ID_CARROT_FAN";
	public const string achievement_carrot_lord = "YOUR_ACHIEVEMENT_ID_CARROT_LORD";
	public const string achievement_welcome_home = "YOUR_ACHIEVEMENT_ID_WELCOME_HOME";
	public const string achievement_headbang = "YOUR_ACHIEVEMENT_ID_HEADBANG";
	public const string achievement_show_off = "YOUR_ACHIEVEMENT_ID_SHOW_OFF";
	public const string achievement_hopper = "YOUR_ACHIEVEMENT_ID_HOPPER";
	public const string achievement_the_lop_descends = "YOUR_ACHIEVEMENT_ID_THE_LOP_DESCENDS";
	public const string achievement_perfectionist_iii = "YOUR_ACHIEVEMENT_ID_PERFECTIONIST_III";
	public const string achievement_happy_meal = "YOUR_ACHIEVEMENT_ID_HAPPY_MEAL";
	public const string achievement_pine_woods = "YOUR_ACHIEVEMENT_ID_PINE_WOODS";
	public const string achievement_its_a_trap = "YOUR_ACHIEVEMENT_ID_ITS_A_TRAP";
	public const string achievement_mystic_forest = "YOUR_ACHIEVEMENT_ID_MYSTIC_FOREST";
	public const string achievement_perfectionist_i = "YOUR_ACHIEVEMENT_ID_PERFECTIONIST_I";
	public const string achievement_master_hopper = "YOUR_ACHIEVEMENT_ID_MASTER_HOPPER";
	public const string achievement_obsessed = "YOUR_ACHIEVEMENT_ID_OBSESSED";
	public const string achievement_burp = "YOUR_ACHIEVEMENT_ID_BURP";
	public const string achievement_pro_hopper = "YOUR_ACHIEVEMENT_ID_PRO_HOPPER";
	public const string achievement_who_we_are = "YOUR_ACHIEVEMENT_ID_WHO_WE_ARE";
	public const string achievement_master_slider = "YOUR_ACHIEVEMENT_ID_MASTER_SLIDER";
	public const string achievement_enthusiast = "YOUR_ACHIEVEMENT_ID_ENTHUSIAST";
	public const string achievement_slider = "YOUR_ACHIEVEMENT_ID_SLIDER";
	public const string achievement_masochist = "YOUR_ACHIEVEMENT_ID_MASOCHIST";
	public const string achievement_persistent = "YOUR_ACHIEVEMENT_ID_PERSISTENT";
	public const string achievement_perfectionist_ii = "YOUR_ACHIEVEMENT_ID_PERFECTIONIST_II";
	public const string achievement_into_the_abyss = "YOUR_ACHIEVEMENT_ID_INTO_THE_ABYSS";
	public const string achievement_first_blood = "YOUR_ACHIEVEMENT_ID_FIRST_BLOOD";
	public const string achievement_perfectionist_iv = "YOUR_ACHIEVEMENT_ID_PERFECTIONIST_IV";
	public const string achievement_suicidal = "YOUR_ACHIEVEMENT_ID_SUICIDAL";
	public const string achievement_i_will_survive = "YOUR_ACHIEVEMENT_ID_I_WILL_SURVIVE";
	public const string achievement_pro_slider = "YOUR_ACHIEVEMENT_ID_PRO_SLIDER";
	public const string achievement_newbie = "YOUR_ACHIEVEMENT_ID_NEWBIE";
	public const string achievement_supporter = "YOUR_ACHIEVEMENT_ID_SUPPORTER";
	public const string achievement_carrot_holic = "YOUR_ACHIEVEMENT_ID_CARROT_HOLIC";
	public const string achievement_home_sweet_home = "YOUR_ACHIEVEMENT_ID_HOME_SWEET_HOME";
	public const string achievement_leap_of_faith = "YOUR_ACHIEVEMENT_ID_LEAP_OF_FAITH";
	public const string achievement_the_lop_returns = "YOUR_ACHIEVEMENT_ID_THE_LOP_RETURNS";
	public const string achievement_butthurt = "YOUR_ACHIEVEMENT_ID_BUTTHURT";
	public const string achievement_addicted = "YOUR_ACHIEVEMENT_ID_ADDICTED";
	public const string achievement_sakura_blossom = "YOUR_ACHIEVEMENT_ID_SAKURA_BLOSSOM";
	public const string achievement_no_place_like_home = "YOUR_ACHIEVEMENT_ID_NO_PLACE_LIKE_HOME";
	public const string achievement_never_give_up = "YOUR_ACHIEVEMENT_ID_NEVER_GIVE_UP";
	public const string achievement_what_does_this_button_do = "YOUR_ACHIEVEMENT_ID_WHAT_DOES_THIS_BUTTON_DO";

	/// <summary>
	/// Reports progress of 100.0, which marks the achievement complete in a single
	/// Social.ReportProgress call.
	/// </summary>
	public static void unlockAchievement(string achievementId)
    {
		if (Social.localUser.authenticated)
        {
			Social.ReportProgress(achievementId, 100.0, (bool success) => {
				if (success) {
				}
			});
		}
	}
		
	/// <summary>
	/// Adds one step per call through PlayGamesPlatform.Instance. ButtonScript calls it on each
	/// press, and AchievementData lists 500 as the target for that achievement's title.
	/// </summary>
	public static void incrementAchievement(string achievementId)
	{
		if (Social.localUser.authenticated)
		{
			PlayGamesPlatform.Instance.IncrementAchievement(achievementId, 1, (bool success) => {
				if (success) {
				}
			});
		}
	}
}
