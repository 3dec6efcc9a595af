// The start: splash to menu, level select, options, the plug-ins reached from the menu, the map.
public class MenuTests {
	/// <summary>
	/// Splash tap and the wait until the menu is up.
	/// </summary>
	const string ToMenu = "tap BGSprite_1\nwait 3.5\n";

	[Fact]
	public void SplashTapOpensTheMenuWithLogoPanelMusicAndWalker() {
		string output = Play.Run(ToMenu + "show\n");
		Assert.Contains("scene 1 MainMenu", output);
		Assert.Contains("panels: Panel_MainMenu scale 1.00 at (0.00, 0.00, 0.00); menu anchor on", output);
		Assert.Contains("logo: at (0.15, 3.75, 0.00)", output);
		Assert.Matches(@"music: \w+_ThemeSong volume 1\.00 playing", output);
		// The walker's x may be anywhere from 4.00 to 4.99, but its velocity is exactly 2.5 along
		// x.
		Assert.Matches(@"walker: at \(4\.\d\d, 0\.60, 0\.00\) velocity \(2\.50, 0\.00, 0\.00\)", output);
	}

	[Fact]
	public void LevelSelectPagesThroughTheWorldsAndKeepsLockedSlotsShut() {
		string output = Play.Run(ToMenu + "tap Button_Play\nwait 1.5\nshow\ntap Button_LoadLevel 2\nshow\ntap Button_Next\nshow\ntap Button_Previous\nshow\n"
			+ "tap Button_Next\ntap Button_Next\ntap Button_Next\ntap Button_Next\ntap Button_Next\ntap Button_Next\ntap Button_Next\nshow\n"
			+ "tap Button_LoadLevel\ntap Button_BackToMainMenu\nwait 1.5\nshow\n");
		// Splitting on the echoed "> show" leaves the text before the first show at index 0, so
		// show n is at index n.
		string[] shows = output.Split("> show");
		Assert.Contains("labels: Label_World \"Grasslands\"", shows[1]);
		Assert.Contains("slots: 1: \"1.1\" open | 2: \"1.2\" locked | 3: \"1.3\" locked | 4: \"1.4\" locked | 5: \"1.5\" locked | 6: \"Bonus 1\" locked", shows[1]);
		// Tapping the locked second slot finds nothing, and the next show is still the main menu.
		Assert.Contains("nothing to touch: no Button_LoadLevel #2", output);
		Assert.Contains("scene 1 MainMenu", shows[2]);
		Assert.Contains("\"The Water Hole\"", shows[3]);
		Assert.Contains("\"Grasslands\"", shows[4]);
		// Seven Next taps from world 1 reach the eighth world. There the load button can't be
		// tapped, the emerald message shows and all six emerald coins are grey.
		Assert.Contains("Label_EmeraldMessage", shows[5]);
		Assert.Contains("nothing to touch: no Button_LoadLevel with", output);
		Assert.Contains("EmeraldCoin_1 grey | EmeraldCoin_2 grey | EmeraldCoin_3 grey | EmeraldCoin_4 grey | EmeraldCoin_5 grey | EmeraldCoin_6 grey", shows[5]);
		Assert.Contains("panels: Panel_MainMenu scale 1.00", shows[6]);
		Assert.Contains("logo: at (0.15, 3.75, 0.00)", shows[6]);
	}

	[Fact]
	public void OptionsChangeTheVolumesAndControlsAndKeepThemForTheNextRun() {
		string prefs = Play.Prefs();
		string output = Play.Run(ToMenu + "tap Button_Options\nwait 1.5\nshow\ndrag Slider_Music -80 0\nshow\ntap Checkbox_Controls\ntap Button_BackToMainMenu\nwait 1.5\nshow\n", prefs);
		string[] shows = output.Split("> show");
		Assert.Contains("widgets: Slider_Music 1.00 | Slider_Audio 1.00", shows[1]);
		// Dragging the music slider by -80 lowers music to 0.60. The volumes and the Controls tick
		// are saved, so a second run with the same prefs starts at 0.60.
		Assert.Matches(@"music: \w+_ThemeSong volume 0\.60", shows[2]);
		Assert.Contains("Controls=1", shows[3]);
		Assert.Contains("MusicVolume=0.6", shows[3]);
		Assert.Contains("AudioVolume=1", shows[3]);
		string again = Play.Run(ToMenu + "show\n", prefs);
		Assert.Matches(@"music: \w+_ThemeSong volume 0\.60", again);
	}

	[Fact]
	public void MenuReachesThePlugIns() {
		string output = Play.Run(ToMenu + "tap Button_Leaderboards\ntap Button_MoreGames\ntap Button_RateGame\nkey Escape\nshow\n");
		Assert.Contains("[Review prompt]", output);
		Assert.Contains("[Play Games] leaderboards", output);
		Assert.Contains("[Chartboost] more-apps page (Default)", output);
		Assert.Contains("[open URL] market://details?id=", output);
		// Escape quits and ends the run, so the show after it never appears and the output stops
		// at [quit]. The Quit button does the same.
		Assert.EndsWith("> key Escape\n[quit]\n", output);
		Assert.EndsWith("> tap Button_Quit\n[quit]\n", Play.Run(ToMenu + "tap Button_Quit\nshow\n"));
	}

	[Fact]
	public void MapColumnsAreSolidFromANoiseChosenRowDown() {
		// Keeps only the map rows: lines of exactly 24 characters made up only of '#' and '.'.
		string[] rows = Play.Run("map 24 8\n").Split('\n').Where(l => l.Length == 24 && l.Trim('#', '.') == "").ToArray();
		Assert.Equal(8, rows.Length);
		for (int x = 0; x < 24; x++) {
			// top is the first solid row of column x, or 8 for a column with none. Every row from
			// there down must be solid, so a column reading ..## from the top passes and .#.#
			// fails.
			int top = Enumerable.Range(0, 8).FirstOrDefault(y => rows[y][x] == '#', 8);
			for (int y = top; y < 8; y++)
				Assert.Equal('#', rows[y][x]);
		}
	}
}
