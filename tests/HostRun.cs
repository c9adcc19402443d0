using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

namespace Tests
{
	// Runs the host as its own process: a script in, the screens and the exit code out.
	public class HostRun
	{
		public int Code;
		public string Out, Err;
		public List<string[]> Screens = new List<string[]>();

		public static string NewData() { return Directory.CreateTempSubdirectory("game").FullName; }

		public static HostRun Play(string data, string script, string account = "player1@test")
		{
			string file = Path.Combine(data, "script" + Guid.NewGuid().ToString("N") + ".txt");
			File.WriteAllText(file, script);
			var info = new ProcessStartInfo("dotnet") { RedirectStandardOutput = true, RedirectStandardError = true };
			info.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "Host.dll"));
			info.ArgumentList.Add("--data");
			info.ArgumentList.Add(data);
			info.ArgumentList.Add(file);
			if (account == null) info.Environment.Remove("DEVICE_ACCOUNT");
			else info.Environment["DEVICE_ACCOUNT"] = account;
			var run = new HostRun();
			using (Process p = Process.Start(info))
			{
				var err = p.StandardError.ReadToEndAsync();
				run.Out = p.StandardOutput.ReadToEnd();
				p.WaitForExit();
				run.Err = err.Result;
				run.Code = p.ExitCode;
			}
			foreach (string block in run.Out.Replace("\r", "").Split("\n\n"))
				run.Screens.Add(block.Split('\n', StringSplitOptions.RemoveEmptyEntries));
			return run;
		}

		// Plays the script and checks that it ran through without an error in the game's code.
		public static HostRun Ok(string data, string script, string account = "player1@test")
		{
			HostRun run = Play(data, script, account);
			Assert.True(run.Code == 0, "exit " + run.Code + ": " + run.Err);
			Assert.DoesNotContain("Exception:", run.Err);
			return run;
		}

		public string[] Screen(int i) { return Screens[i]; }

		// The text shown at the end of a path, or null.
		public static string Text(string[] screen, string path)
		{
			string line = screen.FirstOrDefault(l => l.StartsWith("text ") && l.Substring(5, l.IndexOf(": ") - 5).EndsWith(path));
			return line == null ? null : line.Substring(line.IndexOf(": ") + 2);
		}

		public static bool Shows(string[] screen, string kindAndPath)
		{
			return screen.Any(l => l.StartsWith(kindAndPath.Split(' ')[0] + " ") && l.Split(' ')[1].TrimEnd(':').EndsWith(kindAndPath.Split(' ')[1]));
		}
	}
}
