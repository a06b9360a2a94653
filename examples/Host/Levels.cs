/*
 * Builds a playing level as live objects. level() first makes the camera and the Global object,
 * then passes their scripts to helpers that create the colliders, the lop and its parts, carrots,
 * home, wolf, hole, button gates and result screen, and that store the references each script
 * reads. The layout is the same for every gameLevel, which picks only the stored level number, the
 * music clip and whether a tutorial is built. Colliders on groundLayer are the ones the lop's
 * whatIsGround mask selects. lopObject reaches the lop's children by GetChild index, so the order
 * of lopParts cannot change freely.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// Scenes 4 to 15: levels 1 to 12, one layout. The ground's top is at y = -2 the whole way to
// home; the lop starts at x = -2.5 and walks right at 4.08 a second once the fade has ended.
public static partial class Scenes {
	/// <summary>
	/// Layer index of the solid ground and ceiling; lopObject turns it into the mask 1 &lt;&lt; 8 =
	/// 256 for whatIsGround, so only colliders on this layer match that mask.
	/// </summary>
	public const int groundLayer = 8;
	/// <summary>
	/// The order fixes each clip's index in lop.audioClip: Jump is 0 and ButtonPress is 13, the one
	/// lopObject hands to the button audio source, so inserting a name shifts every later index.
	/// </summary>
	private static readonly string[] lopSounds = { "Jump", "Slide", "Land", "Squeezed", "Carrot", "Caught", "Spike", "Fall", "Trap", "Home", "Spring", "HoleIn", "HoleOut", "ButtonPress" };
	/// <summary>
	/// Child names in creation order, so a child's index equals its index here: GetChild(0) is
	/// LopLowerBody, 1 LopBouncer, 5 LopSqueezer and 9 Head, which lopObject reads back.
	/// </summary>
	private static readonly string[] lopParts = { "LopLowerBody", "LopBouncer", "LopBody", "GreyStar", "PotionBubble", "LopSqueezer", "Tail", "Ear", "Bowtie", "Head", "FrontLegs", "BackLegs", "Body" };

	/// <summary>
	/// Makes a new object holding a collider of type T under parent, at local (x, y), which is the
	/// world position when parent is null, and sets its trigger flag, tag and layer; it is Untagged
	/// on layer 0 unless given.
	/// </summary>
	private static T collider<T>(string name, Transform parent, float x, float y, bool trigger, string tag = "Untagged", int layer = 0) where T : Collider2D {
		T c = add<T>(name, parent);
		c.transform.localPosition = new Vector3(x, y);
		c.isTrigger = trigger;
		c.gameObject.tag = tag;
		c.gameObject.layer = layer;
		return c;
	}

	/// <summary>
	/// Same as collider, for a box of the given full width and height centred on (x, y).
	/// </summary>
	private static BoxCollider2D box(string name, Transform parent, float x, float y, float width, float height, bool trigger, string tag = "Untagged", int layer = 0) {
		BoxCollider2D b = collider<BoxCollider2D>(name, parent, x, y, trigger, tag, layer);
		b.size = new Vector2(width, height);
		return b;
	}

	/// <summary>
	/// gameLevel counts from 0, since Scenes.build passes the scene index minus 4.
	/// </summary>
	private static void level(int gameLevel) {
		GameObject cameraObject = make("MainCamera", null, typeof(Camera), typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(CameraScript));
		cameraObject.tag = "MainCamera";
		cameraObject.transform.position = new Vector3(0, 0, -10);
		// With no gravity the camera's body does not fall, and its trigger box reports overlaps
		// without pushing anything.
		cameraObject.GetComponent<Rigidbody2D>().gravityScale = 0;
		cameraObject.GetComponent<BoxCollider2D>().isTrigger = true;
		CameraScript cameraScript = cameraObject.GetComponent<CameraScript>();

		GameObject globalObject = make("Global", null, typeof(GlobalScript), typeof(StopwatchScript));
		GlobalScript global = globalObject.GetComponent<GlobalScript>();
		global.gameLevel = gameLevel;
		// Three levels share a track by integer division: gameLevel 0 to 2 give LevelMusic1, and 7
		// gives 7 / 3 + 1 = LevelMusic3; 90 is the clip length in seconds.
		global.currentGameMusic = clip("LevelMusic" + (gameLevel / 3 + 1), 90);
		global.sceneTransitionScript = transition(cameraObject.GetComponent<Camera>(), null);
		Transform canvas = ui("LevelCanvas", null, 0, 0).transform;
		// Three carrot icons at x = 550, 600 and 650 (500 + 50 * i), y = 320, made inactive
		// straight after.
		global.carrotDisplay = Enumerable.Range(1, 3).Select(i => image("CarrotDisplay" + i, canvas, "carrot", 500 + 50 * i, 320).gameObject).ToArray();
		foreach (GameObject c in global.carrotDisplay)
			c.SetActive(false);

		Transform colliders = make("Colliders", null).transform;
		global.colliders = colliders.gameObject;
		// Centred at x = 24 with width 72 and at y = -3 with height 2, the ground spans x = -12 to
		// 60 and its top is at -2.
		box("Ground", colliders, 24, -3, 72, 2, false, "Ground", groundLayer);
		// The ceiling covers x = 20 to 26 from y = -1.2 up to 0, leaving a gap of 0.8 above the
		// ground; being on groundLayer, it is matched by whatIsGround too.
		box("Ceiling", colliders, 23, -0.6f, 6, 1.2f, false, "Ground", groundLayer);
		// Hazards sit on the ground top: the solid spike spans y = -2 to -1.6 at x = 10, the
		// ravine trigger fills x = 13.25 to 14.75 inside the ground box, and the trap trigger at x
		// = 18 carries its own Animator.
		box("Spike", colliders, 10, -1.8f, 0.5f, 0.4f, false, "Spike");
		box("Ravine", colliders, 14, -2.5f, 1.5f, 1, true, "Ravine");
		box("Trap", colliders, 18, -1.9f, 0.6f, 0.2f, true, "Trap").gameObject.AddComponent<Animator>();

		LopScript lop = lopObject(global);
		global.lop = lop.gameObject;
		cameraScript.globalScript = global;
		cameraScript.lop = lop.gameObject;
		cameraScript.lopScript = lop;

		for (int i = 0; i < 3; i++) {
			// Carrots stand at x = 4, 12 and 24, 0.8 above the ground top, with carrotIndex 0, 1
			// and 2 in that order; unlike the boxes above they have no parent.
			CircleCollider2D carrot = collider<CircleCollider2D>("Carrot" + (i + 1), null, new[] { 4, 12, 24 }[i], -1.2f, true, "Carrot");
			carrot.gameObject.AddComponent<CarrotScript>().carrotIndex = i;
		}

		// Home is an empty marker at x = 41.5 for the camera and the result screen; the two
		// Home-tagged triggers at x = 40 and 41 are separate objects, and the door's sprite starts
		// disabled.
		GameObject home = make("Home", null);
		home.transform.position = new Vector3(41.5f, 0);
		cameraScript.homePos = home.transform;
		box("HomeFront", null, 40, -1.5f, 0.5f, 2, true, "Home");
		box("Door", null, 41, -1.5f, 0.5f, 2, true, "Home").gameObject.AddComponent<SpriteRenderer>().enabled = false;

		WolfScript wolf = make("Wolf", null, typeof(Animator), typeof(BoxCollider2D), typeof(WolfScript)).GetComponent<WolfScript>();
		wolf.GetComponent<BoxCollider2D>().isTrigger = true;
		wolf.Lop = lop.gameObject;
		wolf.globalScript = global;

		hole(global, cameraScript, lop.gameObject);
		button(global);

		add<BackgroundScript>("Background").cam = cameraObject;
		make("Tree", null, typeof(Animator), typeof(EnvironmentScript)).GetComponent<Animator>().enabled = false;

		// Comes after transition() above, because result() copies global.sceneTransitionScript,
		// and before lop.result so the lop gets the finished script.
		global.resultScript = result(global, home);
		lop.result = global.resultScript;
		// Levels 0, 3, 6 and 9 get a tutorial: level 0 shows four panels with IDs 0 to 3, the
		// others one panel with ID gameLevel / 3 + 3, so 3, 6 and 9 give IDs 4, 5 and 6.
		if (gameLevel % 3 == 0)
			global.tutorialScript = levelTutorial(gameLevel == 0 ? 4 : 1, gameLevel == 0 ? 0 : gameLevel / 3 + 3);
	}

	// The lop with its 13 children as lopDisappear reads them, and its own collider that keeps it
	// on the ground while they are off.
	private static LopScript lopObject(GlobalScript global) {
		GameObject lopGameObject = make("Lop", null, typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(Animator), typeof(AudioSource), typeof(AudioSource), typeof(LopScript));
		lopGameObject.tag = "Player";
		// With the box offset -0.2 and height 0.6, the box's bottom is at -1.5 - 0.2 - 0.3 = -2,
		// exactly the ground top, as is the bottom of the LopLowerBody circle added below.
		lopGameObject.transform.position = new Vector3(-2.5f, -1.5f);
		lopGameObject.GetComponent<Rigidbody2D>().gravityScale = 2;
		lopGameObject.GetComponent<BoxCollider2D>().offset = new Vector2(0, -0.2f);
		lopGameObject.GetComponent<BoxCollider2D>().size = new Vector2(0.5f, 0.6f);
		LopScript lop = lopGameObject.GetComponent<LopScript>();
		lop.globalScript = global;
		// The two AudioSources come back in the order they were added: the first for the lop's
		// sounds, the second given ButtonPress as its clip.
		lop.audioSource = lopGameObject.GetComponents<AudioSource>()[0];
		lop.buttonAudioSource = lopGameObject.GetComponents<AudioSource>()[1];
		// Each clip is 0.5 s long and is also entered in Scenes.clips under its name.
		lop.audioClip = lopSounds.Select(s => clip(s, 0.5f)).ToArray();
		lop.buttonAudioSource.clip = lop.audioClip[13];
		lop.whatIsGround = 1 << groundLayer;
		Transform t = lopGameObject.transform;
		// Children in lopParts order: two solid Player-tagged circles for lower body and bouncer,
		// the WolfCatch box, two empty objects, the squeezer trigger 0.5 above the centre, then
		// seven sprite-only parts.
		collider<CircleCollider2D>(lopParts[0], t, 0, -0.2f, false, "Player").radius = 0.3f;
		collider<CircleCollider2D>(lopParts[1], t, 0.2f, 0, false, "Player").radius = 0.25f;
		box(lopParts[2], t, 0, 0, 0.6f, 0.8f, false, "WolfCatch");
		make(lopParts[3], t);
		make(lopParts[4], t);
		box(lopParts[5], t, 0, 0.5f, 0.4f, 0.2f, true);
		for (int i = 6; i < lopParts.Length; i++)
			add<SpriteRenderer>(lopParts[i], t);
		foreach (string part in new[] { "Eye", "Nose", "Mouth" })
			add<SpriteRenderer>(part, t.GetChild(9));
		// Scripts are attached only after all 13 children exist, since the GetChild indices rely
		// on that order.
		LopLowerBodyScript lowerBody = t.GetChild(0).gameObject.AddComponent<LopLowerBodyScript>();
		lowerBody.lop = lopGameObject;
		lowerBody.lopScript = lop;
		LopBouncerScript bouncer = t.GetChild(1).gameObject.AddComponent<LopBouncerScript>();
		bouncer.lop = lopGameObject;
		bouncer.lopScript = lop;
		t.GetChild(5).gameObject.AddComponent<LopSqueezerScript>().lopScript = lop;
		// The ground check sits 0.2 below the lower body's centre; the squeeze check sits at the
		// squeezer's centre.
		lop.groundCheck = make("GroundCheck", t.GetChild(0));
		lop.groundCheck.transform.localPosition = new Vector3(0, -0.2f);
		lop.squeezeCheck = make("SqueezeCheck", t.GetChild(5));
		return lop;
	}

	// A hole at x = 28 whose mask takes the lop to the destination hole at x = 31.
	private static void hole(GlobalScript global, CameraScript cameraScript, GameObject lop) {
		// The hole lies on the ground top at x = 28 with its Animator off; its mask starts at the
		// same spot but inactive.
		HoleScript hole = make("Hole", null, typeof(Animator), typeof(BoxCollider2D), typeof(HoleScript)).GetComponent<HoleScript>();
		hole.transform.position = new Vector3(28, -2);
		hole.GetComponent<BoxCollider2D>().isTrigger = true;
		hole.GetComponent<Animator>().enabled = false;
		hole.lop = lop;
		hole.globalScript = global;
		hole.mask = make("HoleMask", null, typeof(SpriteRenderer), typeof(HoleMaskScript)).GetComponent<HoleMaskScript>();
		hole.mask.transform.position = hole.transform.position;
		hole.mask.cameraScript = cameraScript;
		hole.mask.gameObject.SetActive(false);
		// The destination at x = 31 starts inactive and flagged isGround; the entrance keeps it in
		// hole.destination.
		DestinationHoleScript destination = make("DestinationHole", null, typeof(SpriteRenderer), typeof(Animator), typeof(DestinationHoleScript)).GetComponent<DestinationHoleScript>();
		destination.transform.position = new Vector3(31, -2);
		destination.spriteRender = add<SpriteRenderer>("DestinationMask", destination.transform);
		destination.lop = lop;
		destination.globalScript = global;
		destination.isGround = true;
		destination.gameObject.SetActive(false);
		hole.destination = destination.gameObject;
	}

	// A button at x = 33 and two stick gates beyond it, one closed and one open.
	private static void button(GlobalScript global) {
		// The button sits at x = 33, 0.1 above the ground top, with its Animator off.
		ButtonScript button = make("Button", null, typeof(Animator), typeof(BoxCollider2D), typeof(ButtonScript)).GetComponent<ButtonScript>();
		button.transform.position = new Vector3(33, -1.9f);
		button.GetComponent<BoxCollider2D>().isTrigger = true;
		button.GetComponent<Animator>().enabled = false;
		button.globalScript = global;
		button.stickContainer = new StickContainerScript[2];
		// Stick i stands at x = 36 + 1.5 * i (36 and 37.5) on the ground top, its end at y = 0;
		// only Stick1's container starts with activated true, and stick and container reference
		// each other.
		for (int i = 0; i < 2; i++) {
			string name = "Stick" + (i + 1);
			StickContainerScript container = add<StickContainerScript>(name + "Container");
			container.activated = i == 0;
			StickScript stick = make(name, container.transform, typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(StickScript)).GetComponent<StickScript>();
			stick.gameObject.tag = "Stick";
			stick.transform.position = new Vector3(36 + 1.5f * i, -2);
			stick.container = container;
			stick.stickEnd = make(name + "End", container.transform, typeof(SpriteRenderer), typeof(StickEndScript));
			stick.stickEnd.transform.position = new Vector3(36 + 1.5f * i, 0);
			stick.startHead = make(name + "StartHead", container.transform);
			stick.endHead = make(name + "EndHead", container.transform);
			container.stick = stick;
			button.stickContainer[i] = container;
		}
	}

	private static ResultScript result(GlobalScript global, GameObject home) {
		GameObject resultObject = ui("Result", null, 0, 0, typeof(Animation), typeof(ResultScript));
		global.result = resultObject;
		ResultScript r = resultObject.GetComponent<ResultScript>();
		Transform t = resultObject.transform;
		r.home = home;
		r.sceneTransitionScript = global.sceneTransitionScript;
		r.lopProgress = (RectTransform)ui("LopProgress", t, -231, -100).transform;
		r.lopIconPosition = (RectTransform)ui("LopIcon", t, -231, -100).transform;
		r.lopPercentage = text("LopPercentage", t, 200, -100);
		r.attemptNo = text("AttemptNo", t, 0, 250);
		// Seven death sprites, index 0 for Spike up to 6 for Home, so they are picked by position.
		r.deathIllustration = new[] { "Spike", "Ravine", "Caught", "Squeezed", "Trap", "Arrow", "Home" }.Select(n => new Sprite("Illustration" + n)).ToArray();
		r.deathIllustrationBackObj = ui("DeathInfo", t, 0, 0, typeof(Animator));
		r.deathIllustrationBackObj.GetComponent<Animator>().enabled = false;
		r.deathIllustrationObj = ui("DeathIllustration", t, 0, 100, typeof(Image), typeof(Animator));
		r.deathIllustrationAnim = r.deathIllustrationObj.GetComponent<Animator>();
		r.deathIllustrationAnim.enabled = false;
		r.deathIllustrationTitle = text("DeathTitle", r.deathIllustrationBackObj.transform, 0, 150);
		r.deathIllustrationDetail = text("DeathDetail", r.deathIllustrationBackObj.transform, 0, 50);
		// Three result carrots at x = 0, 100 and 200, inactive at first.
		r.carrots = Enumerable.Range(1, 3).Select(i => ui("ResultCarrot" + i, t, -100 + 100 * i, 0)).ToArray();
		foreach (GameObject c in r.carrots)
			c.SetActive(false);
		r.retryNextIcon = image("RetryNext", t, "retry", 300, -250);
		r.nextSprite = new Sprite("next");
		r.audioSource = add<AudioSource>("ResultSound", t);
		r.audioSourceButton = add<AudioSource>("ResultButtonSound", t);
		// Result sounds by index: 0 ResultShow, 1 Lose, 2 Win, 3 Info.
		r.audioClip = new[] { "ResultShow", "Lose", "Win", "Info" }.Select(n => clip(n, 0.5f)).ToArray();
		return r;
	}

	// The tutorial of levels 1, 4, 7 and 10: its panels, one a tap.
	private static TutorialScript levelTutorial(int panels, int firstPanelID) {
		TutorialScript tutorial = make("LevelTutorial", null, typeof(Animator), typeof(TutorialScript)).GetComponent<TutorialScript>();
		tutorial.anim = tutorial.GetComponent<Animator>();
		tutorial.tutorialPanelScript = new TutorialPanelScript[panels];
		for (int i = 0; i < panels; i++) {
			// Panel i gets index i, panelID firstPanelID + i and its own animated objects, named
			// with i + 1.
			TutorialPanelScript panel = add<TutorialPanelScript>("TutorialPanel" + (i + 1), tutorial.transform);
			panel.index = i;
			panel.panelID = firstPanelID + i;
			panel.lopJump = make("PanelLopJump" + (i + 1), panel.transform, typeof(Animator), typeof(Rigidbody2D));
			// Kinematic, so physics does not move the panel's jumping lop.
			panel.lopJump.GetComponent<Rigidbody2D>().isKinematic = true;
			panel.lopSlide = make("PanelLopSlide" + (i + 1), panel.transform, typeof(Animator));
			panel.spring = make("PanelSpring" + (i + 1), panel.transform, typeof(Animator));
			panel.holeOne = add<Animator>("PanelHoleOne" + (i + 1), panel.transform);
			panel.holeTwo = add<Animator>("PanelHoleTwo" + (i + 1), panel.transform);
			panel.leftPaw = add<Animation>("PanelLeftPaw" + (i + 1), panel.transform);
			panel.rightPaw = add<Animation>("PanelRightPaw" + (i + 1), panel.transform);
			panel.button = add<Animation>("PanelButton" + (i + 1), panel.transform);
			tutorial.tutorialPanelScript[i] = panel;
		}
		return tutorial;
	}
}
