/*
 * Plays whole runs in the host process and reads the HUD off the printed screens. Device writes a
 * save into a fresh folder, and NewRun or ContinuedRun lead from the menu into play. Sweep and
 * Walk add touches, moves and screen commands, while At and Number pull values back out of a
 * screen's lines. Screen indexes in the facts count the script's screen commands in order.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using Xunit;

namespace Tests
{
	// Playing a run through the host: moving, aiming and shooting, rewards, damage, mission complete, HUD.
	public class PlayTests
	{
		/// <summary>
		/// The menu path into a new run on world 0 with controls A. ContinuedRun takes Continue
		/// instead and is paired with saves holding a continue value.
		/// </summary>
		internal const string NewRun = "wait 2\ntap Start\nwait 1\ntap 0\nwait 1\ntap TypeA\ntap SelectController/Start\n";
		internal const string ContinuedRun = "wait 2\ntap Start\nwait 1\ntap Continue\nwait 1\ntap TypeA\ntap SelectController/Start\n";

		// A fresh device whose save holds these private values of the game.
		internal static string Device(string gunner, int gold = 0)
		{
			string data = HostRun.NewData();
			// The shared part carries the account id and gold. The gunner text becomes the private
			// part as given, so it must be comma-joined JSON members.
			File.WriteAllText(Path.Combine(data, "userdata.dat"), "{\"share\":{\"id\":\"player1@test\",\"gold\":\"" + gold + "\"},\"private\":{\"gunner\":{" + gunner + "}}}");
			return data;
		}

		// The player's x and y on a screen.
		internal static float[] At(string[] screen)
		{
			// Expects a line of the form object GameMap/Player x y. Fields 2 and 3 are parsed with
			// the invariant culture, so the decimal point reads the same under any locale; First
			// throws if the player is not on the screen.
			string[] w = screen.First(l => l.StartsWith("object GameMap/Player ")).Split(' ');
			return new[] { float.Parse(w[2], CultureInfo.InvariantCulture), float.Parse(w[3], CultureInfo.InvariantCulture) };
		}

		// Aims the finger right and left of the player in turn, a second each, with a screen every half second.
		internal static string Sweep(int times, string right = "touch 1000 234", string left = "touch 280 234")
		{
			var s = new StringBuilder();
			// Each pass prints four screens, so Sweep(2) adds eight. After one earlier screen the
			// last is index 8; with none earlier it is index 7.
			for (int i = 0; i < times; i++) s.Append(right + "\nwait 0.5\nscreen\nwait 0.5\nscreen\n" + left + "\nwait 0.5\nscreen\nwait 0.5\nscreen\n");
			return s.ToString();
		}

		/// <summary>
		/// Ten screens 0.3 s apart, making 3 s of walking.
		/// </summary>
		static readonly string Walk = string.Concat(Enumerable.Repeat("wait 0.3\nscreen\n", 10));

		/// <summary>
		/// int.Parse fails when the path is absent, since Text then returns null.
		/// </summary>
		static int Number(string[] screen, string path) { return int.Parse(HostRun.Text(screen, path)); }

		[Fact]
		public void ArrowsAndButtonsMoveTheDoubleTapJumpsAndShadowsFollow()
		{
			HostRun run = HostRun.Ok(Device("\"level\":\"1\",\"S_SPD\":\"10\""), NewRun + "wait 1\nscreen\npress RightArrow\nwait 0.5\nrelease RightArrow\nscreen\n"
				+ "touch Left\nwait 1\nuntouch\nscreen\ntouch Left\nuntouch\nwait 0.1\ntouch Left\nwait 0.2\nscreen\nuntouch\nwait 4\nscreen\n");
			// Screen 0 stands at (0, -4.5). Screen 1 is about 7.4 to 8 along after 0.5 s right,
			// and screen 2 about 15 back after 1 s on the Left button. Screen 3 is mid-jump from
			// two Left touches 0.1 s apart, and screen 4 has landed.
			Assert.Equal(new[] { 0f, -4.5f }, At(run.Screen(0)));
			Assert.InRange(At(run.Screen(1))[0], 7.4f, 8);
			Assert.InRange(At(run.Screen(2))[0], At(run.Screen(1))[0] - 15.5f, At(run.Screen(1))[0] - 14.5f);
			Assert.Equal("12/12", HostRun.Text(run.Screen(2), "Bullets/Text"));
			Assert.True(At(run.Screen(3))[1] > -3);
			Assert.Equal(-4.5f, At(run.Screen(4))[1]);
			Assert.True(HostRun.Shows(run.Screen(4), "sprite GameMap/Player/Shadow"));
			Assert.True(HostRun.Shows(run.Screen(4), "sprite GameMap/Zombie/Shadow"));
		}

		[Fact]
		public void AFingerAimsAndFiresWithEitherControlSet()
		{
			HostRun a = HostRun.Ok(Device("\"level\":\"1\",\"S_HP\":\"20\""), NewRun + "wait 2.5\ntouch 1000 234\nwait 0.5\nscreen\n" + Sweep(2));
			Assert.InRange(int.Parse(HostRun.Text(a.Screen(0), "Bullets/Text").Split('/')[0]), 1, 11);
			Assert.True(Number(a.Screen(8), "Score/Text") > 0);

			// Controls B: a new finger on the stick, right or left of its centre, turns the gun that way.
			HostRun b = HostRun.Ok(Device("\"level\":\"1\",\"S_HP\":\"20\""), NewRun.Replace("TypeA", "TypeB") + "wait 2.5\n"
				+ Sweep(2, "untouch\ntouch 1200 185", "untouch\ntouch 920 185"));
			Assert.True(HostRun.Shows(b.Screen(0), "sprite TypeB/Stick/Background"));
			Assert.True(Number(b.Screen(7), "Score/Text") > 0);
		}

		[Fact]
		public void AKillGivesExpALevelAndCoinsThatWalkingCollects()
		{
			// Exp 190 is 10 below level 1's max of 200, so one kill with the AWP levels up and
			// gives a skill point. The walk right and back then picks up the coins.
			HostRun run = HostRun.Ok(Device("\"level\":\"1\",\"exp\":\"190\",\"W_AWP\":\"1\",\"weapon\":\"W_AWP\",\"S_HP\":\"20\""),
				NewRun + "wait 3\n" + Sweep(2) + "untouch\npress RightArrow\n" + Walk + "release RightArrow\npress LeftArrow\n"
				+ Walk + Walk + "release LeftArrow\nwait 1\nscreen\n");
			string[] levelUp = run.Screens.First(s => HostRun.Text(s, "LevelUP/Text") == "LEVEL UP");
			Assert.Equal("2", HostRun.Text(levelUp, "Level/Text"));
			Assert.Equal("1", HostRun.Text(levelUp, "SkillPoint/Text"));
			Assert.Contains(run.Screens, s => HostRun.Shows(s, "sprite SkillPoint/Alert"));
			Assert.Contains(run.Screens, s => (HostRun.Text(s, "ScorePlus") ?? "").StartsWith("+ "));
			Assert.Contains(run.Screens, s => HostRun.Text(s, "Gold1/Text") == "+1");
			// The output ends in a blank line, so the final split block is empty and the last real
			// screen is at Count - 2.
			string[] last = run.Screens[run.Screens.Count - 2];
			Assert.True(Number(last, "Gold/Text") >= 4);
			Assert.True(Number(last, "Score/Text") > 0);
		}

		[Fact]
		public void MonstersHurtTheLastHeartRevivesAndThenTheGameIsOverUntilRetry()
		{
			// One heart and a continued wave 2. Without shooting, the monsters wear the player
			// down over 120 screens of 0.5 s; the player revives once, and then the run ends
			// before Retry.
			HostRun run = HostRun.Ok(Device("\"continue\":\"2\",\"level\":\"1\",\"heart\":\"1\""), ContinuedRun + "touch 640 700\nwait 0.3\nuntouch\n"
				+ string.Concat(Enumerable.Repeat("wait 0.5\nscreen\n", 120)) + "tap Retry\nwait 1\nscreen\n");
			Assert.Contains(run.Screens, s => HostRun.Text(s, "HP/Text") is string hp && hp.EndsWith(" / 100") && hp != "100 / 100" && hp != "0 / 100");
			int revival = run.Screens.FindIndex(s => HostRun.Text(s, "Revival/Text") == "REVIVAL");
			Assert.True(revival > 0);
			// The bullets read 10/12 just before revival and 12/12 just after, so revival refills
			// the magazine.
			Assert.Equal("10/12", HostRun.Text(run.Screen(revival - 1), "Bullets/Text"));
			Assert.Equal("12/12", HostRun.Text(run.Screen(revival + 1), "Bullets/Text"));
			Assert.Contains(run.Screens.Skip(revival), s => HostRun.Text(s, "Wave/Text") == "WAVE   ^cF80F2 / 30");
			Assert.False(HostRun.Shows(run.Screen(revival + 1), "sprite Hearts/Heart1"));
			int over = run.Screens.FindIndex(revival, s => HostRun.Text(s, "GameOverText") == "GAME OVER");
			Assert.True(over > revival);
			Assert.Contains(run.Screens.Skip(over), s => HostRun.Shows(s, "sprite GameOver/Retry") && HostRun.Shows(s, "sprite RankDialog/Board"));
			string[] retried = run.Screens[run.Screens.Count - 2];
			Assert.Equal("WAVE   ^cF80F1 / 30", HostRun.Text(retried, "Wave/Text"));
			Assert.Equal("100 / 100", HostRun.Text(retried, "HP/Text"));
			Assert.True(HostRun.Shows(retried, "sprite Hearts/Heart3"));
		}

		[Fact]
		public void ClearingTheLastWaveShowsScoreBonusAndTotalThenTheRanking()
		{
			// Continues at wave 30 with two hearts, a DP24 and raised stats, and sweeps fire 15
			// times.
			string data = Device("\"continue\":\"30\",\"level\":\"5\",\"heart\":\"2\",\"W_DP24\":\"5\",\"weapon\":\"W_DP24\",\"S_HP\":\"20\",\"S_POWER\":\"10\"");
			HostRun run = HostRun.Ok(data, ContinuedRun + "wait 2\n" + Sweep(15));
			string[] done = run.Screens.Last(s => HostRun.Text(s, "GameOverText") == "MISSION COMPLETE");
			int score = Number(done, "ScoreRow/Score");
			Assert.True(score > 0);
			Assert.Equal("x 2", HostRun.Text(done, "HeartCount"));
			// The total must be the score plus 200000 with two hearts left, and the same total
			// heads the menu's ranking.
			Assert.Equal((score + 200000).ToString(), HostRun.Text(done, "TotalRow/Total"));
			string[] menu = run.Screens.First(s => HostRun.Shows(s, "sprite UI/Main/Title") && HostRun.Shows(s, "sprite RankDialog/Board"));
			Assert.Null(HostRun.Text(menu, "GameOverText"));
			Assert.Equal((score + 200000).ToString(), HostRun.Text(menu, "Rows/Row/Score"));
			// Clearing wave 30 stores 31 as world 0's best wave in the save.
			Assert.Contains("\"maxwave_0\":\"31\"", File.ReadAllText(Path.Combine(data, "userdata.dat")));
		}

		[Fact]
		public void TheBarsShowGoldHpHeartsLevelScoreSkillPointsAndBullets()
		{
			HostRun run = HostRun.Ok(Device("\"continue\":\"5\",\"level\":\"3\",\"exp\":\"100\",\"heart\":\"2\",\"skillpoint\":\"2\",\"score\":\"1234\",\"W_UZI\":\"1\",\"weapon\":\"W_UZI\"", 1500),
				ContinuedRun + "wait 1\n" + string.Concat(Enumerable.Repeat("screen\nwait 0.25\n", 4))
				+ "touch 640 700\nwait 0.5\nuntouch\nscreen\n");
			string[] s0 = run.Screen(0);
			Assert.Equal("1500", HostRun.Text(s0, "Gold/Text"));
			Assert.Equal("100 / 100", HostRun.Text(s0, "HP/Text"));
			Assert.True(HostRun.Shows(s0, "sprite Hearts/Heart2") && !HostRun.Shows(s0, "sprite Hearts/Heart3"));
			Assert.Equal("3", HostRun.Text(s0, "Level/Text"));
			Assert.True(HostRun.Shows(s0, "sprite Exp/Bar"));
			Assert.Equal("1234", HostRun.Text(s0, "Score/Text"));
			Assert.Equal("2", HostRun.Text(s0, "SkillPoint/Text"));
			Assert.Equal("25/25", HostRun.Text(s0, "Bullets/Text"));
			// The first four screens, 0.25 s apart, must include both a shown and a hidden skill
			// point alert, so with points to spend it blinks.
			Assert.Contains(run.Screens.Take(4), s => HostRun.Shows(s, "sprite SkillPoint/Alert"));
			Assert.Contains(run.Screens.Take(4), s => !HostRun.Shows(s, "sprite SkillPoint/Alert"));
			// The last touch fires, so the magazine is no longer full.
			Assert.NotEqual("25/25", HostRun.Text(run.Screen(4), "Bullets/Text"));
		}
	}
}
