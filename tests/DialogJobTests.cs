/*
 * Plays the game's dialogs through HostRun from start-up. Each case builds a data folder with Data
 * and runs a script that starts with NewRun or ContinueRun and goes on with waits, taps, keys,
 * scrolls and screen commands. Afterwards it reads the dumps those screen commands took, by their
 * order, through run.Screen(i). Monsters narrows a dump to the map's objects other than the
 * player, so comparing two dumps shows whether the run moved in between. Some cases also read
 * playerprefs.txt or userdata.dat from the data folder.
 */
using System.IO;
using System.Linq;
using Xunit;

namespace Tests
{
	// The in-game dialogs (issue 10), each job played through the host: pause, the shop's weapons
	// and skills, skip, the tutorials and the back key.
	public class DialogJobTests
	{
		/// <summary>
		/// Script prefix from launch to a new run on controller TypeA. ContinueRun taps Continue
		/// instead of 0 after a shorter wait, and each case that uses it puts continue in its save.
		/// </summary>
		public const string NewRun = "wait 2\ntap Start\nwait 1\ntap 0\nwait 1\ntap TypeA\ntap SelectController/Start\nwait 0.5\n";
		public const string ContinueRun = "wait 2\ntap Start\nwait 0.5\ntap Continue\nwait 1\ntap TypeA\ntap SelectController/Start\nwait 0.5\n";

		// A data folder whose save holds the given values ("gold=400 W_USP=4"): gold and maxwave_N
		// are shared values, the others the game's own.
		public static string Data(string values)
		{
			// Example: "gold=650 W_USP=4 level=1" writes
			// {"share":{"gold":"650"},"private":{"gunner":{"W_USP":"4","level":"1"}}}, with every
			// value as a string. An empty argument leaves both objects empty, and a pair without
			// '=' throws when p[1] is read.
			string data = HostRun.NewData(), share = "", gunner = "";
			foreach (string kv in values.Split(' ', System.StringSplitOptions.RemoveEmptyEntries))
			{
				string[] p = kv.Split('=');
				string item = "\"" + p[0] + "\":\"" + p[1] + "\"";
				if (p[0] == "gold" || p[0].StartsWith("maxwave_")) share += (share == "" ? "" : ",") + item;
				else gunner += (gunner == "" ? "" : ",") + item;
			}
			File.WriteAllText(Path.Combine(data, "userdata.dat"), "{\"share\":{" + share + "},\"private\":{\"gunner\":{" + gunner + "}}}");
			return data;
		}

		static string[] Monsters(string[] screen)
		{
			// Kept in dump order, so two arrays can be compared with Assert.Equal.
			return screen.Where(l => l.StartsWith("object GameMap/") && !l.StartsWith("object GameMap/Player")).ToArray();
		}

		[Fact]
		public void PauseStopsTheRunAndItsButtonsWork()
		{
			string data = Data("level=1");
			HostRun run = HostRun.Ok(data, NewRun + "wait 2.5\nkey Escape\nscreen\nwait 1\nscreen\ntap PauseBox/TypeB\nscroll PauseBox/MusicBar 0\n"
				+ "tap PauseBox/Close\nwait 1\nscreen\ntap showPauseDialog\ntap PauseBox/Start\nwait 0.2\nscreen\nkey Escape\nscreen\ntap PauseBox/Exit\nwait 1\nscreen\n");
			// Screens are numbered by the screen commands in order: 0 just after Escape, 1 a
			// second later, 2 after Close, 3 after Start, 4 after the second Escape and 5 after
			// Exit.
			string[] paused = run.Screen(0);
			Assert.Equal("PAUSE", HostRun.Text(paused, "PauseBox/Title"));
			Assert.NotEmpty(Monsters(paused));
			Assert.Equal(Monsters(paused), Monsters(run.Screen(1)));

			string[] closed = run.Screen(2);
			Assert.Null(HostRun.Text(closed, "PauseBox/Title"));
			Assert.True(HostRun.Shows(closed, "sprite Game/TypeB/Left/Arrow"));
			Assert.False(HostRun.Shows(closed, "sprite Game/TypeA/Left/Arrow"));
			// The monster lines are identical on screens 0 and 1 but differ on screen 2, so the
			// map stood still under the pause box and moved once it closed.
			Assert.NotEqual(Monsters(run.Screen(1)), Monsters(closed));
			Assert.Contains("music=0", File.ReadAllText(Path.Combine(data, "playerprefs.txt")));

			Assert.Empty(Monsters(run.Screen(3)));
			Assert.Equal("WAVE   ^cF80F1 / 30", HostRun.Text(run.Screen(3), "Wave/Text"));
			Assert.Equal("PAUSE", HostRun.Text(run.Screen(4), "PauseBox/Title"));

			string[] menu = run.Screen(5);
			Assert.True(HostRun.Shows(menu, "sprite UI/Main/Title"));
			Assert.Equal("RANKING", HostRun.Text(menu, "RankDialog/Title"));
			// The save began with level alone, so continue=1 was written on the way out through
			// Exit.
			Assert.Contains("\"continue\":\"1\"", File.ReadAllText(Path.Combine(data, "userdata.dat")));
		}

		[Fact]
		public void TheShopSellsEquipsAndUpgradesWeapons()
		{
			HostRun run = HostRun.Ok(Data("gold=650 W_USP=4 level=1"), NewRun + "tap showShopDialog\nwait 0.2\nscreen\nscroll ShopPanel/Scroll 1\ntap W_DP24\nscreen\n"
				+ "tap MessageBoxAlert/Yes\nscroll ShopPanel/Scroll 0\ntap W_USP\nscreen\ntap Yes\nwait 0.2\nscreen\ntap W_UZI\ntap Yes\nwait 0.2\nscreen\n"
				+ "tap W_USP\nwait 0.2\nscreen\ntap ShopDialog/Close\nwait 2\nscreen\n");
			// Screens: 0 the opened shop, 1 the alert for W_DP24, 2 the USP's upgrade box, 3 after
			// that upgrade, 4 after buying the UZI, 5 after tapping the USP again, 6 two seconds
			// after Close.
			string[] shop = run.Screen(0);
			Assert.Equal("650", HostRun.Text(shop, "Gold/Text"));
			Assert.Equal("200", HostRun.Text(shop, "W_USP/Price"));
			Assert.Equal("350", HostRun.Text(shop, "W_UZI/Price"));
			Assert.True(HostRun.Shows(shop, "sprite W_USP/Pip5"));
			Assert.False(HostRun.Shows(shop, "sprite W_UZI/Pip1"));
			Assert.Equal("Not enough the gold", HostRun.Text(run.Screen(1), "Popup/MessageBoxAlert/Text"));
			Assert.Equal("UPGRADE", HostRun.Text(run.Screen(2), "Popup/MessageBox/Title"));

			Assert.Equal("max", HostRun.Text(run.Screen(3), "W_USP/Price"));
			// Gold follows screen 0's prices: 650 − 200 for the USP gives 450 here, then 450 − 350
			// for the UZI gives 100 on screen 4.
			Assert.Equal("450", HostRun.Text(run.Screen(3), "Gold/Text"));

			string[] bought = run.Screen(4);
			Assert.Equal("100", HostRun.Text(bought, "Gold/Text"));
			// Once owned, the UZI's price drops from 350 to 200, which DialogRuleTests shows is
			// the cost of its next level.
			Assert.Equal("200", HostRun.Text(bought, "W_UZI/Price"));
			Assert.True(HostRun.Shows(bought, "sprite W_UZI/Pip1"));
			Assert.True(HostRun.Shows(bought, "sprite WeaponParent/W_UZI/Sprite"));
			Assert.True(HostRun.Shows(run.Screen(5), "sprite WeaponParent/W_USP/Sprite"));

			string[] back = run.Screen(6);
			Assert.False(HostRun.Shows(back, "sprite ShopDialog/Board"));
			Assert.True(HostRun.Shows(back, "sprite WeaponParent/W_USP/Sprite"));
			Assert.NotEmpty(Monsters(back));
		}

		[Fact]
		public void TheSkillTabUpgradesSkillsWithPoints()
		{
			HostRun run = HostRun.Ok(Data("skillpoint=1 S_AIM=5 level=1"), NewRun + "tap showShopDialog\ntap ShopDialog/Skill\nwait 0.2\nscreen\n"
				+ "tap S_HP/BuyUpgrade\nscreen\ntap UpgradeSkillBox/No\ntap S_AIM\ntap Yes\nscreen\ntap MessageBoxAlert/Yes\n"
				+ "tap S_HP\ntap Yes\nwait 0.2\nscreen\ntap S_HP\nscreen\ntap MessageBoxAlert/Yes\ntap S_HP/BuyUpgrade\nscreen\n");
			// Screens: 0 the skill tab, 1 S_HP's detail box, 2 the alert for S_AIM saved at 5, 3
			// after S_HP's upgrade, 4 the alert from tapping S_HP with no point, 5 S_HP's box
			// again.
			string[] skills = run.Screen(0);
			Assert.Equal("^cFA0F/  20", HostRun.Text(skills, "S_HP/Max"));
			Assert.Equal("^cFA0F0", HostRun.Text(skills, "S_HP/Cur"));
			Assert.Equal("^cFA0F5", HostRun.Text(skills, "S_AIM/Cur"));

			string[] detail = run.Screen(1);
			Assert.Equal("HP", HostRun.Text(detail, "UpgradeSkillBox/Title"));
			Assert.Equal("HP  +75", HostRun.Text(detail, "UpgradeSkillBox/Text"));
			Assert.Equal("UPGRADE", HostRun.Text(detail, "UpgradeSkillBox/Yes/UpgradeText"));

			Assert.Equal("Already this skill is max!", HostRun.Text(run.Screen(2), "Popup/MessageBoxAlert/Text"));
			Assert.Equal("1", HostRun.Text(run.Screen(2), "SkillPoint/Text"));

			string[] upgraded = run.Screen(3);
			// After one level the HP bar reads 100 / 175, in line with the +75 the box offered.
			Assert.Equal("100 / 175", HostRun.Text(upgraded, "HP/Text"));
			Assert.Equal("^cFA0F1", HostRun.Text(upgraded, "S_HP/Cur"));
			Assert.Equal("0", HostRun.Text(upgraded, "SkillPoint/Text"));

			Assert.Equal("Not enough the point", HostRun.Text(run.Screen(4), "Popup/MessageBoxAlert/Text"));
			Assert.Equal("HP", HostRun.Text(run.Screen(5), "UpgradeSkillBox/Title"));
			Assert.Null(HostRun.Text(run.Screen(5), "UpgradeSkillBox/Yes/UpgradeText"));
		}

		[Fact]
		public void TheSkipButtonBlinksBelowTheBestWave()
		{
			HostRun run = HostRun.Ok(Data("continue=20 maxwave_0=25 level=1"), ContinueRun + "screen\nwait 2\nscreen\nwait 1\nscreen\n"
				+ "tap showPauseDialog\ntap PauseBox/Start\nwait 0.5\nscreen\ntap Skip\nscreen\n");
			// Screens 0 and 1 show the sprite and screen 2, a second later, does not, so the
			// button blinks below the saved best of 25. After Start it shows again, and a tap
			// hides it.
			Assert.True(HostRun.Shows(run.Screen(0), "sprite Skip/Sprite"));
			Assert.True(HostRun.Shows(run.Screen(1), "sprite Skip/Sprite"));
			Assert.False(HostRun.Shows(run.Screen(2), "sprite Skip/Sprite"));
			Assert.True(HostRun.Shows(run.Screen(3), "sprite Skip/Sprite"));
			Assert.False(HostRun.Shows(run.Screen(4), "sprite Skip/Sprite"));
		}

		[Fact]
		public void TheTutorialsShowTheDoubleJumpAndTheShop()
		{
			HostRun run = HostRun.Ok(Data("gold=30"), NewRun + "screen\nwait 1\nscreen\nwait 3\nscreen\ntap showShopDialog\nwait 0.2\nscreen\n"
				+ "tap ShopDialog/Close\nwait 24\nscreen\nwait 3\nscreen\n");
			// Unlike the other saves, this one has no level. The double-tap hint opens the run,
			// and the shop hint follows a second later and stays while the map is empty.
			Assert.Equal("DOUBLE TAP", HostRun.Text(run.Screen(0), "Tutorial/Text1"));
			Assert.Null(HostRun.Text(run.Screen(0), "TutorialShop/Hint/Text"));
			Assert.Equal("BUY A NEW GUN IN THE SHOP", HostRun.Text(run.Screen(1), "TutorialShop/Hint/Text"));
			Assert.Equal("BUY A NEW GUN IN THE SHOP", HostRun.Text(run.Screen(2), "TutorialShop/Hint/Text"));
			Assert.Empty(Monsters(run.Screen(2)));
			Assert.Null(HostRun.Text(run.Screen(3), "TutorialShop/Hint/Text"));
			Assert.Equal("DOUBLE TAP", HostRun.Text(run.Screen(4), "Tutorial/Text1"));
			Assert.Null(HostRun.Text(run.Screen(5), "Tutorial/Text1"));
		}

		[Fact]
		public void EscapeClosesTheTopmostThingOrPauses()
		{
			HostRun run = HostRun.Ok(Data("continue=20 heart=0 level=1"), ContinueRun + "tap showShopDialog\ntap W_UZI\nkey Escape\nscreen\n"
				+ "key Escape\nscreen\nkey Escape\nscreen\nkey Escape\nscreen\nwait 20\nscreen\nkey Escape\nwait 0.5\nscreen\n");
			// Each Escape removes one layer: first the alert raised by tapping W_UZI, then the
			// shop. The third Escape opens the pause box and the fourth closes it.
			Assert.Null(HostRun.Text(run.Screen(0), "MessageBoxAlert/Text"));
			Assert.True(HostRun.Shows(run.Screen(0), "sprite ShopDialog/Board"));
			Assert.False(HostRun.Shows(run.Screen(1), "sprite ShopDialog/Board"));
			Assert.Null(HostRun.Text(run.Screen(1), "PauseBox/Title"));
			Assert.Equal("PAUSE", HostRun.Text(run.Screen(2), "PauseBox/Title"));
			Assert.Null(HostRun.Text(run.Screen(3), "PauseBox/Title"));
			// With heart=0 in the save, 20 s of play end at the game-over box, and Escape there
			// goes back to the main menu.
			Assert.Equal("RETRY", HostRun.Text(run.Screen(4), "GameOver/Retry/Text"));
			Assert.True(HostRun.Shows(run.Screen(5), "sprite UI/Main/Title"));
			Assert.Null(HostRun.Text(run.Screen(5), "GameOver/Retry/Text"));
		}
	}
}
