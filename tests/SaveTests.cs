/*
 * Checks that game progress survives restarts by running the host with scripted command strings
 * through HostRun and comparing its screen dumps across runs that share one data folder. SaveTests
 * plays a run, leaves it and starts again, checking that gold, level, weapons and skills are kept,
 * that leaving keeps the continue point and that losing removes it. OldSaveTests writes an
 * AES-encrypted public_data.dat and checks which account converts and deletes it. SaveRuleTests
 * calls PlayerData in-process to pin the continue-point packing, the heart range, the experience
 * curve and how old keys are read.
 */
using System.IO;
using System.Linq;
using System.Text;
using Xunit;

namespace Tests
{
	// Saving, loading and continuing (issue 12), each over two or more runs sharing one data folder.
	public class SaveTests
	{
		/// <summary>
		/// Resumes from the saved continue point: Start, Continue, TypeA, then the controller
		/// screen's Start, with no world chosen.
		/// </summary>
		const string Continue = "wait 2\ntap Start\nwait 0.5\ntap Continue\nwait 0.5\ntap TypeA\ntap SelectController/Start\n";

		/// <summary>
		/// Each loop touches x 1200 and then x 80 at y 430 for 1.5 s each, so it lasts 3 s; seconds
		/// / 3 is integer division, so Fight(39) gives 13 loops and Fight(40) does too.
		/// </summary>
		static string Fight(int seconds)
		{
			var s = new StringBuilder();
			for (int i = 0; i < seconds / 3; i++) s.Append("touch 1200 430\nwait 1.5\nuntouch\ntouch 80 430\nwait 1.5\nuntouch\n");
			return s.ToString();
		}

		/// <summary>
		/// Returns the first dump line containing pathEnd, or null when no line does.
		/// </summary>
		static string Line(string[] screen, string pathEnd) { return screen.FirstOrDefault(l => l.Contains(pathEnd)); }

		/// <summary>
		/// Keeps the HP text from the slash on, so "250 / 925" becomes "/ 925" and only the maximum
		/// is compared, not the current HP; a text without a slash makes Substring(-1) throw.
		/// </summary>
		static string MaxHP(string[] screen) { string hp = HostRun.Text(screen, "Top/HP/Text"); return hp.Substring(hp.IndexOf('/')); }

		[Fact]
		public void ARunsProgressIsThereAfterARestart()
		{
			string data = MainMenuTests.Data("{\"share\":{\"gold\":\"1000\"},\"private\":{\"gunner\":{\"level\":\"1\",\"heart\":\"1\",\"skillpoint\":\"1\","
				+ "\"W_USP\":\"1\",\"W_AWP\":\"5\",\"weapon\":\"W_AWP\",\"S_HP\":\"10\",\"S_DEF\":\"10\"}}}");
			// A new run, a wave won, a gun bought and a skill raised, then pause's Exit.
			string[] before = HostRun.Ok(data, "wait 2\ntap Start\nwait 1\ntap 0\nwait 1\ntap TypeA\ntap SelectController/Start\n" + Fight(39)
				+ "tap showShopDialog\nwait 0.3\ntap W_UZI\ntap Yes\ntap Skill\ntap S_HP\ntap Yes\ntap ShopDialog/Close\ntap showPauseDialog\nwait 0.2\nscreen\ntap PauseBox/Exit\n").Screen(0);
			// The maximum HP after S_HP is raised from 10 to 11 in the shop.
			Assert.Equal("/ 925", MaxHP(before));

			// Screen 0 is the menu's continue box; screens 1 and 2 are the resumed HUD with the
			// shop and its skill tab; after Exit and Escape, NewGame in world 0 gives screen 3.
			HostRun run = HostRun.Ok(data, "wait 2\ntap Start\nwait 0.5\nscreen\ntap Continue\nwait 0.5\ntap TypeA\ntap SelectController/Start\n"
				+ "wait 1\ntap showShopDialog\nwait 0.3\nscreen\ntap Skill\nscreen\ntap ShopDialog/Close\ntap showPauseDialog\ntap PauseBox/Exit\nwait 1\nkey Escape\nwait 1\n"
				+ "tap Start\nwait 0.5\ntap NewGame\nwait 1\ntap 0\nwait 1\ntap TypeA\ntap SelectController/Start\nwait 0.5\nscreen\n");
			// Accepts either wave 2 or wave 3 as the continue point.
			Assert.Matches(@"^\( [23] WAVE \)$", HostRun.Text(run.Screen(0), "ContinueBox/Wave"));
			string[] after = run.Screen(1);
			// Whole dump lines are compared, so each item must be drawn identically in the two
			// runs.
			foreach (string item in new[] { "Top/Gold/Text", "Top/Level/Text", "Top/SkillPoint/Text", "Hearts/Heart3", "WeaponParent/W_UZI/Sprite" })
				Assert.Equal(Line(before, item), Line(after, item));
			Assert.Equal("/ 925", MaxHP(after));
			Assert.True(HostRun.Shows(after, "sprite ShopPanel/Items/W_UZI/Pip1"));
			// S_HP was 10 in the data and raised once in the first run.
			Assert.EndsWith(" 11", HostRun.Text(run.Screen(2), "Skills/S_HP/Cur"));
			Assert.True(HostRun.Shows(run.Screen(3), "sprite Top/Skip/Sprite"));	// wave 1 is below world 0's best wave
		}

		[Fact]
		public void LeavingKeepsTheContinuePointAndLosingRemovesIt()
		{
			// 3029 packs world 3 and wave 29 as world * 1000 + wave, the packing that
			// SaveRuleTests checks with 2037.
			string data = MainMenuTests.Data("{\"share\":{\"unlock_world_3\":\"1\"},\"private\":{\"gunner\":{\"continue\":\"3029\",\"heart\":\"0\",\"W_USP\":\"1\"}}}");
			// Leaving through the pause dialog must keep the continue point for the next run.
			HostRun.Ok(data, Continue + "wait 1\ntap showPauseDialog\ntap PauseBox/Exit\n");
			// Screen 0 is the menu before continuing; screen 1 comes after 14 s of play with no
			// input.
			HostRun run = HostRun.Ok(data, "wait 2\ntap Start\nwait 0.5\nscreen\ntap Continue\nwait 0.5\ntap TypeA\ntap SelectController/Start\nwait 14\nscreen\n");
			Assert.Equal("( 29 WAVE )", HostRun.Text(run.Screen(0), "ContinueBox/Wave"));
			Assert.True(HostRun.Shows(run.Screen(1), "sprite GameOver/Retry"));
			// After the game over, Start goes straight to world selection with no continue box.
			string[] menu = HostRun.Ok(data, "wait 2\ntap Start\nwait 1\nscreen\n").Screen(0);
			Assert.False(HostRun.Shows(menu, "sprite ContinueBox/Board"));
			Assert.True(HostRun.Shows(menu, "sprite SelectWorld/Board"));
		}
	}

	/// <summary>
	/// The Engine collection keeps these classes from running in parallel with each other while
	/// they set the static persistentDataPath and drive the in-process host.
	/// </summary>
	[Collection("Engine")]
	public class OldSaveTests
	{
		// public_data.dat as PlayerData.saveOld writes it: the packet, AES-encrypted, under tag "pubd".
		static string OldSave(string id, string save = null)
		{
			// save is passed through unchanged, so it may be null.
			string data = MainMenuTests.Data(save);
			// Every weapon and skill gets a line: W_MP5 is 2, W_USP is 1, S_HP is 2 and every
			// other item is 0; maxwave "1:9" is world 1 with best wave 9, which the test's asserts
			// rely on.
			string packet = "id=" + id + "\nheart=2\ngold=1234\nlevel=4\nexp=100\nskillpoint=3\nscore=5000\nscorecrc=5000\nweapon=W_MP5\n"
				+ string.Join("", Item.WeaponList.Select(w => w.type + "=" + (w.type == Item.Type.W_MP5 ? 2 : w.type == Item.Type.W_USP ? 1 : 0) + "\n"))
				+ string.Join("", Item.SkillList.Select(s => s.type + "=" + (s.type == Item.Type.S_HP ? 2 : 0) + "\n"))
				+ "wave=7\nmaxwave=1:9";
			// ES2.Save writes under persistentDataPath, so the path must be set first.
			UnityEngine.Application.persistentDataPath = data;
			ES2.Save(AES.Encrypt(packet), "public_data.dat?tag=pubd");
			return data;
		}

		const string Start = "wait 2\ntap Start\nwait 0.5\nscreen\n";

		[Fact]
		public void TheOldSaveOfThisAccountIsConverted()
		{
			// A run without an account argument converts a save whose id is player1@test.
			string data = OldSave("player1@test");
			Assert.Equal("( 7 WAVE )", HostRun.Text(HostRun.Ok(data, Start).Screen(0), "ContinueBox/Wave"));
			// Conversion deletes the old file after its wave becomes the continue point.
			Assert.False(File.Exists(Path.Combine(data, "public_data.dat")));

			HostRun run = HostRun.Ok(data, "wait 2\ntap Start\nwait 0.5\ntap Continue\nwait 0.5\ntap TypeA\ntap SelectController/Start\nwait 0.5\nscreen\nwait 3\nscreen\n");
			string[] hud = run.Screen(0);
			Assert.Equal("1234", HostRun.Text(hud, "Top/Gold/Text"));
			Assert.Equal("4", HostRun.Text(hud, "Top/Level/Text"));
			Assert.Equal("3", HostRun.Text(hud, "Top/SkillPoint/Text"));
			Assert.Equal("250 / 250", HostRun.Text(hud, "Top/HP/Text"));
			Assert.Equal("5000", HostRun.Text(hud, "Top/Score/Text"));
			Assert.True(HostRun.Shows(hud, "sprite Hearts/Heart2") && !HostRun.Shows(hud, "sprite Hearts/Heart3"));
			Assert.True(HostRun.Shows(hud, "sprite WeaponParent/W_MP5/Sprite"));
			Assert.Equal("WAVE   ^cF80F7 / 30", HostRun.Text(hud, "Game/Wave/Text"));
			Assert.True(HostRun.Shows(hud, "sprite Top/Skip/Sprite"));	// below the old best wave, 9
			Assert.True(HostRun.Shows(run.Screen(1), "object GameMap/HammerZombie"));	// world 1
		}

		[Fact]
		public void AnotherAccountsOldSaveStaysAndTheSampleIdTakesAny()
		{
			// A save from another id is left in place, and the userdata's 77 gold still shows.
			string data = OldSave("someone@else", "{\"share\":{\"gold\":\"77\"}}");
			string[] menu = HostRun.Ok(data, Start).Screen(0);
			Assert.True(File.Exists(Path.Combine(data, "public_data.dat")));
			Assert.False(HostRun.Shows(menu, "sprite ContinueBox/Board"));
			Assert.Equal("77", HostRun.Text(menu, "GoldInfo/Gold"));

			// A fresh folder with no userdata; running as sampleplayer01 converts the save
			// whatever its id.
			data = OldSave("someone@else");
			Assert.Equal("( 7 WAVE )", HostRun.Text(HostRun.Ok(data, Start, "sampleplayer01").Screen(0), "ContinueBox/Wave"));
			Assert.False(File.Exists(Path.Combine(data, "public_data.dat")));
		}
	}
}

namespace Tests
{
	[Collection("Engine")]
	public class SaveRuleTests
	{
		[Fact]
		public void TheContinuePointPacksWorldAndWave()
		{
			// Runs the host in this process so GameMap and PlayerData can be set and read
			// directly.
			UnityEngine.Application.persistentDataPath = HostRun.NewData();
			Host.Program.Start();
			Host.Program.Do("wait 2");
			Assert.NotNull(GameMap.instance);
			GameMap.World = 2;
			GameMap.Wave = 37;
			// save packs the world and wave: 2 * 1000 + 37 = 2037.
			PlayerData.save();
			Assert.Equal(2037, UserData.GetPrivateInt("gunner", "continue"));
			Assert.True(PlayerData.hasContinueData());
			Assert.Equal(2, PlayerData.ContinueWorld());
			Assert.Equal(37, PlayerData.ContinueWave());
			GameMap.World = 0;
			GameMap.Wave = 5;
			// World 0 still counts as a continue point: 0 * 1000 + 5 = 5.
			PlayerData.save();
			Assert.True(PlayerData.hasContinueData());
			Assert.Equal(0, PlayerData.ContinueWorld());
			Assert.Equal(5, PlayerData.ContinueWave());
			// A stored 0 means there is no continue point.
			UserData.SetPrivateInt("gunner", "continue", 0);
			Assert.False(PlayerData.hasContinueData());
		}

		[Fact]
		public void HeartIsKeptAsAWordFromZeroToTen()
		{
			for (int i = 0; i <= 10; i++)
			{
				PlayerData.Heart = i;
				Assert.Equal(i, PlayerData.Heart);
			}
			// Values above 10 throw IndexOutOfRangeException instead of being clamped.
			Assert.Throws<System.IndexOutOfRangeException>(() => PlayerData.Heart = 11);
			// Writing a plain "3" into the private string field heartCount reads back as 0, so
			// Heart does not store the number as written.
			typeof(PlayerData).GetField("heartCount", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(PlayerData.instance(), "3");
			Assert.Equal(0, PlayerData.Heart);
		}

		[Fact]
		public void MaxEXPGrowsWithTheLevelAndExpRaisesOneLevelAtATime()
		{
			// MaxEXP for levels 0 to 4; levels 0 and 1 share 200.
			int[] max = { 200, 200, 320, 460, 620 };
			for (int level = 0; level < max.Length; level++)
			{
				PlayerData.Level = level;
				Assert.Equal(max[level], PlayerData.MaxEXP);
			}
			PlayerData.Level = 1;
			PlayerData.Exp = 199;
			Assert.Equal(1, PlayerData.Level);
			// 350 reaches level 1's 200, so the level goes to 2 and 350 - 200 = 150 is kept.
			PlayerData.Exp = 350;
			Assert.Equal((2, 150), (PlayerData.Level, PlayerData.Exp));
			// At level 2, 1000 - 320 = 680 gives level 3, and 680 is not checked against level 3's
			// 460.
			PlayerData.Exp = 1000;	// past two thresholds, still one level
			Assert.Equal((3, 680), (PlayerData.Level, PlayerData.Exp));
		}

		[Fact]
		public void LoadOldSkipsBlankAndOneLetterKeysAndReadsItems()
		{
			UnityEngine.Application.persistentDataPath = HostRun.NewData();
			// Contains a blank line and a one-letter key x, which loadOld must skip while still
			// reading the lines after them.
			ES2.Save(AES.Encrypt("\nid=old@test\n\nx=9\nW_MP5=3\nS_AIM=2\nS_RECOVERY=4\nwave=6\nmaxwave=1:8\n"), "public_data.dat?tag=pubd");
			// Zeroed first so that reading 3 shows loadOld set the level.
			Item.getItem(Item.Type.W_MP5).ItemLevel = 0;
			PlayerData.loadOld();
			Assert.Equal("old@test", PlayerData.publicDataID);
			Assert.Equal(3, Item.getItem(Item.Type.W_MP5).ItemLevel);
			Assert.Equal(2, Item.getItem(Item.Type.S_AIM).ItemLevel);
			// Loading S_AIM also updates the Aim ability.
			Assert.Equal(2, PlayerData.Ability.Aim);
			Assert.Equal(4, Item.getItem(Item.Type.S_RECOVERY).ItemLevel);
			Assert.Equal((6, 8), (GameMap.Wave, PlayerData.MaxWave));
		}
	}
}
