// The host's part: registers the build-settings scene list, starts the splash scene and plays a script
// of taps, touches and keys through the game at 60 frames a second, printing what a player would see.
// Usage: dotnet run --project example -- SCRIPT [--prefs FILE]
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Threading;
using UnityEngine;

/// <summary>
/// Drives the game from a text script: Main registers scenes 0 to 50, boots scene 0, then turns
/// each script line into input through Run. Every input helper advances the game with
/// EngineHost.Frame, and each one stops early once EngineHost.quit is set.
/// </summary>
static class Program {

	static int Main(string[] args) {
		// Numbers joined into strings without an explicit culture, such as floats and vectors in
		// the printed lines, then use '.' as the decimal point whatever the machine's locale.
		Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
		string script = null, prefs = null;
		for (int i = 0; i < args.Length; i++) {
			// "--prefs" takes the next argument as its value. Any other argument becomes the
			// script, and the last one wins, so "a.txt --prefs" with nothing after it makes
			// "--prefs" the script.
			if (args[i] == "--prefs" && i + 1 < args.Length)
				prefs = args[++i];
			else
				script = args[i];
		}
		if (script == null) {
			Console.Error.WriteLine("usage: dotnet run --project example -- SCRIPT [--prefs FILE]");
			return 2;
		}
		// A bare script name that is not found relative to the working directory is looked for
		// beside the built program.
		if (!File.Exists(script) && File.Exists(Path.Combine(AppContext.BaseDirectory, script)))
			script = Path.Combine(AppContext.BaseDirectory, script);
		if (!File.Exists(script)) {
			Console.Error.WriteLine("no such script: " + script);
			return 2;
		}
		// Without --prefs, each run gets a new file name from a fresh GUID, so separate runs never
		// share saved values.
		if (prefs == null)
			prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".txt");
		PlayerPrefs.filePath = prefs;
		EngineHost.Print("[prefs " + prefs + "]");

		// The 51 indices match SceneName's table, and all of them are registered before Boot(0)
		// starts the splash scene.
		for (int i = 0; i <= 50; i++) {
			string name = SceneName(i);
			EngineHost.RegisterScene(i, name, Scenes.Build(i, name));
		}
		EngineHost.Boot(0);

		foreach (string raw in File.ReadAllLines(script)) {
			string line = raw.Trim();
			if (line.Length == 0 || line.StartsWith("#"))
				continue;
			EngineHost.Print("> " + line);
			try {
				// Tokens are split on any run of spaces or tabs. Bad numbers and missing tokens
				// are reported and the script goes on; any other exception ends the run.
				Run(line.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries));
			}
			catch (FormatException) {
				EngineHost.Print("[error] bad number in: " + line);
			}
			catch (IndexOutOfRangeException) {
				EngineHost.Print("[error] missing argument in: " + line);
			}
			// Checked after every command, so a game that quits ends the run with exit code 0 and
			// the remaining lines are skipped.
			if (EngineHost.quit) {
				EngineHost.Print("[quit]");
				return 0;
			}
		}
		return 0;
	}

	// Build settings: 0 splash, 1 main menu, then five levels and a bonus per world for six worlds,
	// the ending, and the two late worlds.
	static string SceneName(int index) {
		if (index == 0)
			return "Splash";
		if (index == 1)
			return "MainMenu";
		if (index == 38)
			return "Ending";
		if (index >= 39 && index <= 43)
			return "Hallow_" + (index - 38);
		if (index == 44)
			return "Bonus7";
		if (index >= 45 && index <= 49)
			return "Emerald_" + (index - 44);
		if (index == 50)
			return "Bonus8";
		// Indices 2 to 37 fall into six blocks of six, five levels and then a bonus. For example,
		// 7 gives world 0, slot 5, "Bonus1"; 8 gives world 1, slot 0, "Level6"; 36 gives world 5,
		// slot 4, "Level30".
		int world = (index - 2) / 6, slot = (index - 2) % 6;
		return slot == 5 ? "Bonus" + (world + 1) : "Level" + (world * 5 + slot + 1);
	}

	static void Run(string[] a) {
		// a[0] always exists because Main skips blank lines. A command missing a later token
		// throws IndexOutOfRangeException, which Main reports.
		switch (a[0]) {
		case "wait":
			Frames(Seconds(a[1]));
			break;
		case "tap":
			// The optional third token picks the k-th matching object; without it the first is
			// used.
			Tap(a[1], a.Length > 2 ? int.Parse(a[2]) : 1);
			break;
		case "drag":
			Drag(a[1], Num(a[2]), Num(a[3]));
			break;
		case "key":
			Key(a[1]);
			break;
		case "touch": {
			List<Vector2> fingers = new List<Vector2>();
			// Coordinates are read in pairs from a[2], for at most two fingers, and an odd
			// leftover token is ignored. With no pair, the throw reuses Main's "missing argument"
			// report.
			for (int i = 2; i + 1 < a.Length && fingers.Count < 2; i += 2)
				fingers.Add(new Vector2(Num(a[i]), Num(a[i + 1])));
			if (fingers.Count == 0)
				throw new IndexOutOfRangeException();
			// At least two frames, so Began and Ended fall on different frames. A single frame
			// would give Began and never Ended.
			Hold(Math.Max(2, Seconds(a[1])), fingers);
			break;
		}
		case "swipe":
			Swipe(new Vector2(Num(a[1]), Num(a[2])), new Vector2(Num(a[3]), Num(a[4])));
			break;
		case "pause":
			// The pause and the resume are sent with exactly one frame between them.
			EngineHost.Broadcast("OnApplicationPause", true);
			Frame();
			EngineHost.Broadcast("OnApplicationPause", false);
			break;
		case "load":
			Application.LoadLevel(int.Parse(a[1]));
			Frame();
			break;
		case "show":
			if (a.Length > 1)
				ShowObject(string.Join(" ", a, 1, a.Length - 1));
			else
				Show();
			break;
		case "map":
			Map(int.Parse(a[1]), int.Parse(a[2]));
			break;
		default:
			EngineHost.Print("[error] unknown command: " + a[0]);
			break;
		}
	}

	static float Num(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }
	/// <summary>
	/// Seconds become whole frames at 60 per second: 0.5 gives 30, and 1.01 gives 60.6, which
	/// rounds to 61.
	/// </summary>
	static int Seconds(string s) { return (int)Math.Round(Num(s) * 60f); }

	static void Frame() {
		// Once the game has quit, no further frames are run, so helpers that call Frame after
		// input do nothing more.
		if (!EngineHost.quit)
			EngineHost.Frame();
	}

	static void Frames(int count) {
		for (int i = 0; i < count && !EngineHost.quit; i++)
			EngineHost.Frame();
	}

	// The k-th active object of that name, in scene order; null when there is none.
	static GameObject Find(string name, int k) {
		// k counts down on each active match, so k = 1 returns the first one; k of 0 or less never
		// reaches 0 and gives null.
		foreach (GameObject go in EngineHost.SceneObjects)
			if (go.name == name && go.activeInHierarchy && --k == 0)
				return go;
		return null;
	}

	// The k-th active object of that name whose collider is enabled, as NGUI's raycast would reach it (a widget shrunk to nothing or switched off is not hit).
	static GameObject Touchable(string command, string name, int k) {
		// left counts matches down the same way as Find. The printed message adds "#k" only when k
		// is above 1.
		int left = k;
		foreach (GameObject go in EngineHost.SceneObjects)
			if (go.name == name && go.activeInHierarchy && go.transform.lossyScale.x != 0f && go.GetComponent<Collider>() != null && go.GetComponent<Collider>().enabled
				&& (go.GetComponent<UIWidget>() == null || go.GetComponent<UIWidget>().enabled) && --left == 0)
				return go;
		EngineHost.Print("[" + command + "] nothing to touch: no " + name + (k > 1 ? " #" + k : "") + " with an enabled collider on screen");
		return null;
	}

	/// <summary>
	/// The press and the release fall on separate frames. Both frames still run when nothing is
	/// found, so a script's timing does not depend on whether the tap hit anything. The release is
	/// skipped if the first frame made the game quit.
	/// </summary>
	static void Tap(string name, int k) {
		GameObject go = Touchable("tap", name, k);
		if (go != null)
			EngineHost.Send(go, "OnPress", true);
		Frame();
		if (go != null && !EngineHost.quit) {
			EngineHost.Send(go, "OnPress", false);
			EngineHost.Send(go, "OnClick");
		}
		Frame();
	}

	static void Drag(string name, float dx, float dy) {
		GameObject go = Touchable("drag", name, 1);
		// Press, drag and release are all delivered before one frame, with the whole (dx, dy) sent
		// as a single OnDrag.
		if (go != null) {
			EngineHost.Send(go, "OnPress", true);
			EngineHost.Send(go, "OnDrag", new Vector2(dx, dy));
			EngineHost.Send(go, "OnPress", false);
		}
		Frame();
	}

	static void Key(string name) {
		KeyCode code;
		// "Jump" is treated as a button; any other name must parse as a KeyCode name, matching
		// case. The key is down for exactly one frame and then both sets are cleared.
		if (name == "Jump")
			Input.buttonsDown.Add(name);
		else if (Enum.TryParse(name, out code))
			Input.keysDown.Add(code);
		else {
			EngineHost.Print("[error] unknown key: " + name);
			return;
		}
		Frame();
		Input.buttonsDown.Clear();
		Input.keysDown.Clear();
	}

	// One or two fingers held for the given frames: Began, Stationary..., Ended.
	static void Hold(int frames, List<Vector2> fingers) {
		for (int f = 0; f < frames && !EngineHost.quit; f++) {
			// The touch list is rebuilt every frame with finger ids 0 and 1 in order, and it is
			// cleared afterwards so no touch lingers into later commands.
			TouchPhase phase = f == 0 ? TouchPhase.Began : f == frames - 1 ? TouchPhase.Ended : TouchPhase.Stationary;
			Input.touches.Clear();
			for (int i = 0; i < fingers.Count; i++)
				Input.touches.Add(new Touch(i, fingers[i], phase));
			EngineHost.Frame();
		}
		Input.touches.Clear();
	}

	// A finger that begins at from, moves over ten frames and lifts at to.
	static void Swipe(Vector2 from, Vector2 to) {
		const int steps = 10;
		// Runs 12 frames. Frame 0 begins at from, frames 1 to 10 move, and frame 11 ends. Because
		// t is capped at 1, frames 10 and 11 both sit at to; for a swipe from (0,0) to (100,0),
		// frame 5 is at (50,0).
		for (int f = 0; f <= steps + 1 && !EngineHost.quit; f++) {
			float t = Math.Min(1f, f / (float)steps);
			Vector2 p = new Vector2(from.x + (to.x - from.x) * t, from.y + (to.y - from.y) * t);
			TouchPhase phase = f == 0 ? TouchPhase.Began : f == steps + 1 ? TouchPhase.Ended : TouchPhase.Moved;
			Input.touches.Clear();
			Input.touches.Add(new Touch(0, p, phase));
			EngineHost.Frame();
		}
		Input.touches.Clear();
	}

	static void Map(int width, int height) {
		// The map is indexed [x, y] and printed one row per y, with '#' for true and '.' for
		// false.
		bool[,] map = new PerlinGenerator().GetLevelMap(width, height);
		for (int y = 0; y < height; y++) {
			char[] row = new char[width];
			for (int x = 0; x < width; x++)
				row[x] = map[x, y] ? '#' : '.';
			EngineHost.Print(new string(row));
		}
	}

	static string F(float f) { return f.ToString("0.00", CultureInfo.InvariantCulture); }
	static string OnOff(bool b) { return b ? "on" : "off"; }

	static void Show() {
		// Prints the scene, visible panels, menu slots, on-screen widgets, actors, game state,
		// camera, audio and prefs, in that order.
		EngineHost.Print("scene " + Application.loadedLevel + " " + Application.loadedLevelName + " (t=" + F(Time.time) + "s)");

		List<string> panels = new List<string>();
		UIManager ui = UIManager.instance;
		if (ui != null && ui.UIPanels != null)
			foreach (GameObject p in ui.UIPanels)
				if (p != null && p.activeInHierarchy)
					panels.Add(p.name + " scale " + F(p.transform.localScale.x));
		if (MenuUI.instance != null && MenuUI.instance.menuPanels != null)
			foreach (GameObject p in MenuUI.instance.menuPanels)
				if (p != null && p.activeInHierarchy)
					panels.Add(p.name + " scale " + F(p.transform.localScale.x) + " at " + p.transform.localPosition);
		if (TutorialManager.instance != null && TutorialManager.instance.tutorialPanel != null && TutorialManager.instance.tutorialPanel.activeInHierarchy)
			panels.Add(TutorialManager.instance.tutorialPanel.name + " scale " + F(TutorialManager.instance.tutorialPanel.transform.localScale.x));
		string anchor = ui != null && ui.menuAnchor != null ? "; menu anchor " + OnOff(ui.menuAnchor.activeInHierarchy) : "";
		EngineHost.Print("panels: " + (panels.Count == 0 ? "none" : string.Join(", ", panels)) + anchor);

		MenuUI menu = MenuUI.instance;
		if (menu != null && menu.logo != null)
			EngineHost.Print("logo: at " + menu.logo.position);
		// The level-select slots in one line; their widgets are left out of the lists below.
		HashSet<GameObject> slotParts = new HashSet<GameObject>();
		// Slots are listed only when menu panel 1 is active and not scaled to zero. The locks,
		// labels and stars arrays are indexed in parallel with buttonSprites.
		if (menu != null && menu.menuPanels != null && menu.menuPanels.Length > 1 && menu.menuPanels[1].activeInHierarchy && menu.menuPanels[1].transform.lossyScale.x != 0f) {
			List<string> slots = new List<string>();
			for (int i = 0; i < menu.buttonSprites.Length; i++) {
				slotParts.Add(menu.buttonSprites[i].gameObject);
				slotParts.Add(menu.locks[i].gameObject);
				slotParts.Add(menu.levelLabels[i].gameObject);
				slotParts.Add(menu.stars[i].gameObject);
				string slot = (i + 1) + ":";
				if (!menu.buttonSprites[i].enabled)
					slot += " hidden";
				else {
					bool locked = menu.locks[i].enabled;
					slot += " \"" + menu.levelLabels[i].text + "\"" + (locked ? " locked" : " open");
					// A note is added only when the state equals the lock flag: a locked slot
					// whose label or collider is enabled, or an open slot whose label or collider
					// is disabled.
					if (menu.levelLabels[i].enabled == locked)
						slot += locked ? " (label shown)" : " (label hidden)";
					if (menu.buttonSprites[i].collider.enabled == locked)
						slot += locked ? " (tappable)" : " (no tap)";
					if (menu.stars[i].enabled && menu.stars[i].spriteName != "")
						slot += " medal " + menu.stars[i].spriteName;
				}
				slots.Add(slot);
			}
			EngineHost.Print("slots: " + string.Join(" | ", slots));
		}

		// Widgets on screen: active, and not inside a panel shrunk to nothing.
		List<string> labels = new List<string>(), sprites = new List<string>(), others = new List<string>();
		foreach (GameObject go in EngineHost.SceneObjects) {
			// One object can appear in several lists if it carries more than one kind of widget.
			if (!go.activeInHierarchy || go.transform.lossyScale.x == 0f || slotParts.Contains(go))
				continue;
			UILabel label = go.GetComponent<UILabel>();
			if (label != null && label.enabled)
				labels.Add(go.name + " \"" + label.text + "\"");
			UISprite sprite = go.GetComponent<UISprite>();
			if (sprite != null && sprite.enabled) {
				Collider c = go.GetComponent<Collider>();
				sprites.Add(go.name + " [" + sprite.spriteName + "]" + (c != null && !c.enabled ? " (no tap)" : ""));
			}
			UITexture texture = go.GetComponent<UITexture>();
			if (texture != null && texture.enabled)
				others.Add(go.name + " " + ColorName(texture.color));
			UISlider slider = go.GetComponent<UISlider>();
			if (slider != null)
				others.Add(go.name + " " + F(slider.value));
			UIToggle toggle = go.GetComponent<UIToggle>();
			if (toggle != null)
				others.Add(go.name + " " + OnOff(toggle.value));
		}
		EngineHost.Print("labels: " + (labels.Count == 0 ? "none" : string.Join(" | ", labels)));
		EngineHost.Print("sprites: " + (sprites.Count == 0 ? "none" : string.Join(" | ", sprites)));
		if (others.Count > 0)
			EngineHost.Print("widgets: " + string.Join(" | ", others));

		PlayerController player = PlayerController.instance;
		if (player != null && player.gameObject.activeInHierarchy) {
			string grounded = player.controller != null ? " grounded=" + player.controller.isGrounded : "";
			EngineHost.Print("player: at " + player.transform.position + " animation " + Animation(player.animator)
				+ " canControl=" + player.canControl + " moving=" + player.isMoving + " jumping=" + player.jumping + grounded
				+ " climbing=" + player.wallClimb + " hanging=" + player.hanging + " swimming=" + player.swimming);
		}
		// A walker's animation is read from the Animator on its first child, if it has one.
		foreach (UnityEngine.Object o in UnityEngine.Object.FindObjectsOfType(typeof(PlayerMenu))) {
			PlayerMenu walker = (PlayerMenu)o;
			Animator model = walker.transform.childCount > 0 ? walker.transform.GetChild(0).GetComponent<Animator>() : null;
			Rigidbody body = walker.GetComponent<Rigidbody>();
			EngineHost.Print("walker: at " + walker.transform.position + " velocity " + (body != null ? body.velocity.ToString() : "-") + " animation " + Animation(model));
		}
		if (GameManager.instance != null)
			EngineHost.Print("game: level " + GameManager.instance.currentLevel + " coins " + GameManager.instance.coinCount
				+ " paused=" + GameManager.instance.paused + " tutorial=" + GameManager.instance.tutorial
				+ (ScoreManager.instance != null ? " timer " + F(ScoreManager.instance.timer) + " tracking=" + ScoreManager.instance.trackTime : ""));

		Camera cam = Camera.main;
		EngineHost.Print(cam != null ? "camera: at " + cam.transform.position + " size " + F(cam.orthographicSize) + " background " + ColorName(cam.backgroundColor) : "camera: none");

		if (AudioManager.instance != null) {
			AudioSource music = AudioManager.instance.audio;
			AudioSource fx = AudioManager.instance.audioSourceFX;
			EngineHost.Print("music: " + (music.clip != null ? music.clip.name : "none") + " volume " + F(music.volume)
				+ (music.isPlaying ? " playing" : " stopped") + (fx != null ? "; effects volume " + F(fx.volume) : ""));
		}
		EngineHost.Print("heard: " + (AudioSource.heard.Count == 0 ? "nothing" : string.Join(", ", AudioSource.heard)));
		// Clearing the sounds after printing makes each "show" report only what was heard since
		// the previous one.
		AudioSource.heard.Clear();

		List<string> prefs = new List<string>();
		foreach (KeyValuePair<string, object> pair in PlayerPrefs.All)
			prefs.Add(pair.Key + "=" + Convert.ToString(pair.Value, CultureInfo.InvariantCulture));
		EngineHost.Print("prefs: " + (prefs.Count == 0 ? "none" : string.Join(", ", prefs)));
	}

	static string Animation(Animator animator) {
		// Reads the Animator's integer parameter "Animation", or "-" when there is no Animator.
		return animator != null ? animator.GetInteger("Animation").ToString() : "-";
	}

	static string ColorName(Color c) {
		// Only an exact match with white, grey or black gets a name; any other colour prints
		// through its ToString.
		if (c == Color.white)
			return "white";
		if (c == Color.grey)
			return "grey";
		if (c == Color.black)
			return "black";
		return c.ToString();
	}

	static void ShowObject(string name) {
		GameObject go = Find(name, 1);
		// If no active object has the name, the first one in any state is used, so hidden objects
		// can still be inspected.
		if (go == null)
			foreach (GameObject g in EngineHost.SceneObjects)
				if (g.name == name) {
					go = g;
					break;
				}
		if (go == null) {
			EngineHost.Print(name + ": no such object");
			return;
		}
		EngineHost.Print(name + ": at " + go.transform.position + " local " + go.transform.localPosition + " scale " + go.transform.localScale
			+ " rotation " + go.transform.eulerAngles + " activeSelf=" + go.activeSelf + " activeInHierarchy=" + go.activeInHierarchy
			+ (go.transform.parent != null ? " parent " + go.transform.parent.name : ""));
		List<string> parts = new List<string>();
		foreach (Component c in go.GetComponents<Component>()) {
			string state = "";
			// Camera is checked on its own rather than in the else-chain, so its details are added
			// after whatever the earlier branch already set.
			if (c is Behaviour)
				state = ((Behaviour)c).enabled ? "" : " (disabled)";
			else if (c is Collider)
				state = ((Collider)c).enabled ? "" : " (disabled)";
			else if (c is Renderer) {
				Material m = ((Renderer)c).material;
				state = (((Renderer)c).enabled ? "" : " (disabled)") + " material " + m.name + (m.mainTexture != null ? " texture " + m.mainTexture.name : "");
			}
			if (c is Camera) {
				Camera cam = (Camera)c;
				state += " background " + ColorName(cam.backgroundColor) + " size " + F(cam.orthographicSize)
					+ " rect (" + F(cam.rect.x) + ", " + F(cam.rect.y) + ", " + F(cam.rect.width) + ", " + F(cam.rect.height) + ")";
			}
			parts.Add(c.GetType().Name + state);
		}
		EngineHost.Print("  components: " + string.Join(", ", parts));
	}
}
