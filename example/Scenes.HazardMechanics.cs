// The host's hazard mechanics: colour switches, fireballs, snowballs, rising lava, pillars,
// fall triggers and spike walls, built into the common level (Scenes.Level.cs) from what each script
// reads. The hero spawns at the origin and walks toward -x ("along" = -x); behind the spawn (+x) the
// ground ends at an edge over the pit whose floor is the death zone.
using UnityEngine;

static partial class Scenes {

	static partial void BuildHazardMechanics(int index, string name) {
		switch (name) {
		case "Bonus1":
		case "Bonus8":
			HazardColorSwitch(name);
			break;
		case "Level11":
			HazardStillFireball();
			break;
		case "Bonus3":
		case "Bonus4":
			HazardColorSequence(name);
			break;
		case "Level16":
			HazardSnowballs();
			break;
		case "Level21":
			HazardRisingLava();
			break;
		case "Level22":
		case "Level23":
			HazardFireballs();
			break;
		case "Level24":
			HazardFallTriggers();
			break;
		case "Bonus5":
			HazardColorBonus5();
			break;
		case "Hallow_5":
			HazardStillFireball();
			HazardFallTriggers();
			break;
		}
	}

	static GameObject HazardCamera() {
		foreach (GameObject go in EngineHost.SceneObjects)
			if (go.name == "Main Camera" && go.tag == "MainCamera")
				return go;
		return null;
	}

	static Material HazardMaterial(string name) {
		Material m = new Material();
		m.name = name;
		return m;
	}

	// A block seen against the background: a sprite, solid when solid is set.
	static GameObject HazardBlock(string name, string tag, float along, float y, bool solid) {
		GameObject block = solid ? LevelBox(name, tag, Vector3.zero, along, y, 1f, 1f, false) : Make(name, null, -along, y);
		block.tag = tag;
		block.AddComponent<SpriteRenderer>();
		return block;
	}

	// A colour trigger standing on the path: the block (tag, renderer) with child 0, the trigger the
	// hero walks into (same tag), whose parent the colour managers recolour.
	static GameObject HazardColorTrigger(string name, string tag, float along, Material material) {
		GameObject block = Make(name, null, -along, GroundTop(along) + 0.5f);
		block.tag = tag;
		block.AddComponent<SpriteRenderer>().material = material;
		GameObject touch = Make(name + "_Touch", block.transform, 0f, 0.5f);
		touch.tag = tag;
		BoxCollider box = touch.AddComponent<BoxCollider>();
		box.size = new Vector3(0.8f, 2f, 1f);
		box.isTrigger = true;
		return block;
	}

	// Bonus1, Bonus8: ColorManager on the camera swaps the White and Black blocks' renderers (and on
	// Bonus8 the mushrooms' first children) every switchTime.
	static void HazardColorSwitch(string name) {
		HazardCamera().AddComponent<ColorManager>();
		for (int i = 0; i < 3; i++) {
			HazardBlock("WhiteBlock_" + i, "White", 3f + 3f * i, 3f, false);
			HazardBlock("BlackBlock_" + i, "Black", 4.5f + 3f * i, 3f, false);
		}
		if (name == "Bonus8") {
			GameObject black = Make("Mushroom_B", null, -6f, 4.5f);
			black.tag = "Jump";
			Make("Mushroom_B_Cap", black.transform, 0f, 0.3f).AddComponent<SpriteRenderer>();
			GameObject white = Make("Mushroom_W", null, -9f, 4.5f);
			white.tag = "Jump";
			Make("Mushroom_W_Cap", white.transform, 0f, 0.3f).AddComponent<SpriteRenderer>();
		}
	}

	// Bonus3, Bonus4: ColorSequenceManager on the camera; the white trigger, then the black one (hidden
	// until the white is touched), and solid white and black blocks over the path. Bonus4 adds the
	// BlockSpawnManager's two rows of eleven blocks, unlit until a spawner lights them in turn.
	static void HazardColorSequence(string name) {
		ColorSequenceManager colors = HazardCamera().AddComponent<ColorSequenceManager>();
		colors.grey = HazardMaterial("Grey");
		colors.white = HazardMaterial("White");
		colors.black = HazardMaterial("Black");
		colors.whiteTriggers = new GameObject[] { HazardColorTrigger("WhiteTrigger", "White", 3f, colors.white) };
		colors.blackTriggers = new GameObject[] { HazardColorTrigger("BlackTrigger", "Black", 6f, colors.black) };
		for (int i = 0; i < 3; i++) {
			HazardBlock("WhiteBlock_" + i, "White", 2f + 3f * i, 3f, true).renderer.material = colors.white;
			HazardBlock("BlackBlock_" + i, "Black", 3.5f + 3f * i, 3f, true).renderer.material = colors.black;
		}
		if (name == "Bonus4") {
			BlockSpawnManager spawner = new GameObject("BlockSpawnManager").AddComponent<BlockSpawnManager>();
			spawner.blackBlocks = new GameObject[11];
			spawner.whiteBlocks = new GameObject[11];
			for (int i = 0; i < 11; i++) {
				spawner.blackBlocks[i] = HazardSpawnBlock("SpawnBlack_" + i, 2f + i, 5f, colors.black);
				spawner.whiteBlocks[i] = HazardSpawnBlock("SpawnWhite_" + i, 2f + i, 6f, colors.white);
			}
		}
	}

	static GameObject HazardSpawnBlock(string name, float along, float y, Material material) {
		GameObject block = HazardBlock(name, "Untagged", along, y, true);
		block.renderer.material = material;
		block.renderer.enabled = false;
		block.collider.enabled = false;
		return block;
	}

	// Bonus5: ColorManager_Bonus5 on the camera; white and black triggers along the path, solid blocks
	// over it, and three spike walls (tag Death) behind the spawn, turned to move toward -x, the way
	// the hero goes. A white touch frees wall 1, a black touch wall 2; wall 0 stays.
	static void HazardColorBonus5() {
		ColorManager_Bonus5 colors = HazardCamera().AddComponent<ColorManager_Bonus5>();
		colors.grey = HazardMaterial("Grey");
		colors.white = HazardMaterial("White");
		colors.black = HazardMaterial("Black");
		colors.whiteTriggers = new GameObject[] {
			HazardColorTrigger("WhiteTrigger_0", "White", 3f, colors.grey),
			HazardColorTrigger("WhiteTrigger_1", "White", 12f, colors.grey)
		};
		colors.blackTriggers = new GameObject[] {
			HazardColorTrigger("BlackTrigger_0", "Black", 6f, colors.grey),
			HazardColorTrigger("BlackTrigger_1", "Black", 9f, colors.grey)
		};
		for (int i = 0; i < 3; i++) {
			HazardBlock("WhiteBlock_" + i, "White", 2f + 4f * i, 3f, true).renderer.material = colors.white;
			HazardBlock("BlackBlock_" + i, "Black", 4f + 4f * i, 3f, true).renderer.material = colors.black;
		}
		colors.spikeWalls = new GameObject[3];
		float[] wallAt = { -12f, -3f, -4.5f };
		for (int i = 0; i < 3; i++) {
			GameObject wall = LevelBox("SpikeWall_" + i, "Death", Vector3.zero, wallAt[i], GroundTop(wallAt[i]) + 1.5f, 0.5f, 3f, true);
			wall.transform.localEulerAngles = new Vector3(0f, 180f, 0f);
			wall.AddComponent<SpriteRenderer>();
			wall.AddComponent<SpikeWall>();
			colors.spikeWalls[i] = wall;
		}
	}

	// The fireball (trigger, tag Death, Rigidbody): child 0 its sprite, child 1 its flame; its FireBlock
	// launches it at 1 s and every 3 s after, where the scene starts that schedule.
	static GameObject HazardFireball(float along, float y) {
		GameObject fire = LevelBox("FireBlock", "Death", Vector3.zero, along, y, 0.8f, 0.8f, true);
		Make("FireBlock_Sprite", fire.transform, 0f, 0f).AddComponent<SpriteRenderer>();
		Make("FireBlock_Flame", fire.transform, 0f, 0f).AddComponent<ParticleSystem>();
		fire.AddComponent<Rigidbody>();
		FireBlock block = fire.AddComponent<FireBlock>();
		block.startTime = 1f;
		block.repeatTime = 3f;
		block.force = 6f;
		return fire;
	}

	// Level11, Hallow_5: FireBlock starts no schedule here, so the fireball (over the path, above the
	// hero's head, held up without gravity) stays put and spins.
	static void HazardStillFireball() {
		HazardFireball(3f, GroundTop(3f) + 2.6f).GetComponent<Rigidbody>().useGravity = false;
	}

	// Level22, Level23: a fireball in a fire trigger under the path launches up through the ground on
	// its schedule and falls back into it; a pillar over the path drops fast and rises slowly.
	static void HazardFireballs() {
		float top = GroundTop(2.5f);
		HazardFireball(2.5f, top - 2.5f);
		// The fire trigger reaches from the ground's top far down, so the fireball stays hidden while it
		// falls on until its next launch.
		LevelBox("FireTrigger", "Untagged", Vector3.zero, 2.5f, top - 10f, 1.5f, 20f, true);

		float at = 8f, floor = GroundTop(at);
		Vector3 up = new Vector3(-at, floor + 3f + 1.25f, 0f), down = new Vector3(-at, floor + 1.25f + 0.05f, 0f);
		GameObject pillar = LevelBox("Pillar", "Untagged", Vector3.zero, at, up.y, 1f, 2.5f, false);
		pillar.AddComponent<SpriteRenderer>();
		Rigidbody body = pillar.AddComponent<Rigidbody>();
		body.useGravity = false;
		body.constraints = RigidbodyConstraints.FreezeRotation;
		pillar.AddComponent<Pillar>().positions = new Vector3[] { up, down };
	}

	// Level16: the SnowballManager drops a snowball onto a ledge over the path every 2.5 s; pushed from
	// path point to path point, it bumps a Ground post at each (which it then passes through), rolls
	// off the ledge's end onto whoever stands below, drops through the level's ground and goes two
	// seconds after it falls into the death zone.
	static void HazardSnowballs() {
		GameObject ledge = LevelBox("SnowLedge", "Untagged", Vector3.zero, 9.8f, 1.95f, 12.4f, 0.5f, false);
		ledge.AddComponent<SpriteRenderer>();
		// Posts 0-4 stand just before points 0-4 on the ledge; point 5 is below its end, point 6 in the pit.
		float[] postAt = { 13.5f, 11.5f, 9.5f, 7.5f, 3.5f };
		Vector3[] pointAt = {
			new Vector3(-12.5f, 2.7f, 0f), new Vector3(-10.5f, 2.7f, 0f), new Vector3(-8.5f, 2.7f, 0f),
			new Vector3(-6.5f, 2.7f, 0f), new Vector3(-3.5f, 2.7f, 0f), new Vector3(-3f, 0.75f, 0f), new Vector3(-1f, -8f, 0f)
		};
		for (int i = 0; i < postAt.Length; i++)
			LevelBox("SnowPost_" + i, "Ground", Vector3.zero, postAt[i], 2.7f, 0.2f, 1f, false);
		Transform[] points = new Transform[pointAt.Length];
		for (int i = 0; i < pointAt.Length; i++)
			points[i] = Make("SnowPoint_" + i, null, pointAt[i].x, pointAt[i].y).transform;

		GameObject ball = Make("SnowBall", null, 0f, 0f);
		ball.AddComponent<BoxCollider>();
		ball.AddComponent<Rigidbody>();
		Make("SnowBall_Sprite", ball.transform, 0f, 0f).AddComponent<SpriteRenderer>();
		Make("SnowBall_Particles", ball.transform, 0f, -0.9f).AddComponent<ParticleSystem>();
		ball.AddComponent<SnowBall>();
		EngineHost.MakePrefab(ball);

		SnowballManager manager = Make("SnowballManager", null, -15.5f, 2.8f).AddComponent<SnowballManager>();
		manager.snowBall = ball;
		manager.pathPoint = points;
	}

	// Level21: the lava (trigger, sound, two alternating textures) waits below the ground, rises after
	// 2.5 s, kills the hero it reaches and drops back to rise again. It is deep enough to cover the
	// ground still when it stops at its top (y 23); the end of the ground behind the spawn stays clear.
	static void HazardRisingLava() {
		GameObject lava = LevelBox("RisingLava", "Untagged", Vector3.zero, 23f, -33f, 50f, 60f, true);
		lava.AddComponent<AudioSource>();
		lava.AddComponent<Renderer>();
		Texture2D first = new Texture2D(), second = new Texture2D();
		first.name = "Lava_0";
		second.name = "Lava_1";
		lava.AddComponent<LavaTexture>().textures = new Texture2D[] { first, second };
		lava.AddComponent<RisingLava>();
	}

	// Level24, Hallow_5: behind the spawn, on the way to the edge, the first trigger (falling on)
	// slows the fall; down in the pit the second (falling off) restores it.
	static void HazardFallTriggers() {
		FallTrigger on = LevelBox("FallTrigger_On", "Untagged", Vector3.zero, -2f, GroundTop(-2f) + 1.5f, 1f, 3f, true).AddComponent<FallTrigger>();
		on.falling = true;
		on.endSpeed = 1.5f;
		FallTrigger off = LevelBox("FallTrigger_Off", "Untagged", Vector3.zero, -12f, -3.5f, 10f, 1f, true).AddComponent<FallTrigger>();
		off.falling = false;
		off.endSpeed = 20f;
	}
}
