// Hazard mechanics: colour switches, fireballs, snowballs, lava, pillars, fall triggers and
// spike walls, each played in its level from the main menu.
using System.Text.RegularExpressions;
using static Play;

public class HazardTests {
	/// <summary>
	/// Every script taps the splash and waits 3.5 s for the menu. It then loads a scene, so each
	/// test appends the scene number and its own commands after this text.
	/// </summary>
	const string ToLevel = "tap BGSprite_1\nwait 3.5\nload ";

	[Fact]
	public void Bonus8SwapsBlocksAndMushroomCapsEveryTwoSeconds() {
		// The three shows at 2.5 s fill sections 1 to 3 and the three at 4.5 s fill sections 4 to
		// 6. At first the white block and white cap are off and the black cap is on; two seconds
		// later all three states are reversed.
		string[] shows = Shows(Play.Run(ToLevel + "50\nwait 2.5\nshow WhiteBlock_0\nshow Mushroom_W_Cap\nshow Mushroom_B_Cap\n"
			+ "wait 2\nshow WhiteBlock_0\nshow Mushroom_W_Cap\nshow Mushroom_B_Cap\n"));
		Assert.Contains("SpriteRenderer (disabled)", shows[1]);
		Assert.Contains("SpriteRenderer (disabled)", shows[2]);
		Assert.DoesNotContain("(disabled)", shows[3]);
		Assert.DoesNotContain("(disabled)", shows[4]);
		Assert.DoesNotContain("(disabled)", shows[5]);
		Assert.Contains("SpriteRenderer (disabled)", shows[6]);
	}

	[Fact]
	public void Level11FireballStaysPutAndSpins() {
		string[] shows = Shows(Play.Run(ToLevel + "14\nwait 1\nshow FireBlock\nwait 2\nshow FireBlock\n"));
		Assert.Contains("FireBlock: at (-3.00, 2.60, 0.00)", shows[1]);
		Assert.Contains("FireBlock: at (-3.00, 2.60, 0.00)", shows[2]);
		// The pattern takes the three values after "rotation". The position must match exactly at
		// 1 s and at 3 s, while the rotation text must differ.
		Assert.NotEqual(Regex.Match(shows[1], @"rotation \S+ \S+ \S+").Value, Regex.Match(shows[2], @"rotation \S+ \S+ \S+").Value);
	}

	[Fact]
	public void Bonus4TriggersSwapColoursLightTheSpawnerAndResetOnDeath() {
		// Sections in order: the trigger before the touch, the trigger after it, the white block,
		// then the two black spawner blocks a second later, then the white spawner's block 1.
		// After the 3 s touch at x 160 come the white block, the black block and the white touch
		// trigger. The white touch trigger ends fully on again.
		string[] shows = Shows(Play.Run(ToLevel + "25\nwait 0.5\nshow BlackTrigger\ntouch 0.9 800 320\nshow BlackTrigger\nshow WhiteBlock_0\n"
			+ "wait 1\nshow SpawnBlack_0\nshow SpawnBlack_1\ntouch 0.8 800 320\nwait 1\nshow SpawnWhite_1\ntouch 3 160 320\nwait 3\nshow WhiteBlock_0\nshow BlackBlock_0\nshow WhiteTrigger_Touch\n"));
		Assert.Contains("activeSelf=False", shows[1]);
		Assert.Contains("activeSelf=True", shows[2]);
		Assert.Contains("activeSelf=False", shows[3]);
		Assert.Contains("BoxCollider (disabled), SpriteRenderer (disabled)", shows[4]);
		Assert.Contains("BoxCollider, SpriteRenderer", shows[5]);
		// The white row starts at its own block 0, not where the black row stopped.
		Assert.Contains("BoxCollider, SpriteRenderer", shows[6]);
		Assert.Contains("activeSelf=True", shows[7]);
		Assert.Contains("activeSelf=False", shows[8]);
		Assert.Contains("activeSelf=True", shows[9]);
		Assert.DoesNotContain("(disabled)", shows[9]);
	}

	[Fact]
	public void Level16SnowballRollsAlongTheLedgeAndKillsTheHeroBelow() {
		string[] shows = Shows(Play.Run(ToLevel + "20\ntouch 0.6 800 320\nwait 0.6\nshow SnowBall\nwait 1.5\nshow SnowBall\nwait 4\nshow\n"));
		// The snowball keeps height 2.7 and covers more than 2 units of x in the 1.5 s between the
		// two shows. By the full show 4 s later, the hero has death animation 24 and the hit
		// sound.
		Assert.Equal(2.7f, Y(shows[1], "SnowBall"));
		Assert.Equal(2.7f, Y(shows[2], "SnowBall"));
		Assert.True(X(shows[2], "SnowBall") > X(shows[1], "SnowBall") + 2f);
		Assert.Contains("animation 24 canControl=False", shows[3]);
		Assert.Contains("hit (pitch 1", shows[3]);
	}

	[Fact]
	public void Level21LavaRisesKillsAndDropsBack() {
		string[] shows = Shows(Play.Run(ToLevel + "26\nwait 2\nshow RisingLava\nwait 2\nshow RisingLava\nwait 1.6\nshow\nshow RisingLava\n"));
		// The lava is still at -33 at 2 s and above -32 at 4 s. After the death at 5.6 s it is
		// back at exactly -33.
		Assert.Equal(-33f, Y(shows[1], "RisingLava"));
		Assert.True(Y(shows[2], "RisingLava") > -32f);
		Assert.Contains("animation 24 canControl=False", shows[3]);
		Assert.Equal(-33f, Y(shows[4], "RisingLava"));
	}

	[Fact]
	public void Level22FireballLeapsFromHidingAndPillarDropsFastRisesSlow() {
		string[] shows = Shows(Play.Run(ToLevel + "27\nwait 0.5\nshow FireBlock_Sprite\nwait 1.1\nshow FireBlock_Sprite\nwait 1.3\nshow Pillar\n"
			+ "wait 0.4\nshow Pillar\nwait 3\nshow Pillar\nwait 1\nshow Pillar\n"));
		Assert.Contains("SpriteRenderer (disabled)", shows[1]);
		Assert.True(Y(shows[2], "FireBlock_Sprite") > 0f);
		Assert.DoesNotContain("(disabled)", shows[2]);
		// The pillar falls from 4.25 to 1.3, which is 2.95 units, within the 0.4 s between these
		// shows. Three seconds later it is still between the two heights, and it reaches 4.25 only
		// after one more second.
		Assert.Equal(4.25f, Y(shows[3], "Pillar"));
		Assert.Equal(1.3f, Y(shows[4], "Pillar"));
		float rising = Y(shows[5], "Pillar");
		Assert.True(rising > 1.3f && rising < 4.25f);
		Assert.Equal(4.25f, Y(shows[6], "Pillar"));
	}

	[Fact]
	public void Level24FallTriggerSlowsTheFallAndRaisesTheCamera() {
		string[] shows = Shows(Play.Run(ToLevel + "29\ntouch 0.6 160 320\nwait 2\nshow\ntouch 1.2 160 320\nwait 0.5\nshow\nwait 1\nshow\n"));
		// Precision 2 compares to two decimal places. After the first fall trigger, the camera
		// sits 2 units above the player.
		Assert.Equal(Y(shows[1], "player") + 2f, Y(shows[1], "camera"), 2);
		// Between the second and third shows, which are one second apart, the player drops 1.5
		// units, compared to one decimal.
		Assert.Equal(1.5f, Y(shows[2], "player") - Y(shows[3], "player"), 1);
	}

	[Fact]
	public void Bonus5TriggerFreesASpikeWallAndDeathResetsIt() {
		string[] shows = Shows(Play.Run(ToLevel + "31\nwait 0.5\nshow WhiteBlock_0\ntouch 0.9 800 320\nshow WhiteBlock_0\nshow SpikeWall_1\n"
			+ "wait 6\nshow\nshow SpikeWall_1\nshow WhiteBlock_0\n"));
		Assert.Contains("activeSelf=False", shows[1]);
		Assert.Contains("activeSelf=True", shows[2]);
		// The wall is at x 2.57 right after the trigger. After the hit heard at 6 s it is back at
		// x 3.00, and the white block is inactive again.
		Assert.Contains("SpikeWall_1: at (2.57, 1.50, 0.00)", shows[3]);
		Assert.Contains("hit (pitch 1", shows[4]);
		Assert.Contains("SpikeWall_1: at (3.00, 1.50, 0.00)", shows[5]);
		Assert.Contains("activeSelf=False", shows[6]);
	}

	[Fact]
	public void Hallow5FallTriggerLowersTheCamera() {
		string[] shows = Shows(Play.Run(ToLevel + "43\ntouch 0.6 160 320\nwait 5\nshow\n"));
		// Here the same trigger leaves the camera 2 units below the player, to two decimals.
		Assert.Equal(Y(shows[1], "player") - 2f, Y(shows[1], "camera"), 2);
	}
}
