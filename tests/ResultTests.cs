/*
 * Checks the result screen shown after a level ends. Each run goes through Play, which starts a
 * fresh game on its own temporary data folder, then reads the printed engine output, scene objects
 * found by name, and the saved player data. Tests reach a level with Play.level or the home
 * helper, then press result buttons by sending messages to "Result". Level numbers given to Play
 * count from one, while the saved arrays read here count from zero, so level 2 is index 1.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms.GameCenter;
using Xunit;

public class ResultTests {
	/// <summary>
	/// xUnit builds a new instance for each test, so each test plays on its own data folder.
	/// </summary>
	private readonly Play play = new Play();

	/// <summary>
	/// Looked up again on every use, so it always finds the Result object of the scene loaded at
	/// that moment.
	/// </summary>
	private static ResultScript result => Play.find<ResultScript>("Result");

	// Plays level n to its home and waits for the result.
	private string home(int n) => play.level(n, "wait 9.9", "hit Lop HomeFront", "wait 0.3", "leave Lop Door", "wait 3");

	[Fact]
	public void aDeathShowsItsResultAndIsSaved() {
		play.level(2, "hit Lop Carrot1", "wait 2");
		// Sleeps in real time rather than game time, which the playtime check below relies on to
		// be at least 1.
		System.Threading.Thread.Sleep(1100);
		string shown = play.type("hit Lop Spike", "wait 3");
		Assert.Contains("ResultSound plays ResultShow\nResult animation plays\nResultSound plays Lose", shown);
		Assert.EndsWith("text \"Spike\"", play.show("DeathTitle"));
		Assert.EndsWith("text \"Ouch! Spikes are not good for your butt, take care!\"", play.show("DeathDetail"));
		Assert.EndsWith("sprite IllustrationSpike shown", play.show("DeathIllustration"));
		// Recomputes the shown value as 100 times one minus Lop's remaining distance to the fixed
		// point, over the distance from (-2.5, -1.5) to that point. For example, if the remaining
		// distance is 0.75 of the whole, the result is 25.
		int expected = (int)Mathf.Round(100 * (1 - Vector2.Distance(result.lopPosition, new Vector2(41.5f - 0.1259f, -1.4625f)) / Vector2.Distance(new Vector2(-2.5f, -1.5f), new Vector2(41.5f - 0.1259f, -1.4625f))));
		Assert.InRange(expected, 15, 30);
		Assert.EndsWith("text \"" + expected + "%\"", play.show("LopPercentage"));
		Assert.EndsWith("text \"#1\"", play.show("AttemptNo"));
		Assert.StartsWith("ResultCarrot1: active", play.show("ResultCarrot1"));
		Assert.StartsWith("ResultCarrot2: inactive", play.show("ResultCarrot2"));

		// Reloading from disk proves the result was written out, not only held in memory.
		DataScript.load();
		Assert.Equal(1, DataScript.playerData.totalDeath[1]);
		Assert.Equal(1, DataScript.playerData.deathSpike);
		Assert.Equal(expected, DataScript.playerData.percentage[1]);
		Assert.Equal(1, DataScript.playerData.lastLevel);
		Assert.InRange(DataScript.playerData.totalPlaytime[1], 1, 60);
	}

	[Fact]
	public void homeHoldsThePercentageAt100AndFillsTheBar() {
		Assert.Contains("ResultSound plays Win", home(2));
		Assert.EndsWith("text \"Home\"", play.show("DeathTitle"));
		Assert.EndsWith("text \"100%\"", play.show("LopPercentage"));
		// 398 is the width the progress bar reaches at 100%.
		Assert.Equal(398, result.lopProgress.sizeDelta.x);
		Assert.Equal(1, DataScript.playerData.totalWin[1]);
		Assert.Equal(100, DataScript.playerData.percentage[1]);
	}

	[Fact]
	public void theBestPercentageIsKeptWhenARunDoesWorse() {
		// This run waits 5 seconds before the spike, while the retry below hits it after 1 second,
		// so the second percentage comes out lower.
		play.level(2, "wait 5", "hit Lop Spike", "wait 3");
		int best = DataScript.playerData.percentage[1];
		play.type("send Result RetryNextBtnPress", "wait 1", "hit Lop Spike", "wait 3");
		Assert.EndsWith("text \"#2\"", play.show("AttemptNo"));
		// Strips the percent sign so the shown text can be compared with the saved best as a
		// number.
		Assert.True(int.Parse(result.lopPercentage.text.TrimEnd('%')) < best);
		DataScript.load();
		Assert.Equal(best, DataScript.playerData.percentage[1]);
		Assert.Equal(2, DataScript.playerData.totalDeath[1]);
	}

	[Fact]
	public void deathInfoShowsAndHides() {
		play.level(2, "hit LopLowerBody Trap", "wait 3");
		// Equal rather than Contains, so showing the info must print exactly this one sound line.
		Assert.Equal("ResultSound plays Info\n", play.type("send Result showDeathInfo"));
		Animator info = Play.find<Animator>("DeathInfo");
		Assert.True(info.enabled && info.GetBool("ShowInfo"));
		// The wait lets the show animation run before it is hidden again.
		play.type("wait 1", "send Result hideDeathInfo");
		Assert.False(info.GetBool("ShowInfo"));
		Assert.EndsWith("text \"Wolf Trap\"", play.show("DeathTitle"));
	}

	[Fact]
	public void retryReloadsTheLevelAtOnceWithoutTheFade() {
		play.level(2, "hit Lop Spike", "wait 3");
		// Only the scene load is printed within half a second, so no fade output comes before it.
		Assert.Equal("scene 5 loaded\n", play.type("send Result RetryNextBtnPress", "wait 0.5"));
		Assert.True(GameManagerScript.finishedTransition);
		play.type("wait 0.5");
		// Lop has already moved past x = -2 from the start near -2.5, so the reloaded level is
		// playable at once.
		Assert.True(Engine.find("Lop").transform.position.x > -2);
	}

	[Fact]
	public void nextGoesToTheNextLevel() {
		home(2);
		// Scene 5 is level 2, as the retry test shows, so scene 6 is level 3.
		Assert.Contains("scene 6 loaded\nMusicManager plays LevelMusic1", play.type("send Result RetryNextBtnPress", "wait 3"));
	}

	[Fact]
	public void nextIntoAStageNotYetOpenedShowsTheLevelSelectThere() {
		home(3);
		string menu = play.type("send Result RetryNextBtnPress", "wait 3");
		Assert.Contains("scene 3 loaded\nMusicManager plays StageMusic2\nMainCanvas animator: InstantShowLevel", menu);
		Assert.Equal("LevelSelect: active at (-1280, 0)", play.show("LevelSelect"));
		Assert.EndsWith("text \"Pine Woods\"", play.show("RightSignpostText"));
		Assert.Equal(1, PlayerPrefs.GetInt("startAnimation"));
	}

	[Fact]
	public void nextAfterTheLastLevelGoesHome() {
		home(12);
		string menu = play.type("send Result RetryNextBtnPress", "wait 3");
		Assert.Contains("scene 3 loaded\nMusicManager plays StageMusic4", menu);
		// After the last level, the level select is placed directly at its stage and is not
		// animated in.
		Assert.DoesNotContain("ShowLevelSelect", menu);
		Assert.Equal("LevelSelect: active at (-3840, 0)", play.show("LevelSelect"));
	}

	[Fact]
	public void homeGoesBackToTheMenuAtTheStagePlayedWhoseStatisticsShowTheRun() {
		play.level(5, "hit Lop Spike", "wait 3", "send Result HomeBtnPress", "wait 3");
		Assert.Equal("LevelSelect: active at (-1280, 0)", play.show("LevelSelect"));
		play.type("send Menu statisticShow", "wait 1");
		Assert.EndsWith("text \"1\"", play.show("Deaths5"));
		Assert.EndsWith("text \"0\"", play.show("Wins5"));
	}

	[Fact]
	public void shareButtonsOpenPagesWithThePercentageAndLevel() {
		home(2);
		// Facebook's text uses '+' for spaces and Twitter's uses '%20'; both carry the percentage
		// and the level number.
		Assert.Contains("&description=I+just+got+100+percent+on+Level+2", play.type("send Result FacebookBtnPress"));
		Assert.Contains("tweet?text=I%20just%20got%20100%20percent%20on%20Level%202,", play.type("send Result TwitterBtnPress"));
	}

	[Fact]
	public void achievementsAreReportedOnlyWhileSignedIn() {
		play.menu();
		// A second start on the same data folder, which reaches the menu by a touch instead of the
		// comic message.
		play.start("touch 600 300", "wait 4", "send Menu goToLevel 2", "wait 3.5");
		Assert.DoesNotContain("achievement", play.type("touch 200 300", "wait 1", "hit Lop Spike", "wait 3"));
		play.type("send Result HomeBtnPress", "wait 3", "send Menu showAchievements", "send Menu goToLevel 2", "wait 3.5");
		// After showAchievements, the same touch that reported nothing earlier now reports the
		// achievement.
		string signedIn = play.type("touch 200 300");
		Assert.Contains("achievement ACHIEVEMENT_ID_NOVICE_OF_JUMP +1 = 1", signedIn);
	}

	[Fact]
	public void gameCenterReportsProgressFromTheSavedDataAndCompletesAt100() {
		play.menu();
		// Marks both carrots as obtained in all 12 levels.
		for (int level = 0; level < 12; level++)
			DataScript.playerData.obtainedCarrot[level][0] = DataScript.playerData.obtainedCarrot[level][1] = true;
		DataScript.playerData.totalDeath[3] = 125;
		// Each call reports progress as a percentage taken from the saved data: holic reaches 100
		// from the carrots, while lord and newbie report 66 and 25.
		GameCenterScript.incrementAchievement(GameCenterScript.achievement_carrot_holic);
		GameCenterScript.incrementAchievement(GameCenterScript.achievement_carrot_lord);
		GameCenterScript.incrementAchievement(GameCenterScript.achievement_newbie);
		Assert.Equal(100, Social.achievements[GameCenterScript.achievement_carrot_holic]);
		Assert.Equal(66, Social.achievements[GameCenterScript.achievement_carrot_lord]);
		Assert.Equal(25, Social.achievements[GameCenterScript.achievement_newbie]);
	}
}
