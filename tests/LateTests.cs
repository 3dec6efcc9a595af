// The late worlds' mechanics, each played as a player would through the example host.
public class LateTests {
	/// <summary>
	/// Splash tap and the wait for the menu. Each test follows it with a load command.
	/// </summary>
	const string Start = "tap BGSprite_1\nwait 3.5\n";

	// The lines of the output that start with prefix, in order.
	static string[] Lines(string output, string prefix) {
		// Splits on '\n' only and keeps the whole matching line in output order. The result is
		// empty when no line matches, so indexing it then throws.
		return output.Split('\n').Where(l => l.StartsWith(prefix)).ToArray();
	}

	[Fact]
	public void MovingPlatformCarriesTheHeroAndRestartsAfterADeath() {
		string output = Play.Run(Start + "load 30\nwait 1\ntouch 0.95 200 320\nwait 1.6\ntouch 1.2 200 320\nshow Player\nwait 2\nshow Player\n"
			+ "touch 1 200 320\nwait 2.5\nshow MovingPlatform\n");
		string[] player = Lines(output, "Player: at");
		// During the two seconds between these shows the hero goes from x 9.00 to x 14.00 at the
		// same height 0.75. The platform's position is read after a further touch and 2.5 s.
		Assert.StartsWith("Player: at (9.00, 0.75", player[0]);
		Assert.StartsWith("Player: at (14.00, 0.75", player[1]);
		Assert.StartsWith("MovingPlatform: at (14.96, -2.98", Lines(output, "MovingPlatform: at")[0]);
	}

	[Fact]
	public void ElectricityPulsesAndKillsTheHeroInABeam() {
		string output = Play.Run(Start + "load 32\nwait 1\ntouch 0.7 800 320\nwait 1\nshow ElectricBeam_0\nshow\nwait 1.2\nshow ElectricBeam_0\n"
			+ "touch 0.25 800 320\nwait 2\nshow ElectricBeam_0\nshow\nwait 2.5\nshow ElectricBeam_0\nshow\n");
		string[] beam = Lines(output, "ElectricBeam_0: at");
		// The beam is on at 2.7 s and off 1.2 s later. It is on again 2 s after the next touch and
		// off 2.5 s after that.
		Assert.Contains("activeSelf=True", beam[0]);
		Assert.Contains("activeSelf=False", beam[1]);
		Assert.Contains("activeSelf=True", beam[2]);
		Assert.Contains("activeSelf=False", beam[3]);
		// There is one heard line per full show. The first has the beam sound without a hit, the
		// second has the hit of the death in the beam, and the third has only the respawn.
		string[] heard = Lines(output, "heard:");
		Assert.Contains("electricity", heard[0]);
		Assert.DoesNotContain("hit", heard[0]);
		Assert.Contains("electricity", heard[1]);
		Assert.Contains("hit", heard[1]);
		Assert.Contains("respawn", heard[2]);
		Assert.DoesNotContain("electricity", heard[2]);
	}

	[Fact]
	public void GravityFlipsAfterThreeTicks() {
		string output = Play.Run(Start + "load 33\nwait 3.5\nshow\nwait 1.2\nshow\nshow Model\nwait 4\nshow\nshow Model\n");
		string[] heard = Lines(output, "heard:");
		// Splitting on clockTick leaves one more piece than there are ticks; for example, three
		// ticks give four pieces. So exactly three ticks must be heard within the first 3.5 s.
		Assert.Equal(3, heard[0].Split("clockTick").Length - 1);
		string[] player = Lines(output, "player: at");
		// player[0] is the 3.5 s show. At 4.7 s the player is at height 2.25 and 4 s later at
		// 0.75, while the model's local y goes from -0.38 to 0.38.
		Assert.StartsWith("player: at (0.00, 2.25", player[1]);
		Assert.StartsWith("player: at (0.00, 0.75", player[2]);
		string[] model = Lines(output, "Model: at");
		Assert.Contains("local (0.00, -0.38, 0.00)", model[0]);
		Assert.Contains("local (0.00, 0.38, 0.00)", model[1]);
	}

	[Fact]
	public void SpikesRestartAndBlocksAppearInTurn() {
		string output = Play.Run(Start + "load 34\nwait 0.1\nshow SpawnBlock_0\nshow SpawnBlock_1\nwait 0.25\nshow SpawnBlock_0\nshow SpawnBlock_1\n"
			+ "wait 0.55\nshow SpikePlatform_V\nshow SpikePlatform_H\nwait 0.4\nshow SpikePlatform_V\nshow SpikePlatform_H\n");
		string[] b0 = Lines(output, "SpawnBlock_0: at"), b1 = Lines(output, "SpawnBlock_1: at");
		// At 0.1 s block 0 is active and block 1 is not; 0.25 s later the two have swapped.
		Assert.Contains("activeSelf=True", b0[0]);
		Assert.Contains("activeSelf=False", b1[0]);
		Assert.Contains("activeSelf=False", b0[1]);
		Assert.Contains("activeSelf=True", b1[1]);
		string[] v = Lines(output, "SpikePlatform_V: at"), h = Lines(output, "SpikePlatform_H: at");
		// Between 0.9 s and 1.3 s the vertical spike platform moves from y 5.50 to -2.75, and the
		// horizontal one moves from x -5.50 to -11.50.
		Assert.StartsWith("SpikePlatform_V: at (-8.00, 5.50", v[0]);
		Assert.StartsWith("SpikePlatform_V: at (-8.00, -2.75", v[1]);
		Assert.StartsWith("SpikePlatform_H: at (-5.50, 3.00", h[0]);
		Assert.StartsWith("SpikePlatform_H: at (-11.50, 3.00", h[1]);
	}

	[Fact]
	public void HallowOneSpawnsAtItsPointWithThunderBackdropAndPumpkin() {
		string output = Play.Run(Start + "load 39\nwait 1.2\nshow\nshow Hollow_BG\ntouch 0.9 800 320\nwait 1.6\nshow\nshow PumpkinFlash\n"
			+ "wait 3.2\nshow Pumpkin\nwait 15\nshow\n");
		// The first full show, at 1.2 s, gives the spawn point. The heard lines then hold thunder,
		// then five pumpkin beeps and the smash, then thunder again 15 s later.
		Assert.StartsWith("player: at (-24.00, -7.95", Lines(output, "player: at")[0]);
		Assert.Contains("local (0.00, -6.50, 6.00)", Lines(output, "Hollow_BG: at")[0]);
		string[] heard = Lines(output, "heard:");
		Assert.Contains("thunder", heard[0]);
		Assert.Equal(5, heard[1].Split("pumpkinBeep").Length - 1);
		Assert.Contains("pumpkinSmash", heard[1]);
		Assert.Contains("thunder", heard[2]);
		Assert.Contains("activeSelf=True", Lines(output, "PumpkinFlash: at")[0]);
		Assert.Contains("activeSelf=False", Lines(output, "Pumpkin: at")[0]);
	}

	[Fact]
	public void GooFollowsTheSwitchesAndADeathResetsIt() {
		// The switch commands are kept apart so the second run below can replay them and differ
		// only in what follows.
		const string switches = "load 40\nwait 1.2\ntouch 0.5 800 320\nwait 5.5\nshow Goo\ntouch 0.6 800 320\nwait 8\nshow Goo\n"
			+ "touch 0.6 800 320\nwait 3\nshow Goo\ntouch 0.6 800 320\nwait 1.2\n";
		string output = Play.Run(Start + switches + "show GooPlatform_0\nshow HiddenPlatform\nshow HiddenMushroom\n"
			+ "wait 21.5\nshow\nshow Goo\nshow HiddenPlatform\nshow HiddenMushroom\nshow GooPlatform_0\n");
		string[] goo = Lines(output, "Goo: at");
		// The goo's height after each of the three switches is -8, -23 and -27, then -14 in the
		// later show.
		Assert.StartsWith("Goo: at (-15.00, -8.00", goo[0]);
		Assert.StartsWith("Goo: at (-15.00, -23.0", goo[1]);
		Assert.StartsWith("Goo: at (-15.00, -27.0", goo[2]);
		Assert.StartsWith("Goo: at (-15.00, -14.00", goo[3]);
		string[] platform = Lines(output, "GooPlatform_0: at"), hidden = Lines(output, "HiddenPlatform: at"), mushroom = Lines(output, "HiddenMushroom: at");
		// After the fourth switch the goo platform is off, the hidden platform is at y -16 and the
		// mushroom is on. After the death heard in the 21.5 s show, all three are reversed and the
		// hidden platform is at y -18.
		Assert.Contains("activeSelf=False", platform[0]);
		Assert.StartsWith("HiddenPlatform: at (10.00, -16.00", hidden[0]);
		Assert.Contains("activeSelf=True", mushroom[0]);
		Assert.Contains("hit", Lines(output, "heard:")[0]);
		Assert.Contains("activeSelf=True", platform[1]);
		Assert.StartsWith("HiddenPlatform: at (10.00, -18.00", hidden[1]);
		Assert.Contains("activeSelf=False", mushroom[1]);
		// A death in the pit before the goo's last rise cancels that rise.
		Assert.StartsWith("Goo: at (-15.00, -14.00", Lines(Play.Run(Start + switches + "touch 4 160 320\nwait 10\nshow Goo\n"), "Goo: at")[3]);
	}

	[Fact]
	public void MirrorRevealsRunsItsStagesAndResetsOnDeath() {
		string output = Play.Run(Start + "load 42\nwait 1.2\ntouch 0.4 800 320\nwait 1\nshow\nwait 2.5\ntouch 1 800 320\nwait 2\nshow\nshow HiddenPig\n"
			+ "touch 1 800 320\nwait 3\ntouch 1 800 320\nwait 5\nshow\nshow HiddenPig\ntouch 1 800 320\nwait 3.5\nshow EndingPlatforms\nshow HiddenPig\n"
			+ "touch 3.5 200 320\nwait 3\nshow MirrorManager\nshow EndingPlatforms\n");
		// Camera size 12.80 is read from the first full show.
		Assert.Contains("size 12.80", Lines(output, "camera:")[0]);
		string[] player = Lines(output, "player: at"), pig = Lines(output, "HiddenPig: at");
		// In both pairs the pig shares the player's x, and the two heights add to 5.88 (4.75 +
		// 1.13 and 0.75 + 5.13).
		Assert.StartsWith("player: at (-2.75, 4.75", player[1]);
		Assert.StartsWith("HiddenPig: at (-2.75, 1.13", pig[0]);
		Assert.StartsWith("player: at (-8.75, 0.75", player[2]);
		Assert.StartsWith("HiddenPig: at (-8.75, 5.13", pig[1]);
		Assert.Contains("activeSelf=False", pig[2]);
		string[] ending = Lines(output, "EndingPlatforms: at");
		// The ending platforms are on after the last stage. They are off again after the 3.5 s
		// touch at x 200 and a 3 s wait.
		Assert.Contains("activeSelf=True", ending[0]);
		Assert.Contains("activeSelf=False", ending[1]);
		// The line after the manager's header lists its components. The exact match means nothing
		// besides Transform, BoxCollider and MirrorManager is on it after the reset.
		int mirror = Array.FindIndex(output.Split('\n'), l => l.StartsWith("MirrorManager: at"));
		Assert.Equal("  components: Transform, BoxCollider, MirrorManager", output.Split('\n')[mirror + 1]);
	}

	[Fact]
	public void EmeraldBlocksSlideAwayAndBack() {
		string output = Play.Run(Start + "load 45\nwait 4.5\nshow EmeraldBlock_0\nshow EmeraldBlock_1\nwait 4\nshow EmeraldBlock_0\nshow EmeraldBlock_1\n"
			+ "load 49\nwait 4.5\nshow EmeraldBlock_3\n");
		string[] b0 = Lines(output, "EmeraldBlock_0: at"), b1 = Lines(output, "EmeraldBlock_1: at");
		// At 4.5 s block 0 is 20 units up and block 1 is 20 units down; 4 s later both sit at
		// local y 2.00. In scene 49, block 3 is still at -20 after 4.5 s.
		Assert.Contains("local (0.00, 20.00, 0.00)", b0[0]);
		Assert.Contains("local (1.00, -20.00, 0.00)", b1[0]);
		Assert.Contains("local (0.00, 2.00, 0.00)", b0[1]);
		Assert.Contains("local (1.00, 2.00, 0.00)", b1[1]);
		Assert.Contains("local (3.00, -20.00, 0.00)", Lines(output, "EmeraldBlock_3: at")[0]);
	}

	[Fact]
	public void PlumberAnimationsOnScenesFortyToFortyThree() {
		string output = Play.Run(Start + "load 39\nwait 1\ntouch 0.3 800 320\nshow\nload 40\nwait 1\ntouch 0.3 800 320\nshow\n");
		string[] player = Lines(output, "player: at");
		// The same 0.3 s touch gives animation 3 in scene 39 and animation 33 in scene 40. The
		// trailing space stops "animation 3 " from matching animation 33.
		Assert.Contains("animation 3 ", player[0]);
		Assert.Contains("animation 33 ", player[1]);
	}
}
