// Movement mechanics: the climbing wall, water, ceilings, doors and jump pads, the spike wall,
// ice blocks, the tree and collision resets and the zoom trigger, each played in its level from the
// main menu. A touch at x 800 walks the hero toward -x, at x 160 toward +x.
using static Play;

public class MovementTests {
	/// <summary>
	/// Goes from the title through BGSprite_1 to the main menu and ends on "load ", so each test
	/// appends the number that load takes, such as 3 for the level-2 scene.
	/// </summary>
	const string ToLevel = "tap BGSprite_1\nwait 3.5\nload ";
	/// <summary>
	/// Dismisses a tutorial panel and gives it a second to close before the next step.
	/// </summary>
	const string Continue = "tap Button_ContinueTutorial\nwait 1\n";

	[Fact]
	public void Level2WallSnapsClimbsAndWallJumpsOnSwipeAndJump() {
		// Index 0 of shows holds what was printed before the first show, so shows[1] is the first
		// show's result, and each of the six show lines adds one entry.
		string[] shows = Shows(Play.Run(ToLevel + "3\nwait 3\n" + Continue + "touch 3 800 320\n" + Continue
			+ "touch 1.8 800 320\nshow\nwait 0.5\nshow\ntouch 0.3 800 320\nshow\nswipe 700 320 300 320\nwait 0.2\nshow\nwait 1\n"
			+ "touch 0.8 800 320\nwait 0.6\ntouch 0.2 800 320\nshow\nkey Jump\nwait 0.2\nshow\n"));
		Assert.Contains("animation 7 canControl=False", shows[1]);
		Assert.Contains("climbing=True", shows[2]);
		// A rise of more than half a unit across the 0.3 s touch is what tells climbing apart from
		// standing at the wall.
		Assert.True(Y(shows[3], "player") > Y(shows[2], "player") + 0.5f);
		Assert.Contains("climbing=False", shows[4]);
		// The wall jump must carry the hero more than one unit toward +x within 0.2 s, away from
		// the wall that the walk toward -x reached.
		Assert.True(X(shows[4], "player") > X(shows[3], "player") + 1f);
		Assert.Contains("climbing=True", shows[5]);
		Assert.Contains("climbing=False", shows[6]);
		Assert.True(X(shows[6], "player") > X(shows[5], "player") + 1f);
	}

	[Fact]
	public void Level2WallJumpsOnRightHalfTapWithDPad() {
		// Checkbox_Controls is ticked in the options before the level loads; after that, the walk
		// uses touches at (272, 100), and a 0.1 s tap at x 800 must start the wall jump.
		string[] shows = Shows(Play.Run("tap BGSprite_1\nwait 3.5\ntap Button_Options\nwait 1.5\ntap Checkbox_Controls\n"
			+ "tap Button_BackToMainMenu\nwait 1.5\nload 3\nwait 3\n" + Continue + "touch 3 272 100\n" + Continue
			+ "touch 1.8 272 100\nwait 0.5\nshow\ntouch 0.1 800 320\nwait 0.2\nshow\n"));
		Assert.Contains("climbing=True", shows[1]);
		Assert.Contains("climbing=False", shows[2]);
		Assert.True(X(shows[2], "player") > X(shows[1], "player") + 1f);
	}

	[Fact]
	public void Level3WaterSplashesSinksRisesAndHopsOut() {
		string[] shows = Shows(Play.Run(ToLevel + "4\nwait 3\n" + Continue + "touch 2.3 800 320\n" + Continue
			+ "touch 0.9 800 320\nshow\nwait 1.3\nshow\ntouch 0.5 800 320\nshow\nwait 0.6\nshow\ntouch 1 800 320\nshow\nwait 1\n"
			+ "touch 1.2 800 320\ntouch 0.3 800 320\nshow\n"));
		Assert.Contains("swimming=True", shows[1]);
		Assert.Contains("waterSplash", shows[1]);
		// shows[2] comes 1.3 s after shows[1] with no input, so a lower Y means the hero sank.
		Assert.True(Y(shows[2], "player") < Y(shows[1], "player"));
		float shortRise = Y(shows[3], "player") - Y(shows[2], "player");
		float longRise = Y(shows[5], "player") - Y(shows[4], "player");
		// A 1 s touch must lift the hero more than twice as far as a 0.5 s one, so the rise keeps
		// building while the touch is held: a short rise of 0.4 needs a long rise above 0.8.
		Assert.True(shortRise > 0.3f && longRise > 2f * shortRise, shortRise + " " + longRise);
		Assert.Contains("jumping=True", shows[6]);
		Assert.Contains("swimming=False", shows[6]);
	}

	[Fact]
	public void Level4HangsAndDropsOnJumpSwipeAndExit() {
		string[] shows = Shows(Play.Run(ToLevel + "5\nwait 3\n" + Continue + "touch 2.2 800 320\nshow\nkey Jump\nshow\n"
			+ "wait 0.8\nshow\ntouch 0.5 800 320\n" + Continue + "touch 0.5 800 320\nswipe 470 400 470 200\nwait 0.6\nshow\n"
			+ "touch 2.5 800 320\nshow\ntouch 0.5 800 320\nwait 0.5\nshow\n"));
		Assert.Contains("hanging=True", shows[1]);
		Assert.Contains("animation 23", shows[2]);
		Assert.Contains("hanging=False", shows[2]);
		Assert.Contains("hanging=True", shows[3]);
		Assert.Contains("hanging=False", shows[4]);
		// Exact heights are compared, so each drop must land on a fixed resting Y, and the second
		// drop ends a full unit lower at -1.25.
		Assert.Equal(-0.25f, Y(shows[4], "player"));
		Assert.Contains("hanging=True", shows[5]);
		Assert.Contains("hanging=False", shows[6]);
		Assert.Equal(-1.25f, Y(shows[6], "player"));
	}

	[Fact]
	public void Level5DoorTeleportsAndPadsBounceToTheirHeights() {
		// Peaks(16) adds 16 shows at a time: shows 1 to 16 sample the mushroom bounce, 17 to 19
		// cover the door, and 20 to 35 sample the spring bounce.
		string output = Play.Run(ToLevel + "6\nwait 2\ntouch 2.2 800 320\ntouch 0.3 800 320\n" + Peaks(16)
			+ "touch 1 800 320\nwait 2\nshow Player\nwait 1.8\nshow\nwait 1\nshow\ntouch 1 800 320\n" + Peaks(16));
		string[] shows = Shows(output);
		float mushroom = Max(shows, 1, 16);
		Assert.True(mushroom > 4.3f && mushroom < 4.7f, "mushroom peak " + mushroom);
		// A zero scale at x -14 means the hero is hidden at the door's far side. 1.8 s later it
		// stands there with control again.
		Assert.Contains("scale (0.00, 0.00, 0.00)", shows[17]);
		Assert.Equal(-14f, X(shows[17], "Player"));
		Assert.Contains("player: at (-14.00, 0.75, 0.00)", shows[18]);
		Assert.Contains("canControl=True", shows[18]);
		Assert.Contains("doorSlam", shows[19]);
		float spring = Max(shows, 20, 35);
		Assert.True(spring > 3.6f && spring < 4f, "spring peak " + spring);
	}

	/// <summary>
	/// Appends count samples of the hero taken 0.05 s apart, so Peaks(16) covers 0.8 s of a bounce.
	/// </summary>
	static string Peaks(int count) {
		string s = "";
		for (int i = 0; i < count; i++)
			s += "wait 0.05\nshow Player\n";
		return s;
	}

	/// <summary>
	/// Returns the highest Player Y from show from to show to, both ends included. If from is past
	/// to, the result is negative infinity, and any show without Player fails the test inside Y.
	/// </summary>
	static float Max(string[] shows, int from, int to) {
		float max = float.NegativeInfinity;
		for (int i = from; i <= to; i++)
			max = Math.Max(max, Y(shows[i], "Player"));
		return max;
	}

	[Fact]
	public void Level10SpikeWallMovesKillsAndIsPutBack() {
		string[] shows = Shows(Play.Run(ToLevel + "12\nwait 2\ntouch 0.6 800 320\nwait 0.5\nshow SpikeWall\nwait 2\nshow\n"
			+ "wait 2\nshow\nshow SpikeWall\n"));
		// The wall is put back at x 3 after the death, so an X below 2 after 0.5 s shows it moved
		// more than a unit.
		Assert.True(X(shows[1], "SpikeWall") < 2f);
		Assert.Contains("animation 24 canControl=False", shows[2]);
		Assert.Contains("hit", shows[2]);
		// After the kill, the hero is back at x 0 and the wall back at its spot, so the death
		// resets both.
		Assert.Equal(0f, X(shows[3], "player"));
		Assert.Contains("SpikeWall: at (3.00, 1.50, 0.00)", shows[4]);
	}

	[Fact]
	public void Level17IceBlocksSlideSnapAndStayOrDrop() {
		string[] shows = Shows(Play.Run(ToLevel + "21\nwait 2\ntouch 0.6 160 320\nshow\nwait 0.8\nshow IceBlock_Stay\n"
			+ "show IceBlock_Drop\ntouch 1.2 160 320\nwait 0.5\nshow\n"));
		Assert.Contains("fireball", shows[1]);
		Assert.Contains("IceBlock_Stay: at (6.50, -0.50, 0.00)", shows[2]);
		// IceBlock_Drop keeps its snapped X of 8.5 while its Y falls below zero, unlike
		// IceBlock_Stay, which holds at Y -0.5.
		Assert.Equal(8.5f, X(shows[3], "IceBlock_Drop"));
		Assert.True(Y(shows[3], "IceBlock_Drop") < 0f);
		Assert.Contains("player: at (7.24, 0.75, 0.00)", shows[4]);
	}

	[Fact]
	public void Level18CollisionTriggerAndTreePutTheHeroBack() {
		// Two touches toward +x carry the hero into the collision trigger, which puts it back at
		// the origin. Then 0.85 s toward -x reaches the tree, which must leave the hero between x
		// -5 and -5.5.
		string[] shows = Shows(Play.Run(ToLevel + "22\nwait 2\ntouch 1 160 320\ntouch 0.2 160 320\nshow\ntouch 0.85 800 320\nshow\n"));
		Assert.Contains("player: at (0.00, 0.75, 0.00)", shows[1]);
		float x = X(shows[2], "player");
		Assert.True(x < -5f && x > -5.5f, "after the tree " + x);
	}

	[Fact]
	public void Level19ZoomTriggerHalvesPixelsPerUnitWhileInsideAndTheViewportFollowsItsMarkers() {
		string[] shows = Shows(Play.Run(ToLevel + "23\nwait 2\nshow\nshow ViewportCamera\ntouch 1.9 800 320\nshow\nshow ViewportCamera\ntouch 1 800 320\nshow\n"));
		// Outside the trigger the size is 6.40. Inside it, 12.80 means half the pixels per unit,
		// and leaving restores 6.40. While the hero is inside, the ViewportCamera's size and rect
		// width shrink to about half.
		Assert.Contains("camera: at (0.00, 0.75, 10.00) size 6.40", shows[1]);
		Assert.Contains("size 0.23 rect (0.40, 0.44, 0.21, 0.23)", shows[2]);
		Assert.Contains("size 12.80", shows[3]);
		Assert.Contains("size 0.12 rect (0.20, 0.47, 0.10, 0.12)", shows[4]);
		Assert.Contains("size 6.40", shows[5]);
	}
}
