// Plain slips that a player saw, each mended in place: these fail on the slip.
public class SlipTests {
	const string ToLevel1 = "tap BGSprite_1\nwait 3.5\ntap Button_Play\nwait 1.5\ntap Button_LoadLevel\nwait 4.2\ntap Button_ContinueTutorial\nwait 0.6\n";
	const string ExitToMenu = "tap Button_Pause\nwait 0.6\ntap Button_MenuPause\nwait 0.6\ntap Button_Yes\nwait 0.6\n";

	[Fact]
	public void MusicBelowFullFadesOnTheWayBackToTheMenu() {
		string output = Play.Run("tap BGSprite_1\nwait 3.5\ntap Button_Options\nwait 1.5\ndrag Slider_Music -80 0\ntap Button_BackToMainMenu\nwait 1.5\n"
			+ ToLevel1.Substring(ToLevel1.IndexOf("tap Button_Play")) + ExitToMenu + "show\n");
		Assert.Matches(@"music: LionPig_World1 volume 0\.[1-5]\d playing", output);
	}

	[Fact]
	public void PausePanelShrinksOnRestartAfterAnExitToTheMenu() {
		string output = Play.Run(ToLevel1 + ExitToMenu + "wait 6\n" + ToLevel1 + "tap Button_Pause\nwait 0.6\ntap Button_RestartPause\nwait 0.05\nshow\n");
		Assert.Contains("panels: Panel_Pause scale 0.70", output);
	}
}
