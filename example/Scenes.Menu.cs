// The host's scenes 0 and 1, built in code as the editor would have saved them: the splash, the main
// menu and the persistent UI object (GameManager with its managers and the NGUI widgets they read).
using System;
using UnityEngine;

static partial class Scenes {

	// Levels (2-50), in Scenes.Level.cs.
	static partial void BuildLevel(int index, string name);

	// The in-level HUD and the panels' contents, filled into the persistent UI root (UIPrefab).
	static partial void BuildLevelUI(GameObject uiRoot);

	public static Action Build(int index, string name) {
		if (index == 0)
			return BuildSplash;
		if (index == 1)
			return BuildMenu;
		return delegate { BuildLevel(index, name); };
	}

	// Scene 0: either background, tapped, starts SplashScreen.LoadGame on the camera.
	static void BuildSplash() {
		GameObject cam = Make("Main Camera", null, 0f, 0f);
		cam.tag = "MainCamera";
		cam.transform.localPosition = new Vector3(0f, 0f, -10f);
		cam.AddComponent<Camera>().orthographicSize = 3.2f;
		cam.AddComponent<SplashScreen>();

		Button("BGSprite_1", null, 0f, 0f, "Splash_1");
		Button("BGSprite_2", null, 0f, 0f, "Splash_2");
	}

	// Scene 1: camera, logo, transitions, the menu walker, clouds and the persistent UI object.
	static void BuildMenu() {
		GameObject cam = Make("Main Camera", null, 0f, 2.5f);
		cam.tag = "MainCamera";
		cam.transform.localPosition = new Vector3(0f, 2.5f, -10f);
		cam.AddComponent<Camera>();
		GameObject front = Make("FrontLayer", null, 0f, 0f);
		Make("Grass", front.transform, 0f, 0f).AddComponent<SpriteRenderer>();
		cam.AddComponent<PixelPerfect>().frontLayer = front.transform;

		// Below the front layer until MenuUI's intro raises it to its rest height.
		GameObject logo = Make("Logo", null, 0.15f, -3f);
		logo.AddComponent<SpriteRenderer>();

		LevelTransitions();

		BuildWalker();

		float[] cloudHeights = { 4.6f, 5.2f, 4.2f };
		for (int i = 0; i < cloudHeights.Length; i++) {
			GameObject cloud = Make("Cloud_" + (i + 1), null, -8f + 7f * i, cloudHeights[i]);
			cloud.AddComponent<SpriteRenderer>();
			MoveClouds move = cloud.AddComponent<MoveClouds>();
			move.xStart = 12f;
			move.xEnd = -12f;
		}

		BuildPersistentUI(logo.transform);
	}

	// The completion of a transition goes to the GameManager that survives the loads, as the editor's
	// link to the GameManager prefab does.
	static void WireTransition(EMTransition transition) {
		EventDelegate.Add(transition.onTransitionComplete, delegate {
			if (GameManager.instance != null)
				GameManager.instance.OnTransitionComplete();
		});
	}

	// The menu walker: PlayerMenu (Rigidbody moved by velocity) walking its path points, with its
	// model (Animator) as child 0 and the StopTrigger boxes that make it pause.
	static void BuildWalker() {
		float y = 0.6f;
		float[] points = { -4.5f, 4.5f, -4f };
		Transform[] path = new Transform[points.Length];
		for (int i = 0; i < points.Length; i++)
			path[i] = Make("PathPoint_" + i, null, points[i], y).transform;

		float[] stops = { -1f, 2f };
		GameObject[] boxes = new GameObject[stops.Length];
		for (int i = 0; i < stops.Length; i++) {
			boxes[i] = Make("StopTrigger", null, stops[i], y);
			BoxCollider box = boxes[i].AddComponent<BoxCollider>();
			box.isTrigger = true;
			box.size = new Vector3(0.5f, 2f, 1f);
		}

		GameObject walker = Make("PlayerMenu", null, points[0], y);
		walker.AddComponent<BoxCollider>().size = new Vector3(0.6f, 0.8f, 1f);
		Rigidbody body = walker.AddComponent<Rigidbody>();
		body.useGravity = false;
		GameObject model = Make("Model", walker.transform, 0f, 0f);
		model.AddComponent<SpriteRenderer>();
		model.AddComponent<Animator>();
		PlayerMenu menu = walker.AddComponent<PlayerMenu>();
		menu.pathPoint = path;
		menu.triggerBoxes = boxes;
	}

	// The persistent UI object: the root GameManager carries the managers and the music source; its
	// child UIPrefab (an NGUI root: pixel units, far behind the world so its colliders touch nothing)
	// carries the effects source and every widget.
	static void BuildPersistentUI(Transform logo) {
		GameObject root = Make("GameManager", null, 0f, 0f);
		root.transform.localPosition = new Vector3(0f, 0f, -500f);
		root.layer = 5;
		GameObject ui = Make("UIPrefab", root.transform, 0f, 0f);
		ui.transform.localScale = new Vector3(2f / 640f, 2f / 640f, 2f / 640f);
		ui.AddComponent<AudioSource>();
		GameObject uiCamera = Make("Camera", ui.transform, 0f, 0f);
		uiCamera.transform.localPosition = new Vector3(0f, 0f, -100f);
		uiCamera.AddComponent<Camera>().orthographicSize = 1f;

		GameManager game = root.AddComponent<GameManager>();
		UIManager uiManager = root.AddComponent<UIManager>();
		AudioManager audio = root.AddComponent<AudioManager>();
		root.AddComponent<AudioSource>().loop = true;
		OptionsManager options = root.AddComponent<OptionsManager>();
		ScoreManager score = root.AddComponent<ScoreManager>();
		root.AddComponent<TimeManager>();
		TutorialManager tutorial = root.AddComponent<TutorialManager>();
		MenuUI menu = root.AddComponent<MenuUI>();
		root.AddComponent<PluginsManager>();
		root.AddComponent<IT_Gesture>();

		game.transition = new EMTransition[2];
		game.pixelTransition = new Material();
		game.coinParticle = Make("CoinParticle", ui.transform, -400f, 280f);
		game.coinParticle.AddComponent<ParticleSystem>();
		game.coinParticle.SetActive(false);
		GameObject explosion = Make("BlockExplosion", null, 0f, 0f);
		explosion.AddComponent<ParticleSystem>();
		game.blockExplosion = EngineHost.MakePrefab(explosion).transform;

		audio.hit = new AudioClip("hit");
		audio.explosion = new AudioClip("explosion");
		audio.coin = new AudioClip("coin");
		audio.coinDing = new AudioClip("coinDing");
		audio.pop = new AudioClip("pop");
		audio.waterSplash = new AudioClip("waterSplash");
		audio.roar = new AudioClip("roar");
		audio.respawn = new AudioClip("respawn");
		audio.mushroom = new AudioClip("mushroom");
		audio.jellyfish = new AudioClip("jellyfish");
		audio.wood = new AudioClip("wood");
		audio.transitionOut = new AudioClip("transitionOut");
		audio.transitionInPixel = new AudioClip("transitionInPixel");
		audio.transitionOutPixel = new AudioClip("transitionOutPixel");
		audio.electricity = new AudioClip("electricity");
		audio.door = new AudioClip("door");
		audio.doorSlam = new AudioClip("doorSlam");
		audio.thunder = new AudioClip("thunder");
		audio.fireball = new AudioClip("fireball");
		audio.swipe = new AudioClip("swipe");
		audio.clockTick = new AudioClip("clockTick");
		audio.pipe = new AudioClip("pipe");
		audio.switchSound = new AudioClip("switchSound");
		audio.pumpkinSmash = new AudioClip("pumpkinSmash");
		audio.pumpkinBeep = new AudioClip("pumpkinBeep");
		audio.powerup = new AudioClip("powerup");

		// Main-menu corner buttons (UIManager.menuAnchor), shown once the intro has run.
		GameObject anchor = Make("Anchor_Menu", ui.transform, 0f, 0f);
		uiManager.menuAnchor = anchor;
		Button("Button_MoreGames", anchor.transform, -400f, -260f, "MoreGames");
		Button("Button_RateGame", anchor.transform, -280f, -260f, "RateGame");
		Button("Button_Quit", anchor.transform, 400f, -260f, "Quit");

		menu.logo = logo;
		menu.menuPanels = new GameObject[] { BuildMainPanel(ui.transform), BuildLevelSelect(ui.transform, menu), BuildOptions(ui.transform, options) };

		// In-level panels and HUD: bare here, filled by BuildLevelUI.
		GameObject question = Make("Panel_Question", ui.transform, 0f, 0f);
		uiManager.messageLabel = Label("Label_Message", question.transform, 0f, 60f, "");
		GameObject complete = Make("Panel_LevelComplete", ui.transform, 0f, 0f);
		uiManager.labelTime = Label("Label_Time", complete.transform, 0f, 40f, "");
		uiManager.labelBestTime = Label("Label_BestTime", complete.transform, 0f, 0f, "");
		uiManager.UIPanels = new GameObject[] { question, complete, Make("Panel_Pause", ui.transform, 0f, 0f), Make("Panel_Loading", ui.transform, 0f, 0f) };

		GameObject topLeft = Make("Anchor_TopLeft", ui.transform, -480f, 320f);
		uiManager.coinLabel = Label("Label_Coins", topLeft.transform, 90f, -40f, "x0");
		GameObject top = Make("Anchor_Top", ui.transform, 0f, 320f);
		score.timerLabel = Label("Label_Timer", top.transform, 20f, -40f, "00:00");
		uiManager.clock = Sprite("Sprite_Clock", top.transform, -50f, -40f, "Clock");
		GameObject topRight = Make("Anchor_TopRight", ui.transform, 480f, 320f);
		uiManager.pauseButton = Button("Button_Pause", topRight.transform, -60f, -50f, "Pause");
		uiManager.anchoredUI = new GameObject[] { topLeft, top, topRight, Make("Anchor_Controls", ui.transform, -480f, -320f) };

		GameObject tutorialPanel = Make("Panel_Tutorial", ui.transform, 0f, 0f);
		tutorial.tutorialPanel = tutorialPanel;
		tutorial.tutorialObjects = new GameObject[] {
			Sprite("Sprite_TutorialBG", tutorialPanel.transform, 0f, 0f, "Panel").gameObject,
			Button("Button_ContinueTutorial", tutorialPanel.transform, 0f, -150f, "Continue"),
			Label("Label_TutorialTitle", tutorialPanel.transform, 0f, 150f, "").gameObject,
			Label("Label_TutorialText", tutorialPanel.transform, 0f, 40f, "").gameObject
		};

		BuildLevelUI(ui);
	}

	// menuPanels[0]: starts below the screen; the intro slides it to the centre.
	static GameObject BuildMainPanel(Transform ui) {
		GameObject panel = Make("Panel_MainMenu", ui, 0f, -640f);
		Button("Button_Play", panel.transform, 0f, -40f, "Play");
		Button("Button_Options", panel.transform, -200f, -60f, "Settings_Variant");
		Button("Button_Leaderboards", panel.transform, 200f, -60f, "Highscore");
		return panel;
	}

	// menuPanels[1]: world name, six level slots (sprite, lock, label, stars), paging, the emerald
	// world's six coins with their labels and message.
	static GameObject BuildLevelSelect(Transform ui, MenuUI menu) {
		GameObject panel = Make("Panel_LevelSelect", ui, 0f, 0f);
		menu.worldLabel = Label("Label_World", panel.transform, 0f, 230f, "");
		Button("Button_Previous", panel.transform, -380f, 0f, "Side_l");
		Button("Button_Next", panel.transform, 380f, 0f, "Side_R");
		Button("Button_BackToMainMenu", panel.transform, -400f, -260f, "Back");

		menu.buttonSprites = new UISprite[6];
		menu.locks = new UISprite[6];
		menu.levelLabels = new UILabel[6];
		menu.stars = new UISprite[6];
		for (int i = 0; i < 6; i++) {
			GameObject slot = Button("Button_LoadLevel", panel.transform, -220f + 220f * (i % 3), 100f - 180f * (i / 3), "Level_Slot");
			menu.buttonSprites[i] = slot.GetComponent<UISprite>();
			menu.locks[i] = Sprite("Lock_" + (i + 1), slot.transform, 0f, 0f, "Lock");
			menu.levelLabels[i] = Label("Label_Level_" + (i + 1), slot.transform, 0f, 10f, "");
			menu.stars[i] = Sprite("Stars_" + (i + 1), slot.transform, 0f, -50f, "");
		}

		// The emerald keys MenuUI checks, by the level (as the slots name it) each is found in.
		string[] emeraldLevels = { "1.5", "2.5", "3.3", "4.4", "5.3", "6.2" };
		menu.emeraldMessage = Label("Label_EmeraldMessage", panel.transform, 0f, 170f, "Find the six hidden emeralds to open this world");
		menu.emeraldCoins = new UITexture[6];
		menu.emeraldLabels = new UILabel[6];
		for (int i = 0; i < 6; i++) {
			GameObject coin = Make("EmeraldCoin_" + (i + 1), panel.transform, -300f + 120f * i, 0f);
			menu.emeraldCoins[i] = coin.AddComponent<UITexture>();
			menu.emeraldLabels[i] = Label("Label_Emerald_" + (i + 1), coin.transform, 0f, -70f, emeraldLevels[i]);
		}
		panel.SetActive(false);
		return panel;
	}

	// menuPanels[2]: the two volume sliders and the tutorial and controls checkboxes.
	static GameObject BuildOptions(Transform ui, OptionsManager options) {
		GameObject panel = Make("Panel_Options", ui, 0f, 0f);
		Label("Label_Music", panel.transform, -200f, 120f, "Music");
		options.musicSlider = Slider("Slider_Music", panel.transform, 100f, 120f);
		Label("Label_Audio", panel.transform, -200f, 40f, "Sound");
		options.audioSlider = Slider("Slider_Audio", panel.transform, 100f, 40f);
		Label("Label_Tutorial", panel.transform, -200f, -40f, "Tutorial");
		options.checkbox = Checkbox("Checkbox_Tutorial", panel.transform, 100f, -40f);
		Label("Label_Controls", panel.transform, -200f, -120f, "D-Pad controls");
		options.checkboxControls = Checkbox("Checkbox_Controls", panel.transform, 100f, -120f);
		Button("Button_BackToMainMenu", panel.transform, -400f, -260f, "Back");
		panel.SetActive(false);
		return panel;
	}

	// An object at a local position under parent (or a root), on its parent's layer.
	static GameObject Make(string name, Transform parent, float x, float y) {
		GameObject go = new GameObject(name);
		if (parent != null) {
			go.transform.parent = parent;
			go.layer = parent.gameObject.layer;
		}
		go.transform.localPosition = new Vector3(x, y, 0f);
		go.transform.localScale = Vector3.one;
		return go;
	}

	static UISprite Sprite(string name, Transform parent, float x, float y, string sprite) {
		UISprite s = Make(name, parent, x, y).AddComponent<UISprite>();
		s.spriteName = sprite;
		return s;
	}

	static UILabel Label(string name, Transform parent, float x, float y, string text) {
		UILabel l = Make(name, parent, x, y).AddComponent<UILabel>();
		l.text = text;
		return l;
	}

	// A tappable sprite: NGUI reaches it through its collider, Buttons acts on its name.
	static GameObject Button(string name, Transform parent, float x, float y, string sprite) {
		GameObject go = Sprite(name, parent, x, y, sprite).gameObject;
		go.AddComponent<BoxCollider>().size = new Vector3(120f, 80f, 1f);
		go.AddComponent<Buttons>();
		return go;
	}

	static UISlider Slider(string name, Transform parent, float x, float y) {
		GameObject go = Sprite(name, parent, x, y, "Slider").gameObject;
		go.AddComponent<BoxCollider>().size = new Vector3(200f, 40f, 1f);
		return go.AddComponent<UISlider>();
	}

	static UIToggle Checkbox(string name, Transform parent, float x, float y) {
		GameObject go = Sprite(name, parent, x, y, "Checkbox").gameObject;
		go.AddComponent<BoxCollider>().size = new Vector3(50f, 50f, 1f);
		return go.AddComponent<UIToggle>();
	}
}
