/*
 * Plays the dialog rules inside this process, so the game's state can be set between script lines.
 * Play points Application.persistentDataPath at a fresh folder from DialogJobTests.Data, starts
 * Host.Program and feeds it a script, and Do feeds more lines. Between lines the cases change
 * PlayerData or item levels directly, then read the outcome from game objects or, through Text,
 * from a fresh screen dump. The Engine collection keeps these cases from running alongside others
 * in it that share the same static state.
 */
using System;
using UnityEngine;
using Xunit;

namespace Tests
{
	// The rules the in-game dialogs rest on, played in-process so the game's state can be set and
	// read: buying and upgrading weapons, upgrading skills, the boxes the back key counts, skip mode.
	[Collection("Engine")]
	public class DialogRuleTests
	{
		static void Play(string save, string script)
		{
			// Set before Start, so the run reads and writes this case's own save.
			Application.persistentDataPath = DialogJobTests.Data(save);
			Host.Program.Start();
			foreach (string line in script.Split('\n', StringSplitOptions.RemoveEmptyEntries)) Host.Program.Do(line);
		}

		static void Do(string script)
		{
			foreach (string line in script.Split('\n', StringSplitOptions.RemoveEmptyEntries)) Host.Program.Do(line);
		}

		static string Text(string path) { return HostRun.Text(Host.Program.Screen().ToArray(), path); }

		[Fact]
		public void BuyingAndUpgradingFollowPricesGoldAndLevels()
		{
			Play("level=1 W_USP=2", DialogJobTests.NewRun + "tap showShopDialog\nwait 0.2");
			Item.status uzi = Item.getItem(Item.Type.W_UZI);
			// 349 is refused and 350 buys with 0 gold left, so the UZI costs exactly 350. Below,
			// 199 and 200 pin the second level at 200, after which the price reads 400.
			PlayerData.Gold = 349;
			Do("tap W_UZI");
			Assert.Equal("Not enough the gold", Text("MessageBoxAlert/Text"));
			Assert.Equal(0, uzi.ItemLevel);

			PlayerData.Gold = 350;
			Do("tap MessageBoxAlert/Yes\ntap W_UZI\ntap Yes\nwait 0.2");
			Assert.Equal(0, PlayerData.Gold);
			Assert.Equal(1, uzi.ItemLevel);
			Assert.Equal(Item.Type.W_UZI, GameMap.Player.Weapon.Type);
			Assert.Equal(new Color(1, 0.58823529f, 0, 1), Host.Program.Find("W_UZI").GetComponent<ShopWeapon>().background.color);
			Assert.Equal(0.75f, Host.Program.Find("W_DP24").GetComponent<ShopWeapon>().background.color.a);

			PlayerData.Gold = 199;
			Do("tap W_UZI");
			Assert.Equal("Not enough the gold", Text("MessageBoxAlert/Text"));
			PlayerData.Gold = 200;
			Do("tap MessageBoxAlert/Yes\ntap W_UZI\ntap Yes\nwait 0.2");
			Assert.Equal(0, PlayerData.Gold);
			Assert.Equal(2, uzi.ItemLevel);
			Assert.Equal("400", Text("W_UZI/Price"));

			uzi.ItemLevel = 5;
			PlayerData.Gold = 100000;
			// With the level forced to 5, BuyUpgrade shows max, opens no box and changes neither
			// level nor gold.
			Do("wait 0.2\ntap W_UZI/BuyUpgrade");
			Assert.Equal("max", Text("W_UZI/Price"));
			Assert.Null(Text("Popup/MessageBox/Title"));
			Assert.Equal(5, uzi.ItemLevel);
			Assert.Equal(100000, PlayerData.Gold);

			// Closing keeps the weapon picked in the shop as the one the next run equips.
			Do("tap ShopDialog/Close");
			Assert.Equal(Item.Type.W_UZI, PlayerData.publicDataWeaopn);
		}

		[Fact]
		public void SkillsNeedAPointTheirPrerequisitesAndRoomBelowMax()
		{
			Play("level=1", DialogJobTests.NewRun + "tap showShopDialog\ntap ShopDialog/Skill\nwait 0.2");
			Func<SkillDetailDialog> detail = () => Host.Program.Find("UpgradeSkillBox").GetComponent<SkillDetailDialog>();
			Item.status power = Item.getItem(Item.Type.S_POWER), aim = Item.getItem(Item.Type.S_AIM);
			PlayerData.SkillPoint = 0;
			Do("tap S_POWER/BuyUpgrade");
			Assert.False(detail().EnableUpgradeButton);

			var count = new GameObject("Count").AddComponent<tk2dTextMesh>();
			// The live S_POWER card gets one prerequisite, two levels of S_AIM, and a fresh text
			// mesh to show its count.
			Host.Program.Find("S_POWER").GetComponent<ShopSkill>().needSkills = new[] { new ShopSkill.NeedSkillList { skill = Item.Type.S_AIM, count = 2, countText = count } };
			aim.ItemLevel = 1;
			PlayerData.SkillPoint = 1;
			Do("tap UpgradeSkillBox/No\nwait 0.2\ntap S_POWER/BuyUpgrade");
			Assert.False(detail().EnableUpgradeButton);
			// While unmet, the prerequisite shows its count and blocks both the button and Yes.
			// Once S_AIM reaches 2, the text empties and the upgrade goes through, adding one to
			// Ability.Power.
			Assert.Equal("2", count.text);
			Do("tap UpgradeSkillBox/No\nwait 0.2\ntap S_POWER\ntap Yes");
			Assert.Equal("Not enough the need skills", Text("MessageBoxAlert/Text"));
			Assert.Equal(0, power.ItemLevel);
			Do("tap MessageBoxAlert/Yes\nwait 0.2\ntap S_POWER/BuyUpgrade");

			aim.ItemLevel = 2;
			Do("tap UpgradeSkillBox/No\nwait 0.2\ntap S_POWER/BuyUpgrade");
			Assert.True(detail().EnableUpgradeButton);
			Assert.Equal("", count.text);
			int abilityPower = PlayerData.Ability.Power;
			Do("tap UpgradeSkillBox/Yes");
			Assert.Equal(1, power.ItemLevel);
			Assert.Equal(abilityPower + 1, PlayerData.Ability.Power);
			Assert.Equal(0, PlayerData.SkillPoint);

			power.ItemLevel = power.maxLevel;
			PlayerData.SkillPoint = 1;
			Do("tap S_POWER\ntap Yes");
			Assert.Equal("Already this skill is max!", Text("MessageBoxAlert/Text"));
			Assert.Equal(power.maxLevel, power.ItemLevel);
			Assert.Equal(1, PlayerData.SkillPoint);

			// The point is zeroed after the tap opened the box, so this reaches the check on Yes.
			// Its message differs from the one DialogJobTests sees when the tap itself finds no
			// point.
			Do("tap MessageBoxAlert/Yes\ntap S_HP");
			PlayerData.SkillPoint = 0;
			Do("tap Yes");
			Assert.Equal("Not enough the SKILL POINT", Text("MessageBoxAlert/Text"));
		}

		[Fact]
		public void OnlyMessageLikeBoxesCountAsShown()
		{
			Play("", "wait 2");
			Transform ui = UI.self.transform;
			// Each of the five counted boxes turns IsShownMessageBox on after HideAllMessageBox.
			// The four below leave it off and are switched off by hand before the next.
			Func<Dialog>[] counted = {
				() => UIManager.showConfig(ui), () => UIManager.showDialog(ui, "T", "t"), () => UIManager.showProfile(ui),
				() => UIManager.showContinue(ui), () => UIManager.showDialog(ui, "T", "t", null, null) };
			foreach (Func<Dialog> show in counted)
			{
				UIManager.HideAllMessageBox();
				Assert.False(UIManager.IsShownMessageBox);
				show();
				Assert.True(UIManager.IsShownMessageBox);
			}
			Func<Dialog>[] others = {
				() => UIManager.showUpgradeSkillDialog(ui, "T", "t", null, null), () => UIManager.showSelectWorld(ui),
				() => UIManager.showSelectController(ui), () => UIManager.showRankDialog(ui) };
			foreach (Func<Dialog> show in others)
			{
				UIManager.HideAllMessageBox();
				Dialog d = show();
				Assert.False(UIManager.IsShownMessageBox);
				d.gameObject.SetActive(false);
			}
		}

		[Fact]
		public void SkipModeHoldsOnlyBelowTheBestWave()
		{
			Play("continue=20 maxwave_0=25 level=1", DialogJobTests.ContinueRun);
			Assert.False(GameMap.IsSkipMode);
			Do("tap Skip");
			Assert.True(GameMap.IsSkipMode);
			// Lowering the saved best to 20, the continue value, ends skip mode without a tap, so
			// the mode follows the best wave and not the tap alone.
			PlayerData.SetMaxWave(0, 20);
			Assert.False(GameMap.IsSkipMode);
		}
	}
}
