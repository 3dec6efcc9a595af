global using Xunit;
using System.Diagnostics;
using System.Globalization;
using System.Text.RegularExpressions;

// Plays a script through the example host in a fresh process (GameManager and AudioManager keep a
// static "created" latch, so every run of the game needs a new process) and returns what it printed.
static class Play {
	public static string Run(string script, string prefs = null) {
		string dir = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dir);
		string scriptFile = Path.Combine(dir, "script.txt");
		File.WriteAllText(scriptFile, script);
		ProcessStartInfo start = new ProcessStartInfo("dotnet") { RedirectStandardOutput = true, RedirectStandardError = true };
		start.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "Example.dll"));
		start.ArgumentList.Add(scriptFile);
		start.ArgumentList.Add("--prefs");
		start.ArgumentList.Add(prefs ?? Path.Combine(dir, "player.prefs"));
		using Process process = Process.Start(start);
		Task<string> error = process.StandardError.ReadToEndAsync();
		string output = process.StandardOutput.ReadToEnd();
		process.WaitForExit();
		Assert.True(process.ExitCode == 0, output + error.Result);
		Assert.DoesNotContain("[exception]", output);
		return output;
	}

	public static string Prefs() { return Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N") + ".prefs"); }

	// The shows in order: [1] is the first.
	public static string[] Shows(string output) { return output.Split("> show"); }

	public static float X(string show, string what) { return At(show, what, 1); }
	public static float Y(string show, string what) { return At(show, what, 2); }

	static float At(string show, string what, int axis) {
		Match m = Regex.Match(show, what + @": at \((-?[\d.]+), (-?[\d.]+),");
		Assert.True(m.Success, what + " not shown in: " + show);
		return float.Parse(m.Groups[axis].Value, CultureInfo.InvariantCulture);
	}
}
