/*
 * Drives the menu's level select through typed lines and checks what prints and how objects are
 * described: the stage panel shown, signpost labels and buttons, locked levels, tutorial pages and
 * the snap flags. Panels sit 1280 apart, so on panel n LevelSelect is at x = -1280 × n.
 */
using UnityEngine;
using Xunit;

public class LevelSelectTests {
	/// <summary>
	/// xUnit builds a new instance for each test, so each test gets its own Play.
	/// </summary>
	private readonly Play play = new Play();

	private SnapScript snap => Play.find<SnapScript>("LevelSelect");

	[Fact]
	public void levelSelectShowsTheStageOfTheLastLevelPlayedWithItsSignposts() {
		play.menu();
		// lastLevel 4 is saved, then a new run is left 8 seconds to reach the menu, which opens on
		// panel 1 (x -1280).
		DataScript.playerData.lastLevel = 4;
		DataScript.save();
		play.start("wait 8", "send Menu levelSelectShow");
		Assert.Equal("LevelSelect: active at (-1280, 0)", play.show("LevelSelect"));
		Assert.EndsWith("text \"Tropical Jungle\"", play.show("LeftSignpostText"));
		Assert.EndsWith("text \"Pine Woods\"", play.show("RightSignpostText"));
	}

	[Fact]
	public void signpostsMoveToTheNextStageWithItsMusicAndAreEnabledAgain() {
		play.menu("send Menu levelSelectShow");
		// 0.05 s into the move, only the stop of stage 1's music has printed, and the right
		// signpost stays disabled until the snap ends.
		string moving = play.type("send Menu tapRightSignpost", "wait 0.05");
		Assert.Equal("MusicManager stops StageMusic1\n", moving);
		Assert.EndsWith("button disabled", play.show("RightSignpost"));
		Assert.Equal("MusicManager plays StageMusic2\n", play.type("wait 1"));
		Assert.Equal("LevelSelect: active at (-1280, 0)", play.show("LevelSelect"));
		Assert.EndsWith("button enabled", play.show("RightSignpost"));
		Assert.EndsWith("text \"Pine Woods\"", play.show("RightSignpostText"));
		play.type("send Menu tapLeftSignpost", "wait 1");
		Assert.Equal("LevelSelect: active at (0, 0)", play.show("LevelSelect"));
		Assert.Equal("LeftSignpost: active at (0, -100), button enabled", play.show("LeftSignpost"));
	}

	[Fact]
	public void aLongDragSnapsToTheNextOrPreviousStageAndAShortOneBack() {
		play.menu("send Menu levelSelectShow");
		// A drag from 900 to 300 covers 600 pixels and goes on to the next panel; one from 900 to
		// 850 covers 50 and settles back with nothing printed.
		Assert.Contains("plays StageMusic2", play.type("drag LevelSelect 900 300", "wait 1"));
		// An unknown target prints its name and moves nothing, so currentPanel stays 1.
		Assert.Equal("no Nothing\n", play.type("drag Nothing 900 300"));
		Assert.Equal(1, snap.currentPanel);
		Assert.Equal("", play.type("drag LevelSelect 900 850", "wait 1"));
		Assert.Equal("LevelSelect: active at (-1280, 0)", play.show("LevelSelect"));
		Assert.Contains("plays StageMusic1", play.type("drag LevelSelect 300 900", "wait 1"));
		Assert.Equal("LevelSelect: active at (0, 0)", play.show("LevelSelect"));
	}

	[Fact]
	public void levelsStayLockedTillThePreviousIsWonThenShowTheirBestPercentageAndCarrots() {
		play.menu();
		Assert.Equal("Level2Unlocked: inactive at (640, 0)", play.show("Level2Unlocked"));
		Assert.EndsWith("text \"Get 100% on Level 1 to unlock\"", play.show("Level2LockedNote"));
		// Index 0 is level 1: totalWin[1] is level 2's, so level 2 stays locked, while
		// percentage[2] and obtainedCarrot[2] give level 3 its 57% and its first two carrots.
		DataScript.playerData.totalWin[1] = 1;
		DataScript.playerData.percentage[2] = 57;
		DataScript.playerData.obtainedCarrot[2][0] = DataScript.playerData.obtainedCarrot[2][1] = true;
		DataScript.save();
		play.start("wait 8");
		Assert.EndsWith("text \"57%\"", play.show("Level3Percentage"));
		Assert.EndsWith("shown", play.show("Level3Carrot2"));
		Assert.EndsWith("hidden", play.show("Level3Carrot3"));
		Assert.EndsWith("hidden", play.show("Level1Carrot1"));
		Assert.Equal("Level2Locked: active at (640, 0)", play.show("Level2Locked"));
	}

	[Fact]
	public void goToLevelFadesTheMusicAndLoadsItsScene() {
		// Level 1 loads scene 4, three above its number; after 1 s the music is below half volume.
		play.menu("send Menu goToLevel 1", "wait 1");
		Assert.True(MusicManager.getGameMusic().volume < 0.5f);
		Assert.Contains("scene 4 loaded", play.type("wait 1"));
	}

	[Fact]
	public void homeShowReturnsFromTheLevelSelect() {
		play.menu("send Menu levelSelectShow");
		Assert.Equal("MainCanvas animator: ShowHome\n", play.type("send Menu homeShow"));
		Assert.Equal("LeftSignpost: active at (0, -100), button enabled", play.show("LeftSignpost"));
		Assert.Equal("RightSignpost: active at (0, -100), button enabled", play.show("RightSignpost"));
	}

	[Fact]
	public void tutorialPagesSnapAndSwitchTheirAnimation() {
		play.menu("send Menu tutorialShow");
		// The first drag puts TutorialContent at x -840, and the second brings the sprite index to
		// 2.
		Assert.Contains("TutorialLeftPaw animation plays", play.type("drag TutorialContent 900 300", "wait 2"));
		Assert.Equal("TutorialContent: active at (-840, 0)", play.show("TutorialContent"));
		Assert.Contains("TutorialRightPaw animation plays", play.type("drag TutorialContent 900 300", "wait 2"));
		Assert.Equal(2, Play.find<TutorialSpriteScript>("TutorialSprites").index);
	}

	[Fact]
	public void snapsHoldTheirTargetToThePanelsAndSaySoWhenItIsTheSame() {
		// Tapping left on panel 0 targets the panel it is already on, which sets snapSelf and
		// keeps currentPanel at 0.
		play.menu("send Menu levelSelectShow", "send Menu tapLeftSignpost", "wait 0.05");
		Assert.True(snap.snapSelf);
		Assert.Equal(0, snap.currentPanel);
		play.type("wait 1");
		// Five taps right from panel 0 end on panel 3 (x -3840 = 3 × -1280); the extra taps leave
		// it there.
		for (int i = 0; i < 5; i++)
			play.type("send Menu tapRightSignpost", "wait 1");
		Assert.Equal(3, snap.currentPanel);
		Assert.Equal("LevelSelect: active at (-3840, 0)", play.show("LevelSelect"));
	}

	[Fact]
	public void snapFlagsGoFromStartToFinishAndAnInstantSnapLandsInTheSameFrame() {
		play.menu("send Menu tapRightSignpost", "wait 0.05");
		Assert.True(snap.startSnap && !snap.finishSnap && !snap.snapSelf);
		play.type("wait 1");
		Assert.True(!snap.startSnap && snap.finishSnap && snap.currentPanel == 1);

		// With true, snapToPanel lands in the frame it starts, as the single Engine.frame shows.
		snap.StartCoroutine(snap.snapToPanel(3, true));
		Engine.frame();
		Assert.Equal(3, snap.currentPanel);
		Assert.Equal("LevelSelect: active at (-3840, 0)", play.show("LevelSelect"));
	}
}
