global using Xunit;
using System.Diagnostics;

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
}
