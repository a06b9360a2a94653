/*
 * Plays the boot and the main menu through typed lines and checks what prints and how objects are
 * described: the comics before the menu, settings toggles kept across a restart, statistics,
 * credits, the escape key's order, links, achievements and the menu tutorial. play.start begins a
 * new run that reads the saved data, which is how tests check what survives a restart.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class MenuTests {
	private readonly Play play = new Play();

	[Fact]
	public void bootPlaysTheAnimatedComicFirstThenTheFlatOne() {
		// The first boot plays the animated comic in scene 1; moving on to the menu signs in and
		// loads scene 3.
		string first = play.start("wait 0.5", "send Comic page2Show", "send Comic page3Show", "wait 0.1");
		Assert.Contains("scene 1 loaded\nMusicManager plays ComicMusic", first);
		Assert.True(Play.find<Animator>("Page2").enabled && Play.find<Animator>("Page3").enabled);
		string menu = play.type("send Comic moveToMenu", "wait 5");
		Assert.Contains("signed in\nscene 3 loaded\nMusicManager plays StageMusic1", menu);
		Assert.Contains("MainCanvas: active", play.show("MainCanvas"));
		Assert.True(GameManagerScript.finishedTransition);

		// A later start plays the flat comic in scene 2, which a touch skips; left alone, it moves
		// on after more than 5 but at most 8 seconds.
		Assert.Contains("scene 2 loaded", play.start("wait 0.5"));
		Assert.Contains("scene 3 loaded", play.type("touch 600 300", "wait 2"));
		string byItself = play.start("wait 5");
		Assert.DoesNotContain("scene 3", byItself);
		Assert.Contains("scene 3 loaded", play.type("wait 3"));
	}

	[Fact]
	public void settingsOpenAndTheirTogglesSurviveARestart() {
		play.menu("send Menu toggleSettings", "wait 0.5");
		Assert.StartsWith("MusicButton: active", play.show("MusicButton"));
		// Toggling music stops and restarts the stage music; once sound and music are both off
		// they stay off after a restart, which plays nothing and shows both off sprites.
		Assert.Equal("MusicManager stops StageMusic1\n", play.type("send Menu toggleMusic"));
		Assert.Equal("MusicManager plays StageMusic1\n", play.type("send Menu toggleMusic"));
		Assert.Equal("MenuSound plays Click\n", play.type("send Menu playSoundEffect Click"));
		play.type("send Menu toggleSound", "send Menu toggleMusic", "send Menu toggleSettings", "wait 0.5");
		Assert.StartsWith("MusicButton: inactive", play.show("MusicButton"));

		string restart = play.start("wait 8");
		Assert.DoesNotContain("plays", restart);
		Assert.EndsWith("sprite musicOff shown", play.show("MusicButton"));
		Assert.EndsWith("sprite soundOff shown", play.show("SoundButton"));
	}

	[Fact]
	public void soundOffMeansNoSoundEffect() {
		play.menu("send Menu toggleSound");
		// With sound off the effect prints nothing.
		Assert.Equal("", play.type("send Menu playSoundEffect Click"));
		play.type("send Menu toggleSound");
		Assert.Equal("MenuSound plays Click\n", play.type("send Menu playSoundEffect Click"));
	}

	[Fact]
	public void statisticsShowTheSavedProgress() {
		Directory.CreateDirectory(play.data);
		play.menu();
		// Index 1 fills the second column: 3725 s prints as 01:02:05 (3600 + 120 + 5) and two
		// taken carrots as 2, while index 0 stays at 00:00:00.
		DataScript.playerData.totalPlaytime[1] = 3725;
		DataScript.playerData.totalDeath[1] = 4;
		DataScript.playerData.totalWin[1] = 2;
		DataScript.playerData.obtainedCarrot[1][0] = DataScript.playerData.obtainedCarrot[1][2] = true;
		DataScript.save();

		play.start("wait 8", "send Menu statisticShow", "wait 1");
		Assert.Equal("Statistics: active at (0, 0)", play.show("Statistics"));
		Assert.EndsWith("text \"01:02:05\"", play.show("Time2"));
		Assert.EndsWith("text \"4\"", play.show("Deaths2"));
		Assert.EndsWith("text \"2\"", play.show("Wins2"));
		Assert.EndsWith("text \"2\"", play.show("Carrots2"));
		Assert.EndsWith("text \"00:00:00\"", play.show("Time1"));
		play.type("send Menu statisticsHide", "wait 1");
		Assert.Equal("Statistics: active at (0, -720)", play.show("Statistics"));
	}

	[Fact]
	public void creditsRollToTheFinishAchievementAndHide() {
		// The credits hide the settings button, and within 50 s more they roll on to the finish
		// achievement.
		play.menu("send Menu creditsShow", "wait 1.5");
		Assert.StartsWith("SettingsButton: inactive", play.show("SettingsButton"));
		Assert.Contains("achievement YOUR_ACHIEVEMENT_FINISH_ID 100%", play.type("wait 50"));
		play.type("send Menu creditsHide", "wait 1.5");
		Assert.Equal("Title: active at (0, 150), sprite title shown", play.show("Title"));
		Assert.StartsWith("SettingsButton: active at (560, -300)", play.show("SettingsButton"));
	}

	[Fact]
	public void escapeShowsAndHidesTheExitPanelAndExitQuits() {
		// Escape moves the exit panel between y 0 and y 720; exitGame prints quit and sets
		// Engine.quit, which ends Program's read loop.
		play.menu("key Escape", "wait 1");
		Assert.StartsWith("ExitPanel: active at (0, 0)", play.show("ExitPanel"));
		play.type("key Escape", "wait 1");
		Assert.StartsWith("ExitPanel: active at (0, 720)", play.show("ExitPanel"));
		Assert.Equal("quit\n", play.type("send Menu exitGame"));
		Assert.True(Engine.quit);
	}

	[Fact]
	public void escapeClosesTheLevelSelectBeforeTheStatisticsAndThemBeforeShowingTheExit() {
		// Escape first closes the level select, then the statistics, and only then shows the exit
		// panel.
		play.menu("send Menu levelSelectShow", "send Menu statisticShow", "wait 1");
		Assert.Contains("MainCanvas animator: ShowHome", play.type("key Escape"));
		Assert.StartsWith("Statistics: active at (0, 0)", play.show("Statistics"));
		play.type("key Escape", "wait 1");
		Assert.StartsWith("Statistics: active at (0, -720)", play.show("Statistics"));
		Assert.StartsWith("ExitPanel: active at (0, 720)", play.show("ExitPanel"));
		play.type("key Escape", "wait 1");
		Assert.StartsWith("ExitPanel: active at (0, 0)", play.show("ExitPanel"));
	}

	[Fact]
	public void linksOpenTheirPagesAndAchievementsSignInFirst() {
		play.menu();
		// The touch skips the flat comic; showAchievements signs in only the first time.
		play.start("touch 600 300", "wait 4");
		Assert.Equal("open https://facebook.com/ExampleGamePage\n", play.type("send Menu openFacebookPage"));
		Assert.Equal("open https://twitter.com/ExampleGamePage\n", play.type("send Menu openTwitterPage"));
		Assert.Equal("open http://market.android.com/details?id=com.example.lopsurvival\n", play.type("send Menu rateGame"));
		Assert.Equal("signed in\nachievements shown\n", play.type("send Menu showAchievements"));
		Assert.Equal("achievements shown\n", play.type("send Menu showAchievements"));
	}

	[Fact]
	public void theMenuTutorialShowsAndHomeReturns() {
		play.menu();
		// Showing the tutorial and going home each trigger the main canvas's animator first and
		// then the tutorial's.
		Assert.Equal("MainCanvas animator: ShowTutorial\nTutorial animator: ShowTutorial\n", play.type("send Menu tutorialShow"));
		Assert.Equal("MainCanvas animator: ShowHome\nTutorial animator: ShowHome\n", play.type("send Menu homeShow"));
	}
}
