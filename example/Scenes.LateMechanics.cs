// The host's late mechanics: the pieces the late worlds' scripts read, built into the common
// level (Scenes.Level.cs: the hero spawns at the origin and walks toward -x on ground whose top is 0,
// with a pit behind the spawn, +x, past the back edge).
using UnityEngine;

static partial class Scenes {

	static partial void BuildLateMechanics(int index, string name) {
		if (name == "Level25")
			BuildMovingPlatform();
		else if (name == "Level26")
			BuildElectricity();
		else if (name == "Level27")
			BuildGravity();
		else if (name == "Level28" || name == "Level29")
			BuildSpikesAndSpawner();
		else if (name == "Hallow_1")
			BuildHallow1();
		else if (name == "Hallow_2")
			BuildGoo();
		else if (name == "Hallow_4")
			BuildMirror();
		else if (name.StartsWith("Emerald_"))
			BuildEmeraldBlocks();
	}

	// A box at a world position; solid or trigger.
	static GameObject LateBox(string name, Transform parent, float x, float y, float width, float height, bool trigger) {
		GameObject go = Make(name, parent, x, y);
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.size = new Vector3(width, height, 1f);
		box.isTrigger = trigger;
		return go;
	}

	static Material LateMaterial(string name) {
		Material m = new Material();
		m.name = name;
		return m;
	}

	// Level25: MovingPlatform (Rigidbody moved by MovingVelocity) starts at (15, -3, 0), where
	// GameManager.Death puts it back, rises to the back edge level with the ground, then shuttles out
	// over the pit and back.
	static void BuildMovingPlatform() {
		Transform[] path = {
			Make("PlatformPoint_0", null, BackEdge() + 2.2f, -0.5f).transform,
			Make("PlatformPoint_1", null, 14f, -0.5f).transform
		};
		GameObject platform = LateBox("MovingPlatform", null, 15f, -3f, 4f, 1f, false);
		platform.AddComponent<Rigidbody>().useGravity = false;
		platform.AddComponent<MovingVelocity>().pathPoint = path;
	}

	// Level26: the Electricity trigger on the path, its colliders (children, tag Death) switched on
	// and off.
	static void BuildElectricity() {
		GameObject zone = LateBox("Electricity", null, -3.5f, GroundTop(3.5f) + 1f, 2f, 2f, true);
		GameObject[] beams = {
			LateBox("ElectricBeam_0", zone.transform, 0.6f, 0f, 0.2f, 2f, true),
			LateBox("ElectricBeam_1", zone.transform, -0.6f, 0f, 0.2f, 2f, true)
		};
		foreach (GameObject beam in beams)
			beam.tag = "Death";
		zone.AddComponent<Electricity>().electricity = beams;
	}

	// Level27: GravityManager, and a roof over the path (bottom at 3) for the hero to stand on when
	// gravity is flipped.
	static void BuildGravity() {
		Make("GravityManager", null, 0f, 0f).AddComponent<GravityManager>();
		LateBox("Roof", null, -15f, GroundTop(0f) + 3.5f, 50f, 1f, false);
	}

	// Level28, Level29: a vertical SpikePlatform across the path (rising from under the ground to
	// endValue 6), a horizontal one turned so its up is -x (running over the hero's head from behind
	// the spawn to endValue -20), and SpawnManager's blocks, a bridge over the pit behind the spawn
	// that appear one at a time.
	static void BuildSpikesAndSpawner() {
		GameObject vertical = LateBox("SpikePlatform_V", null, -8f, -8f, 1f, 0.5f, true);
		vertical.tag = "Death";
		vertical.AddComponent<SpikePlatform>().endValue = 6f;

		GameObject horizontal = LateBox("SpikePlatform_H", null, 8f, 3f, 1f, 0.5f, true);
		horizontal.tag = "Death";
		horizontal.transform.localEulerAngles = new Vector3(0f, 0f, 90f);
		SpikePlatform spikes = horizontal.AddComponent<SpikePlatform>();
		spikes.horizontal = true;
		spikes.endValue = -20f;

		float edge = BackEdge();
		GameObject[] blocks = new GameObject[4];
		for (int i = 0; i < blocks.Length; i++) {
			blocks[i] = LateBox("SpawnBlock_" + i, null, edge + 0.5f + i, -0.5f, 1f, 1f, false);
			blocks[i].SetActive(false);
		}
		Make("SpawnManager", null, 0f, 0f).AddComponent<SpawnManager>().blocks = blocks;
	}

	// Hallow_1: Thunder, Hollow_BG under the camera, and a Pumpkin on the path (children 0 the flash
	// and 1 the remains, hidden until it explodes).
	static void BuildHallow1() {
		Make("Thunder", null, 0f, 0f).AddComponent<Thunder>().darkBlue = new Color(0.05f, 0.08f, 0.3f);
		Make("Hollow_BG", GameObject.Find("Main Camera").transform, 0f, 0f).AddComponent<Hollow_BG>();

		GameObject pumpkin = LateBox("Pumpkin", null, -27.5f, GroundTop(27.5f) + 0.5f, 1f, 1f, true);
		pumpkin.AddComponent<Renderer>();
		Make("PumpkinFlash", pumpkin.transform, 0f, 0f).SetActive(false);
		Make("PumpkinRemains", pumpkin.transform, 0f, 0f).SetActive(false);
		pumpkin.AddComponent<Pumpkin>().pumpkinMat = new Material[] { LateMaterial("Pumpkin"), LateMaterial("PumpkinLit") };
	}

	// Hallow_2: four Switches along the path, the goo (a Death trigger at GooManager's heights), the
	// moving platforms over the pit, and the hidden platform with its mushroom (tag Jump, child with
	// the Animation the hero's bounce plays).
	static void BuildGoo() {
		float[] switchAt = { 1.5f, 3.5f, 5.5f, 7.5f };
		Switch[] switches = new Switch[switchAt.Length];
		for (int i = 0; i < switches.Length; i++) {
			GameObject go = LateBox("Switch_" + i, null, -switchAt[i], GroundTop(switchAt[i]) + 0.5f, 0.5f, 1f, true);
			go.AddComponent<Renderer>();
			switches[i] = go.AddComponent<Switch>();
			switches[i].switchTexture = new Material[] { LateMaterial("SwitchUp"), LateMaterial("SwitchDown") };
		}

		GameObject goo = LateBox("Goo", null, -15f, -14f, 60f, 10f, true);
		goo.tag = "Death";

		GameObject[] platforms = {
			LateBox("GooPlatform_0", null, 5.5f, -0.5f, 1.5f, 1f, false),
			LateBox("GooPlatform_1", null, 7.5f, -0.5f, 1.5f, 1f, false)
		};

		GameObject hidden = LateBox("HiddenPlatform", null, 10f, -18f, 2f, 1f, false);
		GameObject mushroom = LateBox("HiddenMushroom", hidden.transform, 0f, 1f, 1f, 1f, false);
		mushroom.tag = "Jump";
		Make("Mushroom", mushroom.transform, 0f, 0f).AddComponent<Animation>();

		GooManager manager = Make("GooManager", null, 0f, 0f).AddComponent<GooManager>();
		manager.switches = switches;
		manager.goo = goo.transform;
		manager.movingPlatforms = platforms;
		manager.hiddenPlatform = hidden.transform;
		manager.hiddenMushroom = mushroom;
	}

	// Hallow_4: the MirrorManager trigger just past the spawn; the mirror floor 4 units above the
	// ground (Stage lifts and drops the hero by 4); HallowSwitches where each stage leaves the hero
	// (0 below, 2 and 1 above, 3 below); the HiddenPig; the camera target; fireballs and coins in the
	// mirror sky; the ending platforms; the four hidden assets the script places itself.
	static void BuildMirror() {
		float top = GroundTop(0f);
		LateBox("MirrorFloor", null, -7.25f, top + 3.5f, 11.5f, 1f, false);

		float[] switchX = { -3f, -9f, -6f, -11f };
		float[] switchY = { 0.5f, 4.5f, 4.5f, 0.5f };
		HallowSwitch[] switches = new HallowSwitch[4];
		for (int i = 0; i < switches.Length; i++) {
			GameObject go = LateBox("HallowSwitch_" + i, null, switchX[i], top + switchY[i], 0.5f, 1f, true);
			go.AddComponent<Renderer>();
			switches[i] = go.AddComponent<HallowSwitch>();
			switches[i].switchTexture = new Material[] { LateMaterial("SwitchUp"), LateMaterial("SwitchDown") };
		}

		GameObject pig = Make("HiddenPig", null, 0f, -3f);
		pig.AddComponent<HiddenPig>();

		GameObject[] fireballs = new GameObject[6];
		GameObject[] coins = new GameObject[6];
		for (int i = 0; i < 6; i++) {
			fireballs[i] = Make("Fireball_" + i, null, -3f - 2f * i, 8f);
			coins[i] = Make("MirrorCoin_" + i, null, -3f - 2f * i, 6.5f);
		}

		GameObject[] assets = new GameObject[4];
		for (int i = 0; i < assets.Length; i++)
			assets[i] = Make("HiddenAsset_" + i, null, 0f, -20f);

		GameObject ending = LateBox("EndingPlatforms", null, -13f, top + 2.5f, 2f, 0.5f, false);

		GameObject mirror = LateBox("MirrorManager", null, -1f, top + 1f, 0.5f, 2f, true);
		MirrorManager manager = mirror.AddComponent<MirrorManager>();
		manager.hiddenAssets = assets;
		manager.switches = switches;
		manager.hiddenPig = pig;
		manager.cameraTarget = Make("CameraTarget", null, -7f, 2f).transform;
		manager.fireballs = fireballs;
		manager.endingPlatforms = ending;
		manager.coins = coins;
	}

	// Emerald_1-5: EmeraldBlocks with four blocks (children at local height 2), a bridge level with
	// the ground over the pit behind the spawn.
	static void BuildEmeraldBlocks() {
		GameObject manager = Make("EmeraldBlocks", null, BackEdge() + 0.5f, -2.5f);
		Transform[] blocks = new Transform[4];
		for (int i = 0; i < blocks.Length; i++)
			blocks[i] = LateBox("EmeraldBlock_" + i, manager.transform, i, 2f, 1f, 1f, false).transform;
		manager.AddComponent<EmeraldBlocks>().blocks = blocks;
	}
}
