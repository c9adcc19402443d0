/*
 * Drives the main menu through the host process. Each fact writes its own save into a fresh data
 * folder, scripts taps, keys and waits, and reads the text and sprite lines of each captured
 * screen. Facts that start the host twice on one folder check what the first run saved. The last
 * class runs the game inside this process instead, and reads its static state between single
 * commands.
 */
using System.IO;
using System.Linq;
using Xunit;

namespace Tests
{
	// The main menu's jobs (issue 8), each played through the host.
	public class MainMenuTests
	{
		/// <summary>
		/// Shared opening: two seconds for the menu to come up, then Start and one second for world
		/// selection.
		/// </summary>
		const string Menu = "wait 2\ntap Start\nwait 1\n";

		/// <summary>
		/// Returns a new data folder. A non-null save becomes its userdata.dat, while null leaves
		/// the device with no save at all.
		/// </summary>
		public static string Data(string save)
		{
			string data = HostRun.NewData();
			if (save != null) File.WriteAllText(Path.Combine(data, "userdata.dat"), save);
			return data;
		}

		/// <summary>
		/// A plain substring match on any line, so it finds a path whatever the line's kind and at
		/// any depth.
		/// </summary>
		static bool Has(string[] screen, string path) { return screen.Any(l => l.Contains(path)); }

		[Fact]
		public void WorldSelectionUnlocksAWorldForGold()
		{
			// 2500 gold covers world 1's price of 2000 but not world 2's 10000, so tapping 2
			// raises the shortage alert and tapping 1 the unlock question; 2500 - 2000 leaves the
			// 500 checked after.
			string data = Data("{\"share\":{\"gold\":\"2500\"}}");
			HostRun run = HostRun.Ok(data, Menu + "screen\ntap 2\nscreen\ntap MessageBoxAlert/Yes\ntap 1\nscreen\ntap Yes\nwait 0.5\nscreen\n");
			string[] worlds = run.Screen(0);
			Assert.Equal("WORLD  0", HostRun.Text(worlds, "Content/0/Info/Number"));
			Assert.Equal("PLAIN", HostRun.Text(worlds, "Content/0/Info/Name"));
			Assert.Equal(new[] { "2000", "10000", "30000" }, new[] { 1, 2, 3 }.Select(i => HostRun.Text(worlds, "Content/" + i + "/Lock/Price")));
			Assert.Equal("Not enough the gold", HostRun.Text(run.Screen(1), "MessageBoxAlert/Text"));
			Assert.Equal("UNLOCK", HostRun.Text(run.Screen(2), "MessageBoxAlert/Title"));
			Assert.Equal("WORLD  1", HostRun.Text(run.Screen(3), "Content/1/Info/Number"));
			Assert.Equal("500", HostRun.Text(run.Screen(3), "GoldInfo/Gold"));

			// After a restart world 1 is still open, and Start goes straight to world selection.
			string[] again = HostRun.Ok(data, Menu + "screen\n").Screen(0);
			Assert.Equal("WORLD  1", HostRun.Text(again, "Content/1/Info/Number"));
			Assert.Equal("500", HostRun.Text(again, "GoldInfo/Gold"));
			Assert.False(Has(again, "ContinueBox"));
		}

		[Fact]
		public void AnOpenWorldLeadsThroughTheControllerChoiceIntoARun()
		{
			// Screen 0 comes after tapping world 0, with the types offered and Start hidden until
			// one is picked. Screen 1 is after Escape closes the choice, screen 2 after picking
			// TypeB, and screen 3 is inside the run with controls B.
			HostRun run = HostRun.Ok(Data(null), Menu + "tap 0\nwait 1\nscreen\nkey Escape\nwait 1\nscreen\n"
				+ "tap 0\nwait 1\ntap TypeB\nscreen\ntap SelectController/Start\nwait 0.5\nscreen\n");
			Assert.True(HostRun.Shows(run.Screen(0), "sprite SelectController/TypeA"));
			Assert.False(HostRun.Shows(run.Screen(0), "sprite SelectController/Start"));
			Assert.False(Has(run.Screen(1), "SelectController"));
			Assert.Equal("WORLD  0", HostRun.Text(run.Screen(1), "SelectWorld/Scroll/Content/0/Info/Number"));
			Assert.True(HostRun.Shows(run.Screen(2), "sprite SelectController/Start"));
			string[] game = run.Screen(3);
			Assert.Equal("WAVE   ^cF80F1 / 30", HostRun.Text(game, "Game/Wave/Text"));
			Assert.True(HostRun.Shows(game, "sprite Game/TypeB/Right/Arrow"));
			Assert.False(Has(game, "Game/TypeA/"));
			Assert.False(Has(game, "SelectWorld"));
		}

		[Fact]
		public void ASavedRunIsOfferedToContinue()
		{
			// The share part opens world 2 and the private part holds a run to continue. The first
			// script closes the offer, then accepts it through Start, while the second script
			// takes NewGame instead.
			string data = Data("{\"share\":{\"unlock_world_2\":\"1\"},\"private\":{\"gunner\":{\"continue\":\"2003\",\"score\":\"1234\",\"W_USP\":\"1\"}}}");
			HostRun run = HostRun.Ok(data, Menu + "screen\ntap ContinueBox/Close\nscreen\ntap Start\nwait 0.5\ntap Continue\nwait 0.5\nscreen\n"
				+ "tap TypeA\ntap SelectController/Start\nwait 0.5\nscreen\nwait 4\nscreen\n");
			Assert.Equal("( 3 WAVE )", HostRun.Text(run.Screen(0), "ContinueBox/Wave"));
			Assert.False(Has(run.Screen(1), "ContinueBox"));
			Assert.True(HostRun.Shows(run.Screen(2), "sprite SelectController/TypeA"));
			Assert.Equal("WAVE   ^cF80F3 / 30", HostRun.Text(run.Screen(3), "Game/Wave/Text"));
			Assert.Equal("1234", HostRun.Text(run.Screen(3), "Score/Text"));
			Assert.True(HostRun.Shows(run.Screen(4), "object GameMap/FlyingCrab"));	// world 2's monster

			// NewGame drops the saved run, giving wave 1 and score 0, while world 2 stays open
			// from the shared part.
			run = HostRun.Ok(data, Menu + "tap NewGame\nwait 1\nscreen\ntap 0\nwait 1\ntap TypeA\ntap SelectController/Start\nwait 0.5\nscreen\n");
			Assert.Equal("WORLD  2", HostRun.Text(run.Screen(0), "SelectWorld/Scroll/Content/2/Info/Number"));
			Assert.Equal("WAVE   ^cF80F1 / 30", HostRun.Text(run.Screen(1), "Game/Wave/Text"));
			Assert.Equal("0", HostRun.Text(run.Screen(1), "Score/Text"));
		}

		[Fact]
		public void ConfigKeepsTheVolumesForTheNextStart()
		{
			string data = Data(null);
			// On a fresh device the bars read 0.80 and 1.00. The scrolls set them to 0 and 0.4,
			// and closing the box keeps them for the second start below.
			HostRun run = HostRun.Ok(data, "wait 2\ntap Config\nwait 0.5\nscreen\nscroll MusicBar 0\nscroll SoundBar 0.4\ntap ConfigBox/Close\nwait 0.5\nscreen\n");
			Assert.Contains("bar UI/Main/ConfigBox/MusicBar 0.80", run.Screen(0));
			Assert.Contains("bar UI/Main/ConfigBox/SoundBar 1.00", run.Screen(0));
			Assert.False(Has(run.Screen(1), "ConfigBox"));

			string[] again = HostRun.Ok(data, "wait 2\ntap Config\nwait 0.5\nscreen\n").Screen(0);
			Assert.Contains("bar UI/Main/ConfigBox/MusicBar 0.00", again);
			Assert.Contains("bar UI/Main/ConfigBox/SoundBar 0.40", again);
		}

		[Fact]
		public void BackWithNothingOpenAsksToExit()
		{
			// No closes the question and leaves the menu as it was; the second exit question is
			// answered Yes.
			HostRun run = HostRun.Ok(Data(null), "wait 2\nkey Escape\nscreen\ntap No\nscreen\nkey Escape\ntap Yes\nwait 1\nscreen\n");
			Assert.Equal("EXIT", HostRun.Text(run.Screen(0), "MessageBox/Title"));
			Assert.False(Has(run.Screen(1), "MessageBox"));
			Assert.True(HostRun.Shows(run.Screen(1), "sprite Main/Buttons/Start"));
			Assert.Equal(2, run.Out.Split("\n\n").Length - 1);	// Yes ended the program before the last screen
		}

		// Back closes only the topmost of what is open: a box, then the controller choice, then world
		// selection, then the ranking; the exit question comes only when none of them is open.
		[Fact]
		public void BackClosesTheTopmostFirst()
		{
			// Screens in order: a locked world's alert closed with world selection still up, the
			// controller choice closed, world selection closed, the config box closed, and the
			// ranking closed. None of these Escapes may bring up the exit question.
			HostRun run = HostRun.Ok(Data(null), Menu + "tap 1\nkey Escape\nscreen\ntap 0\nwait 1\nkey Escape\nwait 1\nscreen\n"
				+ "key Escape\nwait 1\nscreen\ntap Config\nkey Escape\nscreen\ntap Rank\nwait 1\nkey Escape\nwait 1\nscreen\n");
			Assert.False(Has(run.Screen(0), "MessageBoxAlert"));
			Assert.True(Has(run.Screen(0), "SelectWorld"));
			Assert.False(Has(run.Screen(1), "SelectController"));
			Assert.True(Has(run.Screen(1), "SelectWorld"));
			Assert.False(Has(run.Screen(2), "SelectWorld"));
			Assert.False(Has(run.Screen(2), "MessageBox"));
			Assert.False(Has(run.Screen(3), "ConfigBox"));
			Assert.False(Has(run.Screen(3), "MessageBox"));
			Assert.False(Has(run.Screen(4), "RankDialog"));
			Assert.False(Has(run.Screen(4), "MessageBox"));
		}
	}
}

namespace Tests
{
	/// <summary>
	/// Shares the Engine collection with the other in-process facts, so xUnit runs them one at a
	/// time over the same static game state.
	/// </summary>
	[Collection("Engine")]
	public class UnlockRuleTests
	{
		// A world is open when it is free or unlocked in the store; a locked one asks to unlock only
		// when the gold reaches its price.
		[Fact]
		public void PriceGoldAndOpenWorlds()
		{
			// The save holds 1999 gold, one short of world 1's 2000, and marks world 3 unlocked in
			// the shared store.
			UnityEngine.Application.persistentDataPath = MainMenuTests.Data("{\"share\":{\"gold\":\"1999\",\"unlock_world_3\":\"1\"}}");
			Host.Program.Start();
			Host.Program.Do("wait 2");
			Host.Program.Do("tap Start");
			Host.Program.Do("wait 1");
			Assert.True(UserData.IsUnlockWorld(0));
			Assert.False(UserData.IsUnlockWorld(1));
			Host.Program.Do("tap 1");
			Assert.Equal("Not enough the gold", HostRun.Text(Host.Program.Screen().ToArray(), "MessageBoxAlert/Text"));
			Host.Program.Do("tap MessageBoxAlert/Yes");
			// Exactly the price is enough: the unlock question appears, and paying leaves 0.
			PlayerData.Gold = 2000;
			Host.Program.Do("tap 1");
			Assert.Equal("UNLOCK", HostRun.Text(Host.Program.Screen().ToArray(), "MessageBoxAlert/Title"));
			Host.Program.Do("tap MessageBoxAlert/Yes");
			Assert.Equal(0, PlayerData.Gold);
			Assert.True(UserData.IsUnlockWorld(1));
			Host.Program.Do("tap 3");	// unlocked in the store, with no gold
			Host.Program.Do("wait 1");
			Assert.True(HostRun.Shows(Host.Program.Screen().ToArray(), "sprite SelectController/TypeA"));
		}
	}
}
