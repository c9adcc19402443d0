/*
 * Runs the host as a separate process and checks the main menu, that a tap on an unknown name
 * exits with code 2, and that a button slid off the screen is neither dumped nor tappable.
 */
using Xunit;

namespace Tests
{
	public class StartTests
	{
		[Fact]
		public void StartShowsTheMainMenu()
		{
			HostRun run = HostRun.Ok(HostRun.NewData(), "wait 2\nscreen\n");
			string[] screen = run.Screen(0);
			Assert.True(HostRun.Shows(screen, "sprite UI/Main/Title"));
			foreach (string button in new[] { "Start", "Rank", "Config" })
				Assert.True(HostRun.Shows(screen, "sprite Main/Buttons/" + button));
			// Gold is not on the main menu.
			Assert.False(HostRun.Shows(screen, "text Gold/Text"));
		}

		[Fact]
		public void ABadCommandEndsWithCodeTwo()
		{
			// Play returns the result even on failure, so the exit code and error text can be
			// checked.
			HostRun run = HostRun.Play(HostRun.NewData(), "wait 1\ntap NoSuchButton\nscreen\n");
			Assert.Equal(2, run.Code);
			Assert.Contains("NoSuchButton", run.Err);
			// The failed tap ends the run before the screen command prints anything.
			Assert.Equal("", run.Out.Trim());
		}

		[Fact]
		public void WhatHasLeftTheScreenIsNeitherShownNorTapped()
		{
			// The ranking slides the menu's buttons off to the right; they stay active.
			HostRun run = HostRun.Play(HostRun.NewData(), "wait 2\ntap Rank\nwait 1\nscreen\ntap Start\nscreen\n");
			Assert.Equal(2, run.Code);
			Assert.Contains("Start is off the screen", run.Err);
			// Only the screen taken before the failed tap has lines.
			Assert.Single(run.Screens, s => s.Length > 0);
			Assert.False(HostRun.Shows(run.Screen(0), "sprite Main/Buttons/Start"));
		}
	}
}
