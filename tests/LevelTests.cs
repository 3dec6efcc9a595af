/*
 * Drives level 1 and the menus around it through scripted runs of Play.Run. The constants chain
 * the splash, menu, options and level-select steps, and each test appends its own touches, waits
 * and shows. Play.Shows cuts the output into sections, which the tests read from index 1 on, one
 * per show in script order. At, Timer and F pull the player's position and the timer out of a
 * section as invariant-culture floats. Where a setting or save must outlive a run, the same
 * Play.Prefs() value is passed to both runs.
 */
using System.Globalization;
using System.Text.RegularExpressions;

// Playing level 1 (scene 2): start, tutorial, moving, coins and gold blocks, finish, death, pause,
// the custom D-pad place, and the hidden emeralds.
public class LevelTests {
	/// <summary>
	/// Slot1 taps Play, waits for the select panel, taps the first load-level button and waits 4.2
	/// s for the level to be playable.
	/// </summary>
	const string ToMenu = "tap BGSprite_1\nwait 3.5\n", Slot1 = "tap Button_Play\nwait 1.5\ntap Button_LoadLevel\nwait 4.2\n";
	const string ToLevel1 = ToMenu + Slot1;
	/// <summary>
	/// Ticks Checkbox_Controls in Options before entering the level. The menu tests show this being
	/// saved as Controls=1, so the level comes up with the D-pad.
	/// </summary>
	const string ToPadLevel1 = ToMenu + "tap Button_Options\nwait 1.5\ntap Checkbox_Controls\ntap Button_BackToMainMenu\nwait 1.5\n" + Slot1;
	/// <summary>
	/// Closes the current tutorial step and gives it 0.6 s to go.
	/// </summary>
	const string Continue = "tap Button_ContinueTutorial\nwait 0.6\n";
	// From the welcome to past the gold blocks, the time-bonus step closed: the finish is a second ahead.
	const string ToFinish = Continue + "touch 0.5 800 300\n" + Continue + "touch 7 800 300\nwait 5.5\ntouch 1 800 300\n" + Continue;
	/// <summary>
	/// From where ToFinish leaves the hero, one second of touch reaches the finish, followed by 5.5
	/// s for the completion.
	/// </summary>
	const string Finish = "touch 1 800 300\nwait 5.5\n";

	static float[] At(string show) {
		// Groups 1 and 2 capture x and y, each with an optional minus. A failed match fails the
		// test and prints the whole section.
		Match m = Regex.Match(show, @"player: at \((-?[\d.]+), (-?[\d.]+),");
		Assert.True(m.Success, show);
		return new[] { F(m.Groups[1].Value), F(m.Groups[2].Value) };
	}

	/// <summary>
	/// Reads the digits after "timer ". If the section has none, the empty group makes float.Parse
	/// throw.
	/// </summary>
	static float Timer(string show) { return F(Regex.Match(show, @"timer ([\d.]+)").Groups[1].Value); }

	/// <summary>
	/// Invariant culture keeps '.' as the decimal mark whatever the machine's locale.
	/// </summary>
	static float F(string number) { return float.Parse(number, CultureInfo.InvariantCulture); }

	[Fact]
	public void SlotOneLoadsLevelOneWithHudTimerAndMusic() {
		// The shows come 0.1, 1.8, 3.0 and 4.0 s after tapping load. They catch the select panel
		// mid-shrink, the level loaded with its timer at 0 and stopped, the timer running, and the
		// timer one second later.
		string[] shows = Play.Shows(Play.Run(ToMenu + "tap Button_Play\nwait 1.5\ntap Button_LoadLevel\nwait 0.1\nshow\nwait 1.7\nshow\nwait 1.2\nshow\nwait 1\nshow\n"));
		Assert.Contains("panels: Panel_LevelSelect scale 0.36", shows[1]);
		Assert.Contains("scene 2 Level1", shows[2]);
		Assert.Contains("labels: Label_Coins \"x0\"\n", shows[2]);
		Assert.Contains("Button_Pause [Pause] (no tap)", shows[2]);
		Assert.Contains("timer 0.00 tracking=False", shows[2]);
		Assert.Matches(@"heard: transitionOut \(pitch 1, volume 1\), \w+_World1 ", shows[2]);
		Assert.Matches(@"music: \w+_World1 volume 1.00 playing", shows[2]);
		Assert.Contains("labels: Label_Coins \"x0\" | Label_Timer \"00:00\"\nsprites: Sprite_Clock [Clock] | Button_Pause [Pause]\n", shows[3]);
		Assert.Matches(@"timer 0\.[1-9]\d tracking=True", shows[3]);
		// A one-second wait must move the timer by 1 s, give or take 0.01.
		Assert.InRange(Timer(shows[4]) - Timer(shows[3]), 0.99f, 1.01f);
	}

	[Fact]
	public void TutorialStepsThroughWelcomeCoinsAndTimeBonus() {
		// Sections: 1 is the welcome, 2 is after closing it, 3 is during the first touch (coin
		// step), 4 is after the long walk (time-bonus step), and 5 is after closing that.
		string[] shows = Play.Shows(Play.Run(ToLevel1 + "show\n" + Continue + "show\ntouch 0.5 800 300\nshow\n" + Continue
			+ "touch 7 800 300\nwait 5.5\ntouch 1 800 300\nshow\n" + Continue + "show\n"));
		Assert.Contains("Label_TutorialText \"Press the left side of the screen to move left.", shows[1]);
		Assert.Contains("canControl=False", shows[1]);
		Assert.Contains("Label_TutorialTitle \"Collect the Coins\" | Label_TutorialText \"You must collect all 5 coins to complete a level.\"", shows[3]);
		Assert.Contains("animation 1 canControl=False moving=True", shows[3]);
		Assert.Contains("Label_TutorialText \"Each level has a time bonus.", shows[4]);
		// Steps 2 and 5 are closed steps: the HUD labels are back and control has returned.
		foreach (int closed in new[] { 2, 5 })
			Assert.Matches("labels: Label_Coins \"x\\d\" \\| Label_Timer \"[\\d:]+\"\n(.|\n)*canControl=True", shows[closed]);
		Assert.Contains("Label_TutorialText \"Press the D-Pad to move left and right.", Play.Run(ToPadLevel1 + "show\n"));
	}

	[Fact]
	public void TouchHalvesAndDPadWalkBothWaysAndOffTheEdge() {
		// {0} and {1} are the two x positions. The script holds a 0.5 s touch at the first, 0.3 s
		// at the second, then 1.4 s at the first again, with a show after each.
		const string walks = "touch 0.5 {0} 300\nwait 0.5\nshow\ntouch 0.3 {1} 300\nwait 0.5\nshow\ntouch 1.4 {0} 300\nshow\n";
		string[] shows = Play.Shows(Play.Run(ToLevel1 + Continue + string.Format(walks, 160, 800)));
		// The first touch leaves the player past x 1 with animation 2. The second brings him back
		// by more than 0.3 with animation 3. The long one carries him past x 5 and below y 0, off
		// the ground.
		float[] left = At(shows[1]), right = At(shows[2]), off = At(shows[3]);
		Assert.True(left[0] > 1, shows[1]);
		Assert.Contains("animation 2 canControl=True moving=False jumping=False grounded=True", shows[1]);
		Assert.Matches(@"camera: at \(1\.[5-9]\d, 0\.75, 10\.00\)", shows[1]);
		Assert.True(right[0] < left[0] - 0.3, shows[2]);
		Assert.Contains("animation 3 canControl=True moving=False jumping=False grounded=True", shows[2]);
		Assert.True(off[0] > 5 && off[1] < 0, shows[3]);
		Assert.Contains("grounded=False", shows[3]);
		// With Controls 1 the hitboxes (left about (128, 100), right about (272, 100)) move him the same way.
		string[] pad = Play.Shows(Play.Run(ToPadLevel1 + Continue + string.Format(walks, 128, 272).Replace(" 300\n", " 100\n")));
		for (int i = 1; i <= 3; i++) {
			Assert.Contains("Pad_Idle [DPad]", pad[i]);
			Assert.Equal(Regex.Match(shows[i], "player: .*\n").Value, Regex.Match(pad[i], "player: .*\n").Value);
		}
	}

	[Fact]
	public void FiveCoinsCountUpAndOpenTheGoldBlocks() {
		// Eight one-second touches, each followed by a show, fill sections 1 to 8. Sections 9 and
		// 10 come after a further 1.2 s and 3.5 s.
		string walk = string.Concat(Enumerable.Repeat("touch 1 800 300\nshow\n", 8));
		string output = Play.Run(ToLevel1 + Continue + "touch 0.5 800 300\n" + Continue + walk
			+ "wait 1.2\nshow\nwait 3.5\nshow\nshow GoldBlock_0\nshow GoldBlock_2\nshow GoldBlock_4\n");
		// Drops everything before the first one-second touch so sections and sounds count from the
		// walk. The earlier 0.5 s touch doesn't match "touch 1 ".
		string walked = output.Substring(output.IndexOf("> touch 1 "));
		// Distinct keeps first appearances in order, so the counter must climb from x0 to x5 with
		// nothing else in between. The last five coin pitches rise from 1 to 1.4 in steps of 0.1.
		Assert.Equal(new[] { "x0", "x1", "x2", "x3", "x4", "x5" }, Regex.Matches(walked, "Label_Coins \"(x\\d)\"").Select(m => m.Groups[1].Value).Distinct());
		Assert.Equal(new[] { "1", "1.1", "1.2", "1.3", "1.4" }, Regex.Matches(walked, @"coin \(pitch ([\d.]+)").Select(m => m.Groups[1].Value).TakeLast(5));
		string[] shows = Play.Shows(walked);
		// Control stops, the camera turns up to the blocks, and they explode one by one.
		Assert.Contains("canControl=False", shows[9]);
		Assert.Matches(@"camera: at \(-31\.\d\d, 0\.\d\d, 10\.00\)", shows[9]);
		Assert.Contains("heard: explosion (pitch 1, volume 1), explosion (pitch 1, volume 1)\n", shows[9]);
		Assert.Contains("canControl=True", shows[10]);
		Assert.Contains("camera: at (-30.45, -1.25, 10.00)", shows[10]);
		// Section 9 already holds two explosions; the whole walk holds five. The three gold blocks
		// shown all end inactive.
		Assert.Equal(5, Regex.Matches(walked, "explosion").Count);
		Assert.Equal(3, Regex.Matches(walked, @"GoldBlock_\d: .* activeSelf=False").Count);
	}

	[Fact]
	public void FinishSavesBestTimeAndMedalAndItsButtonsGoOn() {
		// The script finishes once and sees the complete panel, then restarts. It finishes 10 s
		// slower, goes to the menu and the select screen, and taps Leaderboards. It then finishes
		// from slot 1 with no extra waits and taps the next-level button.
		string output = Play.Run(ToLevel1 + ToFinish + "wait 5.2\ntouch 1 800 300\nwait 1\nshow\nwait 4.5\nshow\ntap Button_RestartComplete\nwait 4.2\nshow\n"
			+ ToFinish + "wait 10\n" + Finish + "show\ntap Button_MenuComplete\nwait 4\ntap Button_Play\nwait 1.5\nshow\n"
			+ "tap Button_BackToMainMenu\nwait 1.5\ntap Button_Leaderboards\n"
			+ Slot1 + ToFinish + Finish + "show\ntap Button_NextLevel\nwait 2.5\nshow\n");
		string[] shows = Play.Shows(output);
		Assert.Contains("animation 25 canControl=False moving=True", shows[1]);
		Assert.Contains("roar (pitch 1, volume 1)\n", shows[1]);
		// At the finish the player is past x -35 with animation 25 and the roar.
		Assert.True(At(shows[1])[0] < -35, shows[1]);
		Assert.Contains("labels: Label_Time \"Time : 00:20\" | Label_BestTime \"Best Time : 00:20\"", shows[2]);
		Assert.Contains("sprites: Button_RestartComplete [Restart] | Button_MenuComplete [Menu] | Button_NextLevel [Next]", shows[2]);
		// Level 2's limits are 18 s for gold and 25 s for silver: 19.58 s earns silver, 14.5 s (below) gold.
		Assert.Matches(@"BestTime2=00:20, Coin_2=Silver, .*LevelComplete1=1, ScoreLevel2=19\.58, Tutorial2=1", shows[2]);
		Assert.Contains("[Play Games] score 195 submitted to YOUR_LEADERBOARD_ID_LEVEL_2", output);
		Assert.Matches("scene 2 Level1(.|\n)*Label_Coins \"x0\"", shows[3]);
		// The slower 00:24 run leaves the best time, the medal and the stored score unchanged.
		Assert.Contains("labels: Label_Time \"Time : 00:24\" | Label_BestTime \"Best Time : 00:20\"", shows[4]);
		Assert.Matches(@"BestTime2=00:20, Coin_2=Silver, .*ScoreLevel2=19\.58,", shows[4]);
		// The level select shows slot 1 with the silver medal and slot 2 opened by the finish.
		Assert.Contains("slots: 1: \"1.1\" open medal Silver | 2: \"1.2\" open | 3: \"1.3\" locked", shows[5]);
		// Tapping Leaderboards lists the stored score of 195.
		Assert.Contains("[Play Games]   YOUR_LEADERBOARD_ID_LEVEL_2: 195", output);
		// The fastest run, 14.5 s, replaces the best time, the medal and the score.
		Assert.Matches(@"BestTime2=00:14, Coin_2=Gold, .*ScoreLevel2=14\.5,", shows[6]);
		Assert.Contains("scene 3 Level2", shows[7]);
	}

	[Fact]
	public void DeathZoneRespawnsTheHeroWhileTheTimerGoesOn() {
		// The 1.4 s touch at x 160 ends in death. It is followed by waits of 0.2, 0.4, 1.5, 0.72
		// and 1 s, each with a show.
		string[] shows = Play.Shows(Play.Run(ToLevel1 + Continue + "touch 1.4 160 300\nwait 0.2\nshow\nwait 0.4\nshow\nwait 1.5\nshow\nwait 0.72\nshow\nwait 1\nshow\n"));
		Assert.Contains("heard: hit (pitch 1, volume 1)", shows[2]);
		Assert.Contains("animation 24 canControl=False", shows[2]);
		// The death lifts the hero above his height in section 1. He then falls below -20 before
		// respawning at x 0 and landing at 0.75.
		Assert.True(At(shows[2])[1] > At(shows[1])[1], shows[1] + shows[2]);
		Assert.True(At(shows[3])[1] < -20, shows[3]);
		Assert.Matches(@"player: at \(0\.00, 0\.9\d, 0\.00\) animation 3 canControl=True moving=False jumping=True", shows[4]);
		Assert.Contains("heard: respawn (pitch 1, volume 1)", shows[4]);
		Assert.Contains("player: at (0.00, 0.75, 0.00) animation 3 canControl=True moving=False jumping=False grounded=True", shows[5]);
		// The timer keeps tracking and grows from each section to the next, through the death and
		// the respawn.
		for (int i = 1; i <= 5; i++) {
			Assert.Contains("tracking=True", shows[i]);
			Assert.True(i == 1 || Timer(shows[i]) > Timer(shows[i - 1]), shows[i]);
		}
	}

	[Fact]
	public void PausePanelResumesAsksRestartsAndOpensOnBackground() {
		// Sections: 1 is paused, 2 is after a touch while paused, 3 is unpaused, 4 is the exit
		// question, 5 is after No, 6 is after restart, 7 is after the pause command, and 8 is
		// after Yes.
		string[] shows = Play.Shows(Play.Run(ToLevel1 + Continue + "tap Button_Pause\nwait 0.6\nshow\ntouch 0.5 800 300\nshow\ntap Button_UnPause\nwait 0.6\nshow\n"
			+ "tap Button_Pause\nwait 0.6\ntap Button_MenuPause\nwait 0.6\nshow\ntap Button_No\nwait 0.6\nshow\ntap Button_RestartPause\nwait 1.7\nshow\n"
			+ "wait 2.5\n" + Continue + "pause\nwait 0.6\nshow\ntap Button_MenuPause\nwait 0.6\ntap Button_Yes\nwait 3.1\nshow\n"));
		Assert.Contains("panels: Panel_Pause scale 1.00", shows[1]);
		Assert.Contains("Button_UnPause [Play] | Button_RestartPause [Restart] | Button_MenuPause [Menu]", shows[1]);
		Assert.Matches("canControl=False(.|\n)*tracking=False", shows[1]);
		// The player and game lines are identical after the 0.5 s touch, so neither input nor time
		// moves the game while it is paused.
		Assert.Equal(Regex.Match(shows[1], "player: .*\ngame: .*\n").Value, Regex.Match(shows[2], "player: .*\ngame: .*\n").Value);
		Assert.DoesNotContain("Panel_Pause", shows[3]);
		Assert.Contains("canControl=True", shows[3]);
		Assert.True(Timer(shows[3]) > Timer(shows[2]) && shows[3].Contains("tracking=True"), shows[3]);
		Assert.Contains("panels: Panel_Question scale 1.00", shows[4]);
		Assert.Contains("Label_Message \"Are you sure you want to exit to the main menu?\"", shows[4]);
		Assert.Contains("panels: Panel_Pause scale 1.00", shows[5]);
		// Restart puts the hero at (0.00, 0.80) with the timer back at 0 and stopped.
		Assert.Matches("scene 2 Level1(.|\n)*player: at \\(0.00, 0.80, 0.00\\)(.|\n)*timer 0.00 tracking=False", shows[6]);
		// The pause command, with no button tapped, also opens the pause panel and stops the
		// timer.
		Assert.Matches("panels: Panel_Pause scale 1.00(.|\n)*tracking=False", shows[7]);
		Assert.Contains("scene 1 MainMenu", shows[8]);
	}

	[Fact]
	public void SetControlsMovesAndSizesTheDPadForTheNextLevel() {
		// The same prefs go to this run and to the single run at the end, so the layout saved here
		// must be read back there.
		string prefs = Play.Prefs();
		// Sections: 1 is the set-controls screen, 2 is the pause panel, 3 to 5 are the D-pad after
		// each change, and 6 and 7 are after closing.
		string[] shows = Play.Shows(Play.Run(ToPadLevel1 + Continue + "tap Button_Pause\nwait 0.6\ntap Button_SetControls\nwait 1\nshow\nshow Panel_Pause\n"
			+ "drag Controls 600 0\nshow Controls\nwait 1.5\nshow Controls\ndrag Controls 60 40\ntouch 1.5 100 320 300 320\nshow Controls\n"
			+ "tap Button_SetControls\nwait 1\nshow\nshow Panel_Pause\n", prefs));
		Assert.Contains("Label_SetControls \"Drag the D-Pad", shows[1]);
		Assert.DoesNotContain("Button_UnPause", shows[1]);
		// While controls are set, the pause panel sits at local x 250; in section 7 it is back at
		// 0.
		Assert.Contains("local (250.00, 0.00, 0.00)", shows[2]);
		// The D-pad is at (800, 100) right after the drag and at (200, 100) with scale 0.60 1.5 s
		// later.
		Assert.Contains("local (800.00, 100.00, 0.00)", shows[3]);
		Assert.Contains("local (200.00, 100.00, 0.00) scale (0.60, 0.60,", shows[4]);
		// A drag of (60, 40) from (200, 100) gives (260, 140), and after the following touch the
		// scale reads 0.50.
		Assert.Contains("local (260.00, 140.00, 0.00) scale (0.50, 0.50,", shows[5]);
		Assert.Contains("Button_UnPause [Play]", shows[6]);
		// Closing the screen saves the position as ControlsSizeX/Y and the scale as
		// ControlsScaleX/Y.
		Assert.Matches(@"ControlsScaleX=0\.50\d*, ControlsScaleY=0\.50\d*, ControlsSizeX=260, ControlsSizeY=140", shows[6]);
		Assert.Contains("local (0.00, 0.00, 0.00)", shows[7]);
		// A fresh run with the same prefs places the D-pad there without any setup.
		Assert.Contains("local (260.00, 140.00, 0.00) scale (0.50, 0.50, 1.00)", Play.Run(ToLevel1 + "show Controls\n", prefs));
	}

	[Fact]
	public void SixEmeraldsSendTheAchievementAndOpenWorldEight() {
		// Each of the other five emerald scenes is loaded, touched at x 160 for 1 s and given 7 s.
		string others = string.Concat(new[] { 12, 16, 23, 28, 33 }.Select(n => "load " + n + "\nwait 2\ntouch 1 160 300\nwait 7\n"));
		string output = Play.Run(ToMenu + "load 6\nwait 2\ntouch 0.8 160 300\nwait 0.5\nshow EmeraldCoin\nwait 1.5\nshow\nwait 5\nshow\n"
			+ others + "show\ntap Button_Play\nwait 1.5\n" + string.Concat(Enumerable.Repeat("tap Button_Next\n", 7)) + "show\n");
		string[] shows = Play.Shows(output);
		// The picked emerald grows to scale 15, then the level ends with animation 25 and
		// Emerald_6 saved. Emerald=1 is not set yet.
		Assert.Contains("scale (15.00, 15.00, 1.00)", shows[1]);
		Assert.Contains("animation 25 canControl=False", shows[2]);
		Assert.Contains("roar (pitch 1, volume 1)", shows[2]);
		Assert.Contains("Emerald_6=1", shows[2]);
		Assert.DoesNotContain("Emerald=1", shows[2]);
		Assert.Contains("scene 1 MainMenu", shows[3]);
		// The achievement must be reported only after scene 33 is loaded, the last of the six.
		Assert.True(output.IndexOf("achievement unlocked: YOUR_ACHIEVEMENT_ID_EMERALD") > output.IndexOf("> load 33"), output);
		Assert.Contains("Emerald=1, Emerald_12=1, Emerald_16=1, Emerald_23=1, Emerald_28=1, Emerald_33=1, Emerald_6=1", shows[4]);
		// Seven Next taps reach world 8. Its first slot is now open and its emerald message is
		// gone.
		Assert.Contains("slots: 1: \"8.1\" open | 2: \"8.2\" locked", shows[5]);
		Assert.DoesNotContain("Label_EmeraldMessage", shows[5]);
	}
}
