/*
 * Checks the ranking dialog both through the host process and inside this process. Board writes
 * the ranking server's data file with weekly rows dated to the current week, and Column reads one
 * field of the shown rows. The in-process class sets the device account through the environment,
 * reads components such as UIUserRank directly, and feeds hand-made server answers to
 * UIRankUserList and UIRankDialog.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class RankTests
	{
		// Fills the ranking server's boards (ranking.json in the data folder): "id:nick:weekly:total".
		public static string Board(string data, string board, params string[] rows)
		{
			DateTime now = DateTime.Now;
			// Gives Monday of the current week: (DayOfWeek + 6) % 7 counts the days since Monday,
			// 0 on a Monday and 6 on a Sunday, which steps back six days.
			string week = now.Date.AddDays(-(((int)now.DayOfWeek + 6) % 7)).ToString("yyyy-MM-dd");
			// Each row string splits on ':' into id, nick, weekly and total, and the two scores go
			// in as raw JSON numbers.
			string entries = string.Join(",", rows.Select(r => r.Split(':')).Select(f =>
				"\"" + f[0] + "\":{\"Nick\":\"" + f[1] + "\",\"Weekly\":" + f[2] + ",\"Week\":\"" + week + "\",\"Total\":" + f[3] + "}"));
			File.WriteAllText(Path.Combine(data, "ranking.json"), "{\"Boards\":{\"" + board + "\":{" + entries + "}},\"Nicks\":{}}");
			return data;
		}

		public const string Menu = "wait 2\ntap Rank\nwait 1\n";
		// A continued run that shoots to the right until the player dies and the ranking shows.
		public const string GameOver = "wait 2\ntap Start\nwait 1\ntap Continue\nwait 1\ntap TypeA\ntap SelectController/Start\ntouch 1180 380\nwait 15\nuntouch\n";

		public static string[] Column(string[] screen, string field)
		{
			// Keeps the text after ': ' of each row's field, leaving out rows shown with nothing
			// or with 0.
			return screen.Where(l => l.Contains("Rows/Row/" + field + ": ")).Select(l => l.Split(": ")[1]).Where(t => t != "" && t != "0").ToArray();
		}

		[Fact]
		public void TheRankingShowsAfterGameOverWithoutWorldsAndAfterMissionCompleteWithThem()
		{
			// Heart 0 means the first death ends the run. Screen 0 is the game over with its
			// ranking, and screen 1, after closing it, is world selection.
			HostRun over = HostRun.Ok(WaveTests.Save(1020, heart: 0, score: 5000), GameOver + "screen\ntap RankDialog/Close\nwait 1\nscreen\n");
			Assert.True(HostRun.Shows(over.Screen(0), "text GameOver/Retry/Text"));
			Assert.Equal(new[] { "player1@test" }, Column(over.Screen(0), "Nick"));
			Assert.False(HostRun.Shows(over.Screen(0), "sprite WorldList/Worlds/1/Image"));
			Assert.True(HostRun.Shows(over.Screen(1), "text SelectWorld/Scroll/Content/1/Info/Name"));
			Assert.DoesNotContain(over.Screen(1), l => l.Contains("GameOver") || l.Contains("RankDialog"));

			string data = WaveTests.Save(30, ",\"W_MINIGUN\":\"5\",\"weapon\":\"W_MINIGUN\",\"S_HP\":\"10\",\"S_DEF\":\"10\"");
			// Ten rounds of aiming left, right and at the bottom middle, 1.5 + 1.5 + 1 s each,
			// replace the single 15 s right-hand touch of GameOver.
			string fight = string.Concat(Enumerable.Repeat("touch 100 380\nwait 1.5\nuntouch\ntouch 1180 380\nwait 1.5\nuntouch\ntouch 660 700\nwait 1\nuntouch\n", 10));
			HostRun done = HostRun.Ok(data, GameOver.Replace("touch 1180 380\nwait 15\nuntouch\n", fight) + "screen\ntap RankDialog/Close\nwait 1\nscreen\n");
			Assert.Equal(new[] { "player1@test" }, Column(done.Screen(0), "Nick"));
			Assert.True(HostRun.Shows(done.Screen(0), "sprite WorldList/Worlds/0/Image"));
			Assert.DoesNotContain(done.Screen(0), l => l.Contains("MissionComplete"));
			Assert.True(HostRun.Shows(done.Screen(1), "text SelectWorld/Scroll/Content/1/Info/Name"));
		}

		[Fact]
		public void ErrorsShowTheirMessagesAndRetryLoadsAgain()
		{
			string data = Board(HostRun.NewData(), "gunner_0", "player1@test:Me:300:300");
			// Screen 0, with the network off, shows the error and its retry button. After the
			// network comes back and retry is tapped, screen 1 shows the board. On screen 2, world
			// 2's total board has no row for this account, and that message has no retry.
			HostRun run = HostRun.Ok(data, "network off\n" + Menu + "screen\nnetwork on\ntap ErrorRetry\nwait 0.5\nscreen\ntap 2\nwait 0.5\ntap Total\nwait 0.5\nscreen\n");
			Assert.Equal("network error\\nplease check the network", HostRun.Text(run.Screen(0), "Error/Text"));
			Assert.True(HostRun.Shows(run.Screen(0), "sprite Error/ErrorRetry"));
			Assert.Equal(new[] { "Me" }, Column(run.Screen(1), "Nick"));
			Assert.False(HostRun.Shows(run.Screen(1), "text Error/Text"));
			Assert.Equal("We can't find your score", HostRun.Text(run.Screen(2), "Error/Text"));
			Assert.False(HostRun.Shows(run.Screen(2), "sprite Error/ErrorRetry"));

			// A null account removes DEVICE_ACCOUNT from the host's environment, which brings up
			// the account error.
			HostRun none = HostRun.Ok(data, Menu + "screen\n", null);
			Assert.StartsWith("Can't find ^cFA0Fgoogle account", HostRun.Text(none.Screen(0), "Error/Text"));
		}

		[Fact]
		public void ANewNicknameIsStoredAndShownOnTheBoard()
		{
			string data = Board(HostRun.NewData(), "gunner_0", "player1@test:Me:300:300", "p2:Bob:900:900");
			// The nickname box opens with the stored nick. Typing a new one and closing renames
			// the row while Bob stays first with 900, and a fresh start shows the same names.
			HostRun run = HostRun.Ok(data, Menu + "tap Profile\nwait 0.2\nscreen\ntype NicknameBox/Nick Hunter\ntap NicknameBox/Close\nwait 0.5\nscreen\n");
			Assert.Equal("Me", HostRun.Text(run.Screen(0), "NicknameBox/Nick"));
			Assert.Equal(new[] { "Bob", "Hunter" }, Column(run.Screen(1), "Nick"));
			Assert.Equal(new[] { "Bob", "Hunter" }, Column(HostRun.Ok(data, Menu + "screen\n").Screen(0), "Nick"));
		}

		[Fact]
		public void ScrollingALongBoardShowsTheDotsAtTheEnds()
		{
			// Row i scores 2000 - 10 * i on both boards, so it ranks i; this account is row 8,
			// with 1920.
			string[] rows = Enumerable.Range(1, 15).Select(i => (i == 8 ? "player1@test" : "u" + i) + ":U" + i + ":" + (2000 - i * 10) + ":" + (2000 - i * 10)).ToArray();
			HostRun run = HostRun.Ok(Board(HostRun.NewData(), "gunner_0", rows), Menu + "wait 1\nscroll UserList/Scroll 1\nscreen\nscroll UserList/Scroll 0.5\nscreen\nscroll UserList/Scroll 0\nscreen\n");
			// Scrolling brings every row on screen: ranks 3 to 13, five above mine and five below.
			Assert.Equal(Enumerable.Range(3, 11), run.Screens.Take(3).SelectMany(s => Column(s, "Rank")).Select(int.Parse).Distinct().Order());
			Assert.True(HostRun.Shows(run.Screen(0), "sprite BottomDots"));
			Assert.False(HostRun.Shows(run.Screen(0), "sprite TopDots"));
			Assert.False(HostRun.Shows(run.Screen(1), "sprite BottomDots") || HostRun.Shows(run.Screen(1), "sprite TopDots"));
			Assert.True(HostRun.Shows(run.Screen(2), "sprite TopDots"));
			Assert.False(HostRun.Shows(run.Screen(2), "sprite BottomDots"));
		}
	}

	/// <summary>
	/// These facts drive the game inside this process and share its static state, so the Engine
	/// collection has xUnit run them one at a time.
	/// </summary>
	[Collection("Engine")]
	public class RankEngineTests
	{
		static void Begin(string data, string account = "player1@test")
		{
			// The account comes from the process environment, which each fact sets back to null at
			// its end.
			Environment.SetEnvironmentVariable("DEVICE_ACCOUNT", account);
			Application.persistentDataPath = data;
			Leaderboard.RemoveAllCache();
			Host.Program.Start();
		}

		static void Do(string script)
		{
			foreach (string line in script.Split('\n', StringSplitOptions.RemoveEmptyEntries)) Host.Program.Do(line);
		}

		static T Find<T>(Func<T, bool> match) where T : Component
		{
			// Returns the first active scene object whose T component matches; First throws when
			// there is none.
			return Engine.SceneObjects().Where(g => g.activeInHierarchy).Select(g => g.GetComponent<T>()).First(c => c != null && match(c));
		}

		/// <summary>
		/// A world counts as lit when its sprite is fully opaque.
		/// </summary>
		static bool Lit(string world) { return Find<UIRankWorld>(w => w.name == world).sprite.color.a == 1; }

		[Fact]
		public void RankFromTheMenuShowsTheLoadedWorldsBoardsFilledByOtherAccounts()
		{
			// Accounts p2 and p3 reach game over from saves scoring 9000 and 5000. This account's
			// save is then set to 7000 before the in-process start, so world 1's weekly board
			// lists p2, this account, then p3.
			string data = RankTests.Board(WaveTests.Save(1020, heart: 0, score: 9000), "gunner_0", "player1@test:Me:300:800", "p4:Dan:400:600");
			HostRun.Ok(data, RankTests.GameOver, "p2");
			HostRun.Ok(WaveTests.Save(1020, heart: 0, score: 5000, data: data), RankTests.GameOver, "p3");
			WaveTests.Save(1020, heart: 0, score: 7000, data: data);
			Begin(data);
			Do(RankTests.GameOver + "tap RankDialog/Close\nwait 1\nkey Escape\nwait 1\ntap Rank\nwait 1");
			string[] screen = Host.Program.Screen().ToArray();
			Assert.Equal(new[] { "1", "2", "3" }, RankTests.Column(screen, "Rank"));
			Assert.Equal(new[] { "p2", "player1@test", "p3" }, RankTests.Column(screen, "Nick"));
			// This account's row has green 1, the others 202/255.
			Assert.Equal(1f, Find<UIUserRank>(r => r.userName.text == "player1@test").board.color.g);
			Assert.Equal(202 / 255f, Find<UIUserRank>(r => r.userName.text == "p2").board.color.g);
			Assert.Matches(@"^(Resets in \d+ (days?|hours?))?$", HostRun.Text(screen, "ResetWeekly/Text"));
			Assert.True(Lit("1") && !Lit("0") && !Lit("2") && !Lit("3"));

			// World 0's board is the one Board wrote: weekly 400 for Dan above 300 for Me. Total
			// swaps them, 800 above 600, and hides the reset countdown.
			Do("tap 0\nwait 0.5");
			Assert.Equal(new[] { "Dan", "Me" }, RankTests.Column(Host.Program.Screen().ToArray(), "Nick"));
			Assert.True(Lit("0") && !Lit("1"));
			Do("tap Total\nwait 0.5");
			screen = Host.Program.Screen().ToArray();
			Assert.Equal(new[] { "Me", "Dan" }, RankTests.Column(screen, "Nick"));
			Assert.Equal(new[] { "800", "600" }, RankTests.Column(screen, "Score"));
			Assert.False(HostRun.Shows(screen, "text ResetWeekly/Text"));
			Do("tap RankDialog/Close\nwait 1");
			Assert.Contains("sprite UI/Main/Buttons/Rank", Host.Program.Screen());
			Assert.DoesNotContain(Host.Program.Screen(), l => l.Contains("RankDialog"));
			Environment.SetEnvironmentVariable("DEVICE_ACCOUNT", null);
		}

		[Fact]
		public void TheGameOverSceneShowsGameOverAndTheWeeklyRankOrTheNetworkError()
		{
			Begin(RankTests.Board(HostRun.NewData(), "gunner", "player1@test:Me:300:300", "p2:Bob:900000:900000"));
			// Loads the GameOver scene directly over the "gunner" board written above; tap show
			// brings up the game over.
			Do("wait 2\nload GameOver\nwait 0.1\ntap show\nwait 0.2");
			Assert.Equal("GAME OVER", HostRun.Text(Host.Program.Screen().ToArray(), "GameOver/GameOverText"));
			// Its own ranking comes in from off the screen once the game over is shown.
			Assert.DoesNotContain(Host.Program.Screen(), l => l.Contains("GameOverScene/RankDialog"));
			// 2.3 s after showing, the scene's own ranking has come in, with Bob's 900000 above
			// Me.
			Do("wait 2.3");
			string[] scene = Host.Program.Screen().Where(l => l.Contains("GameOverScene/RankDialog")).ToArray();
			Assert.Equal(new[] { "Bob", "Me" }, RankTests.Column(scene, "Nick"));
			Do("network off\ntap show\nwait 2.5\nnetwork on");
			Assert.Equal("network error\\nplease check the network", HostRun.Text(Host.Program.Screen().ToArray(), "GameOverScene/RankDialog/Error/Text"));
			Environment.SetEnvironmentVariable("DEVICE_ACCOUNT", null);
		}

		static UIRankDialog Dialog()
		{
			// A fresh folder and start; then the prefab is instantiated and placed under the UI
			// root at its origin, so its rows appear in Program.Screen.
			Application.persistentDataPath = HostRun.NewData();
			Host.Program.Start();
			Do("wait 2");
			var dialog = ((GameObject)UnityEngine.Object.Instantiate(Resources.Load("UI/RankDialog", typeof(GameObject)))).GetComponent<UIRankDialog>();
			dialog.transform.parent = UI.self.transform;	// on the screen, where the game shows it
			dialog.transform.localPosition = Vector3.zero;
			return dialog;
		}

		static string Answer(string now, string reset)
		{
			// A weekly answer with this account at rank 3, two rivals above listed as 2 then 1,
			// and one below at 4. Each row's score and seasonScore differ.
			return "{\"status\":0,\"me\":{\"rank\":3,\"nick\":\"Me\",\"score\":30,\"seasonScore\":3},"
				+ "\"toprivals\":[{\"rank\":2,\"nick\":\"B\",\"score\":40,\"seasonScore\":4},{\"rank\":1,\"nick\":\"A\",\"score\":50,\"seasonScore\":5}],"
				+ "\"bottomrivals\":[{\"rank\":4,\"nick\":\"D\",\"score\":20,\"seasonScore\":2}],\"curTime\":\"" + now + "\",\"nextReset\":\"" + reset + "\"}";
		}

		[Fact]
		public void SetRankFromJsonAnswersItsCodesAndRowsInRankOrder()
		{
			UIRankUserList list = Dialog().userlist;
			// The codes checked: -3 for text that is not JSON, -4 passed on from status -4, -2 for
			// status 0 with no rows, and 0 for a full answer.
			Assert.Equal(-3, list.setWeeklyRankFromJson("not json"));
			Assert.Equal(-4, list.setWeeklyRankFromJson("{\"status\":-4}"));
			Assert.Equal(-2, list.setWeeklyRankFromJson("{\"status\":0}"));
			Assert.Equal(0, list.setWeeklyRankFromJson(Answer("2030-01-01 00:00:00", "2030-01-07 00:00:00")));
			list.showWeeklyRank();
			string[] screen = Host.Program.Screen().ToArray();
			// Rows come out in rank order 1 to 4 even though the rivals above were listed 2 then
			// 1. The Score column shows seasonScore (5, 4, 3, 2), not score.
			Assert.Equal(new[] { "1", "2", "3", "4" }, RankTests.Column(screen, "Rank"));
			Assert.Equal(new[] { "A", "B", "Me", "D" }, RankTests.Column(screen, "Nick"));
			Assert.Equal(new[] { "5", "4", "3", "2" }, RankTests.Column(screen, "Score"));
		}

		[Fact]
		public void TheResetCountdownSaysDaysThenHours()
		{
			UIRankDialog dialog = Dialog();
			// Time left before the reset: exactly 4 days reads 4 days, and 28 hours reads 1 day. 5
			// hours reads 5 hours, while both 1.5 and 0.5 hours read 1 hour.
			foreach (var c in new[] { ("2030-01-03 00:00:00", "Resets in 4 days"), ("2030-01-05 20:00:00", "Resets in 1 day"),
				("2030-01-06 19:00:00", "Resets in 5 hours"), ("2030-01-06 22:30:00", "Resets in 1 hour"), ("2030-01-06 23:30:00", "Resets in 1 hour") })
			{
				dialog.showWeeklyRank(Answer(c.Item1, "2030-01-07 00:00:00"));
				Assert.Equal(c.Item2, dialog.resetWeeklyText.text);
			}
		}
	}
}
