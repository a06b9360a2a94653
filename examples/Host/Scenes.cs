/*
 * Builds each scene's objects directly in code. build empties the clip table and sends index 0 to
 * boot, 1 and 2 to the two comics, 3 to the menu and every other index to level(index - 4). Small
 * helpers make a named GameObject with its components and parent, add UI elements placed by
 * anchored position, and enter each AudioClip in clips under its name. The builders then fill the
 * public fields of the scripts, so every reference they set is in place once build returns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// The objects of each scene, built in code and wired as the fields and callers in src/ show.
public static partial class Scenes {
	// The clips of the scene loaded, by name, so that a typed line can hand one to a script.
	public static readonly Dictionary<string, AudioClip> clips = new Dictionary<string, AudioClip>();

	/// <summary>
	/// Any index above 3, or below 0, goes to level(index - 4), so scene 7 builds gameLevel 3;
	/// clips is emptied first so a name finds only a clip of the scene now built.
	/// </summary>
	public static void build(int index) {
		clips.Clear();
		switch (index) {
		case 0:
			boot();
			break;
		case 1:
			animatedComic();
			break;
		case 2:
			flatComic();
			break;
		case 3:
			menu();
			break;
		default:
			level(index - 4);
			break;
		}
	}

	/// <summary>
	/// The components are added with the object, then the parent is set; a null parent leaves it at
	/// the root.
	/// </summary>
	private static GameObject make(string name, Transform parent, params Type[] types) {
		GameObject g = new GameObject(name, types);
		g.transform.parent = parent;
		return g;
	}

	private static T add<T>(string name, Transform parent = null) where T : Component => make(name, parent, typeof(T)).GetComponent<T>();

	// A UI element: a RectTransform at (x, y) in its parent, with the components named.
	private static GameObject ui(string name, Transform parent, float x, float y, params Type[] types) {
		// RectTransform goes first so the object's transform is a RectTransform, which the cast
		// below needs.
		GameObject g = make(name, parent, types.Prepend(typeof(RectTransform)).ToArray());
		((RectTransform)g.transform).anchoredPosition = new Vector2(x, y);
		return g;
	}

	private static Image image(string name, Transform parent, string sprite, float x = 0, float y = 0) {
		Image i = ui(name, parent, x, y, typeof(Image)).GetComponent<Image>();
		i.sprite = new Sprite(sprite);
		return i;
	}

	private static Text text(string name, Transform parent, float x = 0, float y = 0) => ui(name, parent, x, y, typeof(Text)).GetComponent<Text>();

	/// <summary>
	/// The assignment stores the clip under its name and returns it; a later clip with the same
	/// name in one scene replaces the entry.
	/// </summary>
	private static AudioClip clip(string name, float length) => clips[name] = new AudioClip(name, length);

	/// <summary>
	/// Only cameras given a tag get one; the rest stay Untagged.
	/// </summary>
	private static Camera camera(string name, string tag = "Untagged") {
		Camera c = add<Camera>(name);
		c.gameObject.tag = tag;
		return c;
	}

	/// <summary>
	/// The transition camera and the icon start disabled; uiCanvas is null in the comics and
	/// levels, while the menu passes its main canvas group.
	/// </summary>
	private static SceneTransitionScript transition(Camera mainCamera, CanvasGroup uiCanvas) {
		SceneTransitionScript t = add<SceneTransitionScript>("SceneTransition");
		t.mainCamera = mainCamera;
		t.transitionCamera = add<Camera>("TransitionCamera", t.transform);
		t.transitionCamera.enabled = false;
		t.transitionCanvas = add<Canvas>("TransitionCanvas", t.transform);
		t.uiCanvasToDisable = uiCanvas;
		t.sceneTransitionImage = image("TransitionImage", t.transitionCanvas.transform, "Transition");
		t.sceneTransitionIconImage = image("TransitionIcon", t.transitionCanvas.transform, "LopIcon");
		t.sceneTransitionIconImage.enabled = false;
		t.sceneTransitionIconRectTransform = t.sceneTransitionIconImage.rectTransform;
		t.transitionSphere = make("TransitionSphere", t.transform);
		return t;
	}

	/// <summary>
	/// Scene 0 holds only the game and music managers, with no camera.
	/// </summary>
	private static void boot() {
		add<GameManagerScript>("GameManager");
		make("MusicManager", null, typeof(AudioSource), typeof(MusicManager));
	}

	private static void animatedComic() {
		Camera cam = camera("MainCamera", "MainCamera");
		GameObject comic = make("Comic", null, typeof(Animator), typeof(ComicGlobalScript), typeof(ComicScript));
		ComicGlobalScript global = comic.GetComponent<ComicGlobalScript>();
		comic.GetComponent<ComicScript>().comicGlobalScript = global;
		global.page1Anim = add<Animator>("Page1", comic.transform);
		global.page2Anim = add<Animator>("Page2", comic.transform);
		global.page3Anim = add<Animator>("Page3", comic.transform);
		// Only Page1's Animator starts enabled.
		global.page2Anim.enabled = global.page3Anim.enabled = false;
		global.comicMusic = clip("ComicMusic", 60);
		global.sceneTransitionScript = transition(cam, null);
	}

	private static void flatComic() {
		Camera cam = camera("MainCamera", "MainCamera");
		GameObject comic = make("ComicFlat", null, typeof(SpriteRenderer), typeof(ComicFlatScript));
		ComicFlatScript flat = comic.GetComponent<ComicFlatScript>();
		flat.spriteRenderer = comic.GetComponent<SpriteRenderer>();
		flat.spriteRenderer.sprite = new Sprite("Comic");
		flat.sceneTransitionScript = transition(cam, null);
	}

	/// <summary>
	/// Closed position is (x, y) and opened position (x, openedY), both in canvas units.
	/// </summary>
	private static StartScript.StartButtons startButton(string name, Transform parent, string sprite, float x, float y, float openedY) {
		Image icon = image(name, parent, sprite, x, y);
		return new StartScript.StartButtons { gameObject = icon.gameObject, rectTransform = icon.rectTransform, iconImage = icon,
			closedPosition = new Vector2(x, y), openedPosition = new Vector2(x, openedY) };
	}

	private static void menu() {
		Camera mainCamera = camera("MainCamera", "MainCamera");
		GameObject canvasObject = ui("MainCanvas", null, 0, 0, typeof(Animator), typeof(CanvasGroup), typeof(GraphicRaycaster));
		Transform canvas = canvasObject.transform;
		RectTransform canvasRect = (RectTransform)canvas;
		canvasRect.sizeDelta = new Vector2(1280, 720);

		StartScript s = add<StartScript>("Menu");
		s.mainCamera = mainCamera;
		// The extra cameras are made before levelSelect runs, because it hands uiCamera to the
		// scroll panel.
		s.uiCamera = camera("UICamera");
		s.statisticCamera = camera("StatisticCamera");
		s.creditsCamera = camera("CreditsCamera");
		s.mainCanvas = new StartScript.Canvas { gameObject = canvasObject, rectTransform = canvasRect, anim = canvasObject.GetComponent<Animator>() };
		GameObject tutorialCanvas = ui("TutorialCanvas", null, 0, 0, typeof(Animator));
		((RectTransform)tutorialCanvas.transform).sizeDelta = new Vector2(1280, 720);
		s.tutorialCanvas = new StartScript.Canvas { gameObject = tutorialCanvas, rectTransform = (RectTransform)tutorialCanvas.transform, anim = tutorialCanvas.GetComponent<Animator>() };

		s.settingsOn = new Sprite("settingsOn");
		s.settingsOff = new Sprite("settingsOff");
		s.musicOn = new Sprite("musicOn");
		s.musicOff = new Sprite("musicOff");
		s.soundOn = new Sprite("soundOn");
		s.soundOff = new Sprite("soundOff");
		s.playButton = startButton("PlayButton", canvas, "play", 0, -100, -100);
		// Settings, music and sound share the closed spot (560, -300) and open to y = -300, -172
		// and -44, 128 apart; settings and statistic have the same y open and closed.
		s.startButtons = new[] {
			startButton("SettingsButton", canvas, "settingsOn", 560, -300, -300),
			startButton("MusicButton", canvas, "musicOn", 560, -300, -172),
			startButton("SoundButton", canvas, "soundOn", 560, -300, -44),
			startButton("StatisticButton", canvas, "statistic", 430, -300, -300)
		};
		s.supportButtons = new[] {
			startButton("FacebookButton", canvas, "facebook", -560, -300, -300),
			startButton("TwitterButton", canvas, "twitter", -430, -300, -300)
		};
		s.homeButton = startButton("HomeButton", canvas, "home", -560, 300, 300);
		Image title = image("Title", canvas, "title", 0, 150);
		s.title = new StartScript.Title { gameObject = title.gameObject, transform = title.transform, image = title };

		// Statistics and its data child both start 720 down; shown, the outer one sits at 0 and
		// the data 40 lower, relative to its parent.
		GameObject statistics = ui("Statistics", canvas, 0, -720);
		GameObject statisticsData = ui("StatisticsData", statistics.transform, 0, -720, typeof(StatisticScript));
		StatisticScript statisticScript = statisticsData.GetComponent<StatisticScript>();
		// Twelve Text objects named label1 to label12, in that order, directly under the data
		// panel.
		Text[] column(string label) => Enumerable.Range(1, 12).Select(i => text(label + i, statisticsData.transform)).ToArray();
		statisticScript.time = column("Time");
		statisticScript.death = column("Deaths");
		statisticScript.win = column("Wins");
		statisticScript.carrot = column("Carrots");
		s.statistics = new StartScript.Statistics { gameObject = statistics, rectTransform = (RectTransform)statistics.transform,
			hiddenPosition = new Vector2(0, -720), shownPosition = Vector2.zero,
			statisticsData = new StartScript.StatisticsData { gameObject = statisticsData, rectTransform = (RectTransform)statisticsData.transform,
				hiddenPosition = new Vector2(0, -720), shownPosition = new Vector2(0, -40) } };

		// The curtain starts with its image off and alpha 0, with 0.5 stored as its end alpha.
		GameObject curtain = ui("Curtain", canvas, 0, 0, typeof(Image), typeof(CanvasGroup));
		curtain.GetComponent<Image>().enabled = false;
		curtain.GetComponent<CanvasGroup>().alpha = 0;
		s.curtain = new StartScript.Curtain { gameObject = curtain, rectTransform = (RectTransform)curtain.transform, image = curtain.GetComponent<Image>(),
			canvasGroup = curtain.GetComponent<CanvasGroup>(), startAlpha = 0, endAlpha = 0.5f };

		levelSelect(s, canvas, canvasRect);

		GameObject credits = ui("Credits", canvas, 0, -720, typeof(CanvasGroup));
		s.credits = new StartScript.Credits { gameObject = credits, rectTransform = (RectTransform)credits.transform, canvasGroup = credits.GetComponent<CanvasGroup>(),
			hiddenDownPosition = new Vector2(0, -720), hiddenUpPosition = new Vector2(0, 1440) };
		// The credits exit starts neither blocking raycasts nor interactable.
		s.creditsExit = ui("CreditsExit", canvas, 0, 0, typeof(CanvasGroup)).GetComponent<CanvasGroup>();
		s.creditsExit.blocksRaycasts = s.creditsExit.interactable = false;

		menuTutorial(s, tutorialCanvas);

		s.themeBackground = make("ThemeBackground", null).transform;
		s.sceneTransitionScript = transition(mainCamera, canvasObject.GetComponent<CanvasGroup>());
		s.audioSource = add<AudioSource>("MenuSound");
		// Click is only entered in clips, not kept on the menu script, so it is reached by name.
		clip("Click", 0.2f);
		s.audioClip = Enumerable.Range(1, 4).Select(i => clip("StageMusic" + i, 90)).ToArray();
		// The exit panel waits at y = 720, one canvas height up.
		s.exitPanel = (RectTransform)ui("ExitPanel", canvas, 0, 720).transform;
	}

	/// <summary>
	/// Four stage pages, each 1280 wide, centred at x = 640, 1920, 3200 and 4480, each with three
	/// level entries at x = -400, 0 and 400; levels are numbered stage * 3 + i, so details[k]
	/// belongs to Level(k + 1).
	/// </summary>
	private static void levelSelect(StartScript s, Transform canvas, RectTransform canvasRect) {
		GameObject panel = ui("LevelSelect", canvas, 0, 0, typeof(ScrollPanelScript), typeof(SnapScript), typeof(HorizontalLayoutGroup), typeof(ScrollLayoutScript));
		ScrollPanelScript scroll = panel.GetComponent<ScrollPanelScript>();
		scroll.canvas = canvasRect;
		scroll.cam = s.uiCamera;
		SnapScript snap = panel.GetComponent<SnapScript>();
		snap.startScript = s;
		snap.inStage = true;
		ScrollLayoutScript layout = panel.GetComponent<ScrollLayoutScript>();
		layout.canvas = canvasRect;
		s.stagePanels = new RectTransform[4];
		List<StartScript.LevelSelectDetail> details = new List<StartScript.LevelSelectDetail>();
		for (int stage = 0; stage < 4; stage++) {
			GameObject stagePanel = ui("Stage" + (stage + 1), panel.transform, 640 + 1280 * stage, 0, typeof(LayoutElement));
			stagePanel.GetComponent<LayoutElement>().minWidth = 1280;
			// Reassigned on every page, so the layout ends holding the last page's element.
			layout.item = stagePanel.GetComponent<LayoutElement>();
			s.stagePanels[stage] = (RectTransform)stagePanel.transform;
			for (int i = 1; i <= 3; i++) {
				string level = "Level" + (stage * 3 + i);
				Transform entry = ui(level, stagePanel.transform, -400 + 400 * (i - 1), 0).transform;
				Transform unlocked = ui(level + "Unlocked", entry, 0, 0).transform;
				Transform locked = ui(level + "Locked", entry, 0, 0).transform;
				// Three disabled carrots per level at x = -60, 0 and 60, 80 below the entry.
				Image[] carrots = Enumerable.Range(1, 3).Select(c => image(level + "Carrot" + c, unlocked, "carrot", -60 + 60 * (c - 1), -80)).ToArray();
				foreach (Image c in carrots)
					c.enabled = false;
				details.Add(new StartScript.LevelSelectDetail { unlocked = unlocked, locked = locked, lockedNote = text(level + "LockedNote", locked),
					lockedCarrot = text(level + "LockedCarrot", locked), percentage = text(level + "Percentage", unlocked), carrotFront = carrots });
			}
		}
		s.levelSelectParent = new StartScript.LevelSelect { gameObject = panel, rectTransform = (RectTransform)panel.transform, snapScript = snap,
			scrollPanelScript = scroll, levelSelectDetail = details.ToArray() };
		// Both signposts start at (0, -100), each with a text child.
		s.leftSignpost = (RectTransform)ui("LeftSignpost", canvas, 0, -100, typeof(Button)).transform;
		s.rightSignpost = (RectTransform)ui("RightSignpost", canvas, 0, -100, typeof(Button)).transform;
		s.leftSignpostText = text("LeftSignpostText", s.leftSignpost);
		s.rightSignpostText = text("RightSignpostText", s.rightSignpost);
	}

	private static void menuTutorial(StartScript s, GameObject tutorialCanvas) {
		TutorialScript tutorial = make("Tutorial", tutorialCanvas.transform, typeof(Animator), typeof(TutorialScript)).GetComponent<TutorialScript>();
		tutorial.anim = tutorial.GetComponent<Animator>();
		// The menu tutorial has a single panel, unlike levelTutorial in a level.
		tutorial.tutorialPanelScript = new[] { add<TutorialPanelScript>("TutorialPanel", tutorial.transform) };
		s.tutorialScript = tutorial;

		GameObject content = ui("TutorialContent", tutorialCanvas.transform, 0, 0, typeof(ScrollPanelScript), typeof(SnapScript), typeof(HorizontalLayoutGroup), typeof(ScrollLayoutScript));
		s.tutorialContent = new StartScript.TutorialContent { gameObject = content, rectTransform = (RectTransform)content.transform };
		ScrollPanelScript scroll = content.GetComponent<ScrollPanelScript>();
		scroll.canvas = (RectTransform)tutorialCanvas.transform;
		ScrollLayoutScript layout = content.GetComponent<ScrollLayoutScript>();
		layout.canvas = scroll.canvas;
		// Six pages 800 wide, centred at x = 640 + 840 * page: 640, 1480, 2320 and so on up to
		// 4840.
		for (int page = 0; page < 6; page++) {
			GameObject p = ui("TutorialPage" + (page + 1), content.transform, 640 + 840 * page, 0, typeof(LayoutElement));
			p.GetComponent<LayoutElement>().minWidth = 800;
			layout.item = p.GetComponent<LayoutElement>();
		}

		TutorialSpriteScript sprites = add<TutorialSpriteScript>("TutorialSprites", tutorialCanvas.transform);
		// This snap gets a TutorialSpriteScript and no StartScript, the reverse of the level
		// select's, so after a snap it switches tutorial animations here and checks signposts
		// there.
		content.GetComponent<SnapScript>().tutorialSpriteScript = sprites;
		sprites.lopJump = make("TutorialLopJump", sprites.transform, typeof(Animator), typeof(Rigidbody2D));
		sprites.lopSlide = make("TutorialLopSlide", sprites.transform, typeof(Animator));
		sprites.spring = make("TutorialSpring", sprites.transform, typeof(Animator));
		sprites.holeOne = add<Animator>("TutorialHoleOne", sprites.transform);
		sprites.holeTwo = add<Animator>("TutorialHoleTwo", sprites.transform);
		sprites.leftPaw = add<Animation>("TutorialLeftPaw", sprites.transform);
		sprites.rightPaw = add<Animation>("TutorialRightPaw", sprites.transform);
		sprites.button = add<Animation>("TutorialButton", sprites.transform);

		ScrollResolutionScript resolution = add<ScrollResolutionScript>("TutorialResolution", tutorialCanvas.transform);
		resolution.subCam = camera("TutorialCamera");
		resolution.mainCanvas = scroll.canvas;
		resolution.hLine = (RectTransform)ui("TutorialLine", tutorialCanvas.transform, 0, 0).transform;
		// The line is 800 by 2, as wide as a tutorial page.
		resolution.hLine.sizeDelta = new Vector2(800, 2);
		resolution.mainPanel = (RectTransform)content.transform;
	}
}
