/*
 * Plays level 2, and levels 1 and 4 for their tutorials, through typed touches, hits and sends,
 * then checks the printed sounds and achievements, the positions of the lop, camera, wolf and
 * scenery, the saved counters and the result's cause of death. A touch at x 200 jumps and one at x
 * 1000 slides. hit and leave send the messages physics would, so each test waits until the lop has
 * run far enough before sending them.
 */
using UnityEngine;
using Xunit;

public class LevelTests {
	private readonly Play play = new Play();

	/// <summary>
	/// Reads an object's world position by its name.
	/// </summary>
	private static Vector3 at(string name) => Engine.find(name).transform.position;

	[Fact]
	public void theLevelFadesInThenTheLopWalksWithCameraWolfAndSceneryFollowing() {
		// Level 2 loads scene 5 and its music, and the lop starts at x -2.5.
		string start = play.menu("send Menu goToLevel 2", "wait 2");
		Assert.Contains("scene 5 loaded\nMusicManager plays LevelMusic1", start);
		Assert.Equal(-2.5f, at("Lop").x);
		play.type("send Tree OnBecameVisible", "send Tree OnBecameInvisible", "wait 2");
		Assert.False(Play.find<Animator>("Tree").enabled);
		play.type("send Tree OnBecameVisible", "wait 0.1");
		float lopX = at("Lop").x, cameraX = at("MainCamera").x;
		Assert.True(lopX > 0 && cameraX > 2, lopX + " " + cameraX);
		// The wolf trails the camera by 6.4 + 0.45, and the background keeps the camera's x.
		Assert.Equal(cameraX - 6.4f - 0.45f, at("Wolf").x, 2);
		Assert.Equal(cameraX, at("Background").x, 2);
		Assert.True(Play.find<Animator>("Tree").enabled);
		Assert.True(Play.find<StopwatchScript>("Global").enabled);
		play.type("hit Lop Spike", "wait 0.1");
		Assert.False(Play.find<StopwatchScript>("Global").enabled);
	}

	[Fact]
	public void aTouchOnTheLeftJumpsOnlyFromTheGround() {
		string jump = play.level(2, "touch 200 300");
		Assert.Contains("Lop plays Jump\nachievement ACHIEVEMENT_ID_NOVICE_OF_JUMP +1 = 1", jump);
		play.type("wait 0.1");
		// 0.1 s after the jump the lop is above y -1.2 and in the air, so a second touch plays no
		// jump; a second later it is back at y -1.5, and the saved total counts one jump.
		Assert.True(at("Lop").y > -1.2f);
		Assert.False(Play.find<LopScript>("Lop").grounded);
		Assert.DoesNotContain("Jump", play.type("touch 200 300"));
		play.type("wait 1");
		Assert.Equal(-1.5f, at("Lop").y, 2);
		DataScript.load();
		Assert.Equal(1, DataScript.playerData.totalJump);
	}

	[Fact]
	public void groundedOnlyWithinTheGroundThresholdOfTheRaycast() {
		play.level(2);
		LopScript lop = Play.find<LopScript>("Lop");
		// With gravity and velocity zeroed the lop stays where it is put; it is grounded 0.19
		// above y -1.5 but not 0.22 above, so the threshold lies between those two.
		lop.rb.gravityScale = 0;
		lop.rb.velocity = Vector2.zero;
		lop.transform.position = new Vector3(0, -1.5f + 0.19f);
		Engine.frame();
		Assert.True(lop.grounded);
		lop.transform.position = new Vector3(0, -1.5f + 0.22f);
		Engine.frame();
		Assert.False(lop.grounded);
	}

	[Fact]
	public void aHoldOnTheRightSlidesAndLiftingEndsIt() {
		string slide = play.level(2, "touch 1000 300 0.5");
		Assert.Contains("achievement ACHIEVEMENT_ID_NOVICE_OF_SLIDE +1 = 1", slide);
		Assert.Contains("Lop plays Slide", slide);
		LopScript lop = Play.find<LopScript>("Lop");
		// Once the 0.5 s hold is lifted, the slide flag and the Sliding parameter are off and the
		// run goes on.
		Assert.False(lop.slide);
		play.type("wait 0.1");
		Assert.False(lop.anim.GetBool("Sliding"));
		Assert.False(Play.find<GlobalScript>("Global").gameEnd);
		DataScript.load();
		Assert.Equal(1, DataScript.playerData.totalSlide);
	}

	[Fact]
	public void soundOffSilencesTheLop() {
		// With sound off, neither the jump nor the slide prints a sound, but the jump still
		// counts.
		play.menu("send Menu toggleSound", "send Menu goToLevel 2", "wait 3.5");
		Assert.DoesNotContain("plays", play.type("touch 200 300", "wait 1", "touch 1000 300 0.5"));
		Assert.Equal(1, DataScript.playerData.totalJump);
	}

	[Fact]
	public void carrotsTakenAreSavedAndGoneOnTheNextTry() {
		// Taking carrot 2 destroys it, lights the first display and saves level 2's row,
		// obtainedCarrot[1], as false, true, false.
		string take = play.level(2, "hit Lop Carrot2", "wait 0.1");
		Assert.Contains("Lop plays Carrot\nachievement ACHIEVEMENT_ID_SWEET_LOVER 100%", take);
		Assert.Equal("no Carrot2", play.show("Carrot2"));
		Assert.StartsWith("CarrotDisplay1: active", play.show("CarrotDisplay1"));
		Assert.StartsWith("CarrotDisplay2: inactive", play.show("CarrotDisplay2"));
		DataScript.load();
		Assert.Equal(new[] { false, true, false }, DataScript.playerData.obtainedCarrot[1]);

		// After a death and a retry, the taken carrot starts inactive while the others stay
		// active.
		play.type("hit Lop Spike", "wait 2", "send Result RetryNextBtnPress", "wait 0.5");
		Assert.StartsWith("Carrot2: inactive", play.show("Carrot2"));
		Assert.StartsWith("Carrot1: active", play.show("Carrot1"));
		Assert.StartsWith("CarrotDisplay1: active", play.show("CarrotDisplay1"));
	}

	[Theory]
	[InlineData("hit Lop Spike", 1, "Spike")]
	[InlineData("hit LopLowerBody Ravine", 2, "Fall")]
	[InlineData("hit Wolf LopBody", 3, "Caught")]
	[InlineData("hit LopLowerBody Trap", 5, "Trap")]
	public void eachDeathStopsTheRunAndShowsTheResult(string hit, int cause, string sound) {
		// Each death prints its sound, ends the run and, 4 s later, shows its cause; the lop's x
		// is checked to one decimal, except after the wolf's catch (cause 3).
		string death = play.level(2, "wait 1", hit, "wait 0.5");
		Assert.Contains("Lop plays " + sound, death);
		Assert.True(Play.find<GlobalScript>("Global").gameEnd);
		float x = at("Lop").x;
		Assert.Contains("Result animation plays", play.type("wait 4"));
		if (cause != 3)
			Assert.Equal(x, at("Lop").x, 1);
		Assert.Equal(cause, Play.find<ResultScript>("Result").causeOfDeath);
	}

	[Fact]
	public void liftingTheSlideUnderTheLowCeilingSqueezes() {
		// By 4.6 s the lop is at x 16 to 20; a 1.5 s slide lifted under the low ceiling squeezes
		// it and ends the run with cause 4.
		play.level(2, "wait 4.6");
		Assert.InRange(at("Lop").x, 16, 20);
		string squeeze = play.type("touch 1000 300 1.5", "wait 0.1");
		Assert.Contains("Lop plays Squeezed", squeeze);
		Assert.InRange(at("Lop").x, 20, 26);
		play.type("wait 1.5");
		Assert.Equal(4, Play.find<ResultScript>("Result").causeOfDeath);
	}

	[Fact]
	public void theLopLeavesThroughTheDoorHome() {
		// At 9.9 s the lop is near x 40; hitting the front of home and then leaving the door shows
		// the door and the title Home.
		play.level(2, "wait 9.9");
		Assert.InRange(at("Lop").x, 39.5f, 40.5f);
		string home = play.type("hit Lop HomeFront", "wait 0.2", "leave Lop Door", "wait 1.5");
		Assert.Contains("Lop plays Home", home);
		Assert.EndsWith("shown", play.show("Door"));
		Assert.EndsWith("text \"Home\"", play.show("DeathTitle"));
	}

	[Fact]
	public void aHoleTakesTheLopToItsDestinationAndItRunsOn() {
		// Hit at 6.8 s, the hole stands at the lop's x, between 27 and 28; through the mask the
		// lop comes out at 31, the camera at 31 + 6.4 - 4 = 33.4, and it runs on along y -1.5.
		play.level(2, "wait 6.8", "hit Lop Hole", "wait 0.5");
		float x = at("Lop").x;
		Assert.InRange(x, 27, 28);
		Assert.Equal(x, at("Hole").x, 2);
		string through = play.type("send Hole startMask", "wait 0.5");
		Assert.Contains("Lop plays HoleIn\nLop plays HoleOut", through);
		Assert.Equal(31, at("Lop").x, 2);
		Assert.Equal(31 + 6.4f - 4, at("MainCamera").x, 1);
		play.type("wait 1");
		Assert.InRange(at("Lop").x, 31.5f, 36);
		Assert.Equal(-1.5f, at("Lop").y, 2);
		DataScript.load();
		Assert.Equal(1, DataScript.playerData.holeIn);
	}

	[Fact]
	public void theButtonOpensAndClosesTheStickGates() {
		// The press counts at once; calling the sticks shrinks Stick1 to height 0 and hides it,
		// and grows Stick2 to 10.
		string press = play.level(2, "hit Lop Button");
		Assert.Contains("Lop plays ButtonPress", press);
		Assert.Equal(1, DataScript.playerData.buttonPress);
		play.type("send Button callStick", "wait 0.5");
		Assert.EndsWith("hidden", play.show("Stick1"));
		Assert.Equal(0, Play.find<StickScript>("Stick1").transform.localScale.y, 1);
		Assert.EndsWith("shown", play.show("Stick2"));
		Assert.Equal(10, Play.find<StickScript>("Stick2").transform.localScale.y, 0);
		Assert.StartsWith("Stick2EndHead: active", play.show("Stick2EndHead"));
	}

	[Fact]
	public void theFirstLevelsTutorialTakesFourTapsAndHoldsTheRunTillThen() {
		// After three taps the lop is still at -2.5; the fourth hides the tutorial and the run
		// starts, and after a retry the tutorial is not shown again.
		string shown = play.level(1);
		Assert.Contains("LevelTutorial animator: ShowTutorial", shown);
		for (int i = 0; i < 3; i++)
			Assert.DoesNotContain("ShowHome", play.type("touch 200 300", "wait 0.5"));
		Assert.Equal(-2.5f, at("Lop").x);
		Assert.Contains("LevelTutorial animator: ShowHome", play.type("touch 200 300"));
		play.type("wait 2");
		Assert.True(at("Lop").x > 0);

		play.type("hit Lop Spike", "wait 2", "send Result RetryNextBtnPress", "wait 1");
		Assert.DoesNotContain("ShowTutorial", play.type("wait 1"));
	}

	[Fact]
	public void laterTutorialsTakeOneTap() {
		// Level 4's tutorial goes away with the first tap.
		Assert.Contains("LevelTutorial animator: ShowTutorial", play.level(4));
		Assert.Contains("LevelTutorial animator: ShowHome", play.type("touch 200 300"));
	}
}
