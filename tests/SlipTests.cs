// Plain slips that a player saw, each mended in place: these fail on the slip.
public class SlipTests {
	/// <summary>
	/// Goes from the title through the main menu and level select into the first level, then closes
	/// its tutorial panel, with a wait after each screen change.
	/// </summary>
	const string ToLevel1 = "tap BGSprite_1\nwait 3.5\ntap Button_Play\nwait 1.5\ntap Button_LoadLevel\nwait 4.2\ntap Button_ContinueTutorial\nwait 0.6\n";
	/// <summary>
	/// Opens the pause menu, picks the menu button and confirms, leaving the level for the main
	/// menu.
	/// </summary>
	const string ExitToMenu = "tap Button_Pause\nwait 0.6\ntap Button_MenuPause\nwait 0.6\ntap Button_Yes\nwait 0.6\n";

	[Fact]
	public void MusicBelowFullFadesOnTheWayBackToTheMenu() {
		// Dragging Slider_Music by -80 puts the music below full. The route then reuses ToLevel1
		// from Button_Play onward, since the menu is already open.
		string output = Play.Run("tap BGSprite_1\nwait 3.5\ntap Button_Options\nwait 1.5\ndrag Slider_Music -80 0\ntap Button_BackToMainMenu\nwait 1.5\n"
			+ ToLevel1.Substring(ToLevel1.IndexOf("tap Button_Play")) + ExitToMenu + "show\n");
		// Back on the menu, the World1 track must still be playing, at a volume from 0.10 to 0.59.
		Assert.Matches(@"music: \w+_World1 volume 0\.[1-5]\d playing", output);
	}

	[Fact]
	public void PausePanelShrinksOnRestartAfterAnExitToTheMenu() {
		// The 6 s wait lets the menu settle before the level is entered again. 0.05 s after the
		// restart, the pause panel must already show scale 0.70.
		string output = Play.Run(ToLevel1 + ExitToMenu + "wait 6\n" + ToLevel1 + "tap Button_Pause\nwait 0.6\ntap Button_RestartPause\nwait 0.05\nshow\n");
		Assert.Contains("panels: Panel_Pause scale 0.70", output);
	}

	const string ToMenu = "tap BGSprite_1\nwait 3.5\n";

	[Fact]
	public void MirrorStageFourHidesTheSecondCoinThatStageThreeShowed() {
		string output = Play.Run(ToMenu + "load 42\nwait 1.2\ntouch 0.4 800 320\nwait 3.5\ntouch 1 800 320\nwait 2\ntouch 1 800 320\nwait 3\n"
			+ "touch 1 800 320\nwait 5\ntouch 1 800 320\nwait 3.5\nshow MirrorCoin_4\nshow MirrorCoin_5\n");
		Assert.Matches(@"MirrorCoin_4: .* activeSelf=True", output);
		Assert.Matches(@"MirrorCoin_5: .* activeSelf=False", output);
	}

	[Fact]
	public void InputTowardTheWallIsDroppedDuringAWallJumpOffItsRightFace() {
		// Walks to the wall and climbs, then swipes away and keeps touching toward the wall during
		// the jump.
		string output = Play.Run(ToMenu + "load 3\nwait 3\ntap Button_ContinueTutorial\nwait 1\ntouch 3 800 320\ntap Button_ContinueTutorial\nwait 1\n"
			+ "touch 1.8 800 320\nwait 0.5\ntouch 0.6 800 320\nswipe 700 320 300 320\ntouch 0.5 800 320\nshow Player\n");
		float x = float.Parse(System.Text.RegularExpressions.Regex.Match(output, @"Player: at \((-?[\d.]+),").Groups[1].Value, System.Globalization.CultureInfo.InvariantCulture);
		// If the touch toward the wall had steered the jump, the hero would end at or below x
		// -17.9.
		Assert.True(x > -17.9f, "steered back toward the wall: x " + x);
	}

	[Fact]
	public void LavaSoundStaysOnAfterADeathDuringItsFade() {
		// 58 s of waiting lets the lava rise to about y 23. The second show, 5 s after the next
		// touch, must still list the lava's AudioSource.
		string output = Play.Run(ToMenu + "load 26\ntouch 0.8 160 300\nwait 58\nshow RisingLava\ntouch 1 800 300\nwait 5\nshow RisingLava\n");
		string[] shows = output.Split("> show");
		Assert.Matches(@"RisingLava: at \(-23\.00, 23\.\d\d", shows[1]);
		Assert.Contains("AudioSource, Renderer", shows[2]);
	}
}
