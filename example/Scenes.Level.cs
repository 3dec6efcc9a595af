// The host's level scenes, built in code as the editor would have saved them: every level (2-37, 39-50)
// from one builder with what they all share, and scene 38, the ending. Per-scene mechanics come from
// BuildMechanics (Scenes.Mechanics*.cs).
//
// The scripts make "right" world -x: a touch on the right half gives h > 0, direction (-h, 0, 0) and the
// walk-right animation 1, and the finish walk-off translates along -right. So the camera looks down -z
// from the front (turned 180 degrees about y, CameraFollow.distance 10) and every level runs toward -x.
using UnityEngine;

static partial class Scenes {

	// Per-scene mechanics (water, walls, hazards...), in Scenes.Mechanics.cs.
	static partial void BuildMechanics(int index, string name);

	// Scenes with a hidden emerald (GameManager.CheckForEmerald's keys).
	static readonly int[] emeraldScenes = { 6, 12, 16, 23, 28, 33 };

	static partial void BuildLevel(int index, string name) {
		if (index == 38)
			BuildEnding();
		else
			BuildLevelCommon(index, name);
		BuildMechanics(index, name);
	}

	// Shared parts. The hero spawns at the origin (Hallow_1: at the fixed respawn point its script
	// uses) and walks toward -x: ground in one to three segments, each step one unit lower (the hero
	// cannot jump, so only steps down), five coins on the way, the column of gold blocks, then the
	// finish. Behind the spawn (+x) the ground ends at an edge over a pit whose floor is the death
	// zone; on the emerald scenes the emerald lies on that stretch.
	static void BuildLevelCommon(int index, string name) {
		Vector3 origin = name == "Hallow_1" ? new Vector3(-24f, -7.9f - 0.8f, 0f) : Vector3.zero;
		float gap = 5.5f + (index % 4) * 0.5f;		// between coins, over a second's walk apart
		int steps = index % 3;						// steps down on the way
		float back = 4f + (index % 2) * 2f;			// from the spawn to the back edge

		float[] coinAt = new float[5];
		for (int i = 0; i < 5; i++)
			coinAt[i] = 2f + gap * i;
		// Steps sit halfway between coins 1-2 and 3-4.
		float[] stepAt = { (coinAt[1] + coinAt[2]) / 2f, (coinAt[3] + coinAt[4]) / 2f };
		float blocksAt = coinAt[4] + 3f;
		float finishAt = blocksAt + 5f;
		float end = finishAt + 22f;		// room for the walk-off

		// Ground: segment k runs along the path from its start to the next step, top at -k.
		float from = -back;
		for (int k = 0; k <= steps; k++) {
			float to = k < steps ? stepAt[k] : end;
			LevelBox("Ground", "Ground", origin, (from + to) / 2f, -k - 0.5f, to - from, 1f, false);
			from = to;
		}

		LevelPlayer(origin);
		LevelCamera();
		LevelTransitions();

		for (int i = 0; i < 5; i++) {
			GameObject coin = LevelBox("Coin", "Coin", origin, coinAt[i], LevelTop(coinAt[i], steps, stepAt) + 0.75f, 0.6f, 0.6f, true);
			coin.AddComponent<SpriteRenderer>();
		}

		// Gold blocks (layer 12, which RemoveGoldBlocks stops colliding with the hero's layer 9),
		// stacked bottom to top as Gold0..Gold4; the camera turns to the middle one.
		float top = LevelTop(blocksAt, steps, stepAt);
		for (int i = 0; i < 5; i++) {
			GameObject block = LevelBox("GoldBlock_" + i, "Gold" + i, origin, blocksAt, top + 0.5f + i, 1f, 1f, false);
			block.layer = 12;
			block.AddComponent<SpriteRenderer>();
		}

		LevelBox("Finish", "Finish", origin, finishAt, top + 1.5f, 1f, 3f, true).AddComponent<SpriteRenderer>();

		// The pit's floor spans the whole level, below the lowest ground.
		LevelBox("DeathZone", "Death", origin, (end - back - 30f) / 2f, -steps - 6f, end + back + 30f, 2f, true);

		// Tutorial steps after the one shown on load: level 2 shows the coins step before the first
		// coin and the time-bonus step before the finish; levels 3-5 their next step on the way.
		if (index == 2) {
			LevelBox("TutorialTrigger", "Untagged", origin, 1f, 1f, 0.5f, 3f, true);
			LevelBox("TutorialTrigger", "Untagged", origin, blocksAt + 2.5f, top + 1f, 0.5f, 3f, true);
		}
		else if (index >= 3 && index <= 5) {
			float at = (coinAt[1] + coinAt[2]) / 2f + 0.5f;
			LevelBox("TutorialTrigger", "Untagged", origin, at, LevelTop(at, steps, stepAt) + 1f, 0.5f, 3f, true);
		}

		if (System.Array.IndexOf(emeraldScenes, index) >= 0) {
			GameObject emerald = LevelBox("EmeraldCoin", "Untagged", origin, -back / 2f, 0.75f, 0.8f, 0.8f, true);
			emerald.AddComponent<SpriteRenderer>();
			emerald.AddComponent<Animator>().SetBool("Spin", true);
			Make("EmeraldParticle", emerald.transform, 0f, 0f).AddComponent<ParticleSystem>();
		}
	}

	// Ground top under a point of the path.
	static float LevelTop(float at, int steps, float[] stepAt) {
		int k = 0;
		while (k < steps && at > stepAt[k])
			k++;
		return -k;
	}

	// A box at distance `along` down the path (world x = origin - along) and height y over the origin.
	static GameObject LevelBox(string name, string tag, Vector3 origin, float along, float y, float width, float height, bool trigger) {
		GameObject go = Make(name, null, origin.x - along, origin.y + y);
		go.tag = tag;
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.size = new Vector3(width, height, 1f);
		box.isTrigger = trigger;
		return go;
	}

	// The hero (layer 9): child 0 the model, 1 and 2 the move and swim particles.
	static void LevelPlayer(Vector3 origin) {
		GameObject player = Make("Player", null, origin.x, origin.y + 0.8f);
		player.tag = "Player";
		player.layer = 9;
		CharacterController controller = player.AddComponent<CharacterController>();
		controller.radius = 0.4f;
		controller.height = 1.5f;
		GameObject model = Make("Model", player.transform, 0f, 0.38f);
		model.AddComponent<Animator>();
		model.AddComponent<SpriteRenderer>();
		Make("MoveParticle", player.transform, 0.5f, -0.6f).AddComponent<ParticleSystem>();
		Make("SwimParticle", player.transform, 0.5f, -0.6f).AddComponent<ParticleSystem>();
		player.AddComponent<PlayerController>();
		player.AddComponent<ImpactReceiver>();
	}

	static void LevelCamera() {
		GameObject cam = Make("Main Camera", null, 0f, 0f);
		cam.tag = "MainCamera";
		cam.transform.localEulerAngles = new Vector3(0f, 180f, 0f);
		cam.AddComponent<Camera>();
		cam.AddComponent<CameraFollow>().distance = 10f;
	}

	// EMTransition_In (with Transitions) plays as the scene opens; EMTransition_Out waits inactive
	// for a load. Both report to the surviving GameManager. The menu has the same pair.
	static void LevelTransitions() {
		GameObject transitionIn = Make("EMTransition_In", null, 0f, 0f);
		GameObject transitionOut = Make("EMTransition_Out", null, 0f, 0f);
		transitionOut.AddComponent<Renderer>();
		EMTransition outTransition = transitionOut.AddComponent<EMTransition>();
		// As long as AudioManager.FadeMusic takes, so the music has faded when the next scene loads.
		outTransition.time = 1.2f;
		transitionOut.SetActive(false);
		WireTransition(transitionIn.AddComponent<EMTransition>());
		WireTransition(outTransition);
		transitionIn.AddComponent<Transitions>().transitionOut = outTransition;
	}

	// Scene 38: the ending picture the last bonus level leads to; no hero and no HUD.
	static void BuildEnding() {
		GameObject cam = Make("Main Camera", null, 0f, 0f);
		cam.tag = "MainCamera";
		cam.transform.localPosition = new Vector3(0f, 0f, -10f);
		cam.AddComponent<Camera>();
		LevelTransitions();
		Make("Ending", null, 0f, 0f).AddComponent<SpriteRenderer>();
	}
}
