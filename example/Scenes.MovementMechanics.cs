// The host's movement mechanics: the pieces PlayerController and its helpers read in the
// scenes that use them. Climbing wall (Level2), water (Level3), ceilings (Level4), doors, mushroom and
// spring (Level5), the spike wall (Level10), ice blocks (Level17), the tree and collision resets
// (Level18, Level19), and on Level19 the zoom trigger and a viewport camera.
// Along the path means toward -x from the spawn (see Scenes.Level.cs); negative along is behind it.
using System.Collections.Generic;
using UnityEngine;

static partial class Scenes {

	static partial void BuildMovementMechanics(int index, string name) {
		switch (name) {
		case "Level2":
			BuildClimbWall();
			break;
		case "Level3":
			BuildWater();
			break;
		case "Level4":
			BuildCeilings();
			break;
		case "Level5":
			BuildDoorsAndPads();
			break;
		case "Level10":
			BuildSpikeWall();
			break;
		case "Level17":
			BuildIceBlocks();
			break;
		case "Level18":
			BuildResets();
			break;
		case "Level19":
			BuildResets();
			BuildZoom();
			break;
		}
	}

	// The common level's layout as it was built: the coins' distances along the path (nearest first),
	// the steps down (where a ground segment ends), the back edge, and the ground top under a point
	// (0 over the pit). The other mechanics use them too.
	static float[] CoinsAlong() {
		List<float> along = new List<float>();
		foreach (GameObject coin in GameObject.FindGameObjectsWithTag("Coin"))
			along.Add(-coin.transform.position.x);
		along.Sort();
		return along.ToArray();
	}

	static float[] StepsAlong() {
		List<float> along = new List<float>();
		foreach (GameObject ground in GameObject.FindGameObjectsWithTag("Ground"))
			along.Add(-ground.GetComponent<Collider>().bounds.min.x);
		along.Sort();
		along.RemoveAt(along.Count - 1);
		return along.ToArray();
	}

	static float BackEdge() {
		float edge = float.NegativeInfinity;
		foreach (GameObject ground in GameObject.FindGameObjectsWithTag("Ground"))
			edge = Mathf.Max(edge, ground.GetComponent<Collider>().bounds.max.x);
		return edge;
	}

	static float GroundTop(float along) {
		float top = float.NegativeInfinity;
		foreach (GameObject ground in GameObject.FindGameObjectsWithTag("Ground")) {
			Bounds b = ground.GetComponent<Collider>().bounds;
			if (-along >= b.min.x && -along <= b.max.x)
				top = Mathf.Max(top, b.max.y);
		}
		return float.IsNegativeInfinity(top) ? 0f : top;
	}

	// A wall three high across the path between the third and fourth coins. Its near face (the hero
	// comes from +x) is a right wall, its far face a left wall; the ClimbExit sits above the top, where
	// the hero is clear of the wall, so the climb ends and the hero walks over.
	static void BuildClimbWall() {
		float[] coins = CoinsAlong();
		float at = (coins[2] + coins[3]) / 2f, top = GroundTop(at);
		LevelBox("Wall", "Untagged", Vector3.zero, at, top + 1.5f, 1f, 3f, false);
		LevelBox("ClimbFace_Right", "Climb", Vector3.zero, at - 0.7f, top + 1.65f, 0.4f, 3.3f, true).AddComponent<ClimbType>().wallType = WallType.rightWall;
		LevelBox("ClimbFace_Left", "Climb", Vector3.zero, at + 0.7f, top + 1.65f, 0.4f, 3.3f, true).AddComponent<ClimbType>().wallType = WallType.leftWall;
		LevelBox("ClimbExit", "ClimbExit", Vector3.zero, at, top + 5f, 1.8f, 0.6f, true);
	}

	// Past the first step down: a flop zone on the bank, then a pool three deep to beyond the fourth
	// coin; the NoSwim strip at its far end lets the hero walk out along the bottom.
	static void BuildWater() {
		float[] coins = CoinsAlong();
		float step = StepsAlong()[0], top = GroundTop(step + 1f);
		float from = step + 2.7f, to = coins[3] + 2.5f;
		LevelBox("WaterFlop", "WaterFlop", Vector3.zero, step + 2f, top + 0.5f, 0.6f, 1f, true);
		LevelBox("Water", "Water", Vector3.zero, (from + to) / 2f, top + 1.5f, to - from, 3f, true);
		LevelBox("NoSwim", "Untagged", Vector3.zero, to - 0.25f, top + 1.5f, 0.5f, 3f, true);
	}

	// A ceiling at head height over each step down, reaching out from the higher ground; the second
	// ends at its CeilingExit.
	static void BuildCeilings() {
		float[] steps = StepsAlong();
		for (int i = 0; i < 2; i++) {
			float top = GroundTop(steps[i] - 1f);
			LevelBox("Ceiling_" + (i + 1), "Ceiling", Vector3.zero, steps[i] + 0.5f, top + 1.55f, 4f, 0.5f, true);
		}
		LevelBox("CeilingExit", "CeilingExit", Vector3.zero, steps[1] + 2.75f, GroundTop(steps[1] - 1f) + 0.25f, 0.5f, 1.5f, true);
	}

	// Between the second and third coins a mushroom bounces the hero up into the first door, which
	// lets it out of the second further on; a spring after the third coin. A hero stands 0.85 below a
	// door's position (PlayerController's offset), and a door's trigger sits above that, so only a
	// jump reaches it and a hero let out of it is clear of it.
	static void BuildDoorsAndPads() {
		float[] coins = CoinsAlong();
		GameObject mushroom = LevelBox("Mushroom", "Jump", Vector3.zero, coins[1] + 1f, GroundTop(coins[1] + 1f) + 0.3f, 0.8f, 0.6f, false);
		mushroom.AddComponent<JumpPad>().jumpHeight = 3f;
		Make("MushroomCap", mushroom.transform, 0f, 0f).AddComponent<Animation>();

		GameObject doorIn = Door("Door_1", coins[1] + 3f);
		GameObject doorOut = Door("Door_2", coins[2] - 1f);
		doorIn.AddComponent<Teleport>().destination = doorOut.transform;
		doorOut.AddComponent<Teleport>().destination = doorIn.transform;

		LevelBox("Spring", "Spring", Vector3.zero, coins[2] + 3f, GroundTop(coins[2] + 3f) + 0.2f, 0.8f, 0.4f, false);
	}

	static GameObject Door(string name, float along) {
		GameObject door = Make(name, null, -along, GroundTop(along) + 1.65f);
		door.tag = "Door";
		BoxCollider box = door.AddComponent<BoxCollider>();
		box.center = new Vector3(0f, 1f, 0f);
		box.size = new Vector3(1f, 1.6f, 1f);
		box.isTrigger = true;
		door.AddComponent<Animator>();
		door.AddComponent<SpriteRenderer>();
		return door;
	}

	// The spike wall waits behind the spawn, turned to move along -x; walking past MoveTrigger starts it.
	static void BuildSpikeWall() {
		GameObject wall = LevelBox("SpikeWall", "Death", Vector3.zero, -3f, 1.5f, 1f, 3f, true);
		wall.transform.localEulerAngles = new Vector3(0f, 180f, 0f);
		wall.AddComponent<SpikeWall>();
		LevelBox("MoveTrigger", "Untagged", Vector3.zero, 1.5f, 1.5f, 0.5f, 3f, true);
	}

	// Behind the spawn two ice blocks stacked; pushed toward the back edge they slide off it into
	// their gravity triggers over the pit: the lower one settles into the gap by the edge, its top
	// level with the ground, and stays; the upper one drops.
	static void BuildIceBlocks() {
		float edge = BackEdge();
		IceBlock("IceBlock_Stay", -2.5f, 0.5f, false);
		IceBlock("IceBlock_Drop", -2.5f, 1.5f, true);
		LevelBox("GravityTrigger_Stay", "GravityTrigger", Vector3.zero, -edge - 0.5f, -0.5f, 1f, 2f, true);
		LevelBox("GravityTrigger_Drop", "GravityTrigger", Vector3.zero, -edge - 2.5f, 1.5f, 1f, 1f, true);
	}

	static void IceBlock(string name, float along, float y, bool canDrop) {
		GameObject block = LevelBox(name, "IceBlock", Vector3.zero, along, y, 1f, 1f, false);
		block.AddComponent<SpriteRenderer>();
		block.AddComponent<Rigidbody>();
		block.AddComponent<IceBlock>().canDrop = canDrop;
	}

	// A tree on the path after the first coin; a collision trigger just past the back edge that puts a
	// hero walking off it back at the spawn.
	static void BuildResets() {
		float at = CoinsAlong()[0] + 1.5f;
		LevelBox("Tree", "Untagged", Vector3.zero, at, GroundTop(at) + 1.5f, 0.5f, 3f, true).AddComponent<TreeReset>();
		LevelBox("CollisionTrigger", "Untagged", Vector3.zero, -BackEdge() - 0.6f, 1.5f, 0.5f, 3f, true).AddComponent<CollisionTrigger>().resetX = 0f;
	}

	// A zoom trigger over the stretch around the second coin, and a viewport camera showing the part
	// of the screen between two markers by the spawn (the camera looks along -z, so top left is at +x).
	static void BuildZoom() {
		float at = CoinsAlong()[1];
		LevelBox("ZoomTrigger", "Zoom", Vector3.zero, at, GroundTop(at) + 1.5f, 4f, 3f, true);
		GameObject cam = Make("ViewportCamera", null, 0f, 0f);
		cam.AddComponent<Camera>();
		UIViewport viewport = cam.AddComponent<UIViewport>();
		viewport.topLeft = Make("Viewport_TopLeft", null, 2f, 3f).transform;
		viewport.bottomRight = Make("Viewport_BottomRight", null, -2f, 0f).transform;
	}
}
