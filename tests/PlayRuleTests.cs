/*
 * Checks the rules of a run inside this process. Each fact starts the engine on a fresh data
 * folder and plays the menu into a run through Program.Do. It then reaches into Player,
 * ObjectPool, PlayerData or UI to set up a case and asserts on live values. The Engine collection
 * keeps these facts from running side by side, since they share the engine's static state.
 */
using System.IO;
using Host;
using UnityEngine;
using Xunit;

namespace Tests
{
	// The rules a run rests on, played in this process: the double-tap jump, the camera, damage and
	// healing, the coin split, the level-up threshold, revival against game over.
	[Collection("Engine")]
	public class PlayRuleTests
	{
		// Starts the game on a fresh device holding the save, and a run (new or continued) with controls A.
		internal static Player Run(string gunner, bool continued = false, string share = "\"gold\":\"0\"")
		{
			// The save is written before Program.Start so the started game reads it; the menu
			// lines then pick world 0 or Continue, and controls A.
			Application.persistentDataPath = HostRun.NewData();
			File.WriteAllText(Path.Combine(Application.persistentDataPath, "userdata.dat"),
				"{\"share\":{" + share + "},\"private\":{\"gunner\":{" + gunner + "}}}");
			Program.Start();
			foreach (string line in new[] { "wait 2", "tap Start", "wait 1", continued ? "tap Continue" : "tap 0", "wait 1", "tap TypeA", "tap SelectController/Start", "wait 1" })
				Program.Do(line);
			return GameMap.Player;
		}

		static void Do(params string[] lines) { foreach (string l in lines) Program.Do(l); }

		[Fact]
		public void ASecondTapWithinHalfASecondJumpsOverTheShadowAndTheCameraFollowsBetweenTheWalls()
		{
			Player player = Run("\"level\":\"1\",\"S_HP\":\"20\"");
			// Two taps 0.4 s apart lift the player above -4 while the shadow stays on the ground
			// line at -4.5.
			Do("key RightArrow", "wait 0.4", "key RightArrow", "wait 0.1");
			Assert.True(player.transform.position.y > -4);
			Assert.Equal(-4.5f, Program.Find("Player/Shadow").transform.position.y, 2);
			Do("wait 1.5");
			Assert.Equal(-4.5f, player.transform.position.y, 2);
			// Taps 0.6 s apart do not jump. Neither does right then left 0.1 s apart, which only
			// turns the player to face left (y angle 180).
			Do("key RightArrow", "wait 0.6", "key RightArrow", "wait 0.1");
			Assert.Equal(-4.5f, player.transform.position.y, 2);
			Do("wait 0.6", "key RightArrow", "wait 0.1", "key LeftArrow", "wait 0.1");
			Assert.Equal(-4.5f, player.transform.position.y, 2);
			Assert.Equal(180, player.transform.eulerAngles.y, 1);

			Transform cam = Camera.main.transform;
			Do("press RightArrow", "wait 3", "release RightArrow", "wait 2");
			Assert.Equal(19, player.transform.position.x, 1);
			// Held right for 3 s, the player stops at x 19, and the camera is expected at 20 - 8 *
			// 16 / 9, about 5.78, rather than on the player.
			Assert.Equal(20 - 8 * 16 / 9f, cam.position.x, 1);
			Do("press LeftArrow", "wait 1.7", "release LeftArrow", "wait 2");
			float x = player.transform.position.x;
			Assert.InRange(x, 1, 3);
			Assert.Equal(x, cam.position.x, 1);
			// The far background moves a fifth of the player's x the other way, so x 2 puts it at
			// -0.4.
			Assert.Equal(-x / 5, Program.Find("Background/Far").transform.localPosition.x, 2);
		}

		[Fact]
		public void ThreeStartsInARowKeepOneLivePlayerAndNoCoinOfTheRunBefore()
		{
			Run("\"level\":\"1\"");
			// Each pass kills a zombie so coins drop, then restarts from the pause box. After
			// every restart exactly one active Player and no Gold object may remain.
			for (int i = 0; i < 3; i++)
			{
				Monster zombie = ObjectPool.Obtain("Zombie").GetComponent<Monster>();
				zombie.transform.position = new Vector3(10, -4.5f, 0);
				zombie.damaged(zombie.bodyCollider[0], 1000);
				Do("wait 0.1", "tap showPauseDialog", "wait 0.5", "tap PauseBox/Start", "wait 0.5");
				Assert.Single(Engine.SceneObjects(), go => go.activeInHierarchy && go.GetComponent<Player>() != null);
				Assert.DoesNotContain(Engine.SceneObjects(), go => go.activeInHierarchy && go.GetComponent<Gold>() != null);
			}
		}

		[Fact]
		public void EachLevelUpRisesFromTheSameStart()
		{
			Player player = Run("\"level\":\"1\"");
			// Twice in a row, the label must be between 2.1 and 2.95 at 0.3 s and hidden by 1.8 s,
			// so the second rise behaves like the first.
			for (int i = 0; i < 2; i++)
			{
				player.levelUP();
				Do("wait 0.3");
				Assert.InRange(player.uiLevelUP.transform.localPosition.y, 2.1f, 2.95f);
				Do("wait 1.5");
				Assert.False(player.uiLevelUP.gameObject.activeSelf);
			}
		}

		[Fact]
		public void ATouchingMonsterHitsAtMostOncePerSecondForAtkTimesDefenceAndHealingComesEveryHalfSecond()
		{
			Player player = Run("\"level\":\"1\",\"S_HP\":\"20\",\"S_DEF\":\"4\",\"S_RECOVERY\":\"10\"");
			Assert.Equal(1600, player.HP);
			GameObject zombie = ObjectPool.Obtain("Zombie");
			zombie.transform.position = player.transform.position;
			int hits = 0, last = player.HP;
			// 150 steps of 0.02 s cover 3 s. Each hit must take HP from a full 1600 to 1592, so
			// healing refills it between hits, and 2 or 3 hits means at most one a second.
			for (int i = 0; i < 150; i++)
			{
				Do("wait 0.02");
				if (player.HP < last)
				{
					hits++;
					Assert.Equal(1600 - 8, player.HP);
				}
				last = player.HP;
			}
			Assert.InRange(hits, 2, 3);

			ObjectPool.Release(zombie);
			// With the zombie gone, damaged(100) takes 80 (1600 to 1520). After 1.2 s, the HP
			// gained must be a whole number of 13-point steps.
			player.damaged(100);
			Assert.Equal(1520, player.HP);
			Do("wait 1.2");
			Assert.True(player.HP > 1520 && (player.HP - 1520) % 13 == 0, "HP " + player.HP);
		}

		[Fact]
		public void AMonsterOf67GoldDropsCoinsOf50_10_5_1And1()
		{
			Run("\"level\":\"1\"");
			Monster zombie = ObjectPool.Obtain("Zombie").GetComponent<Monster>();
			zombie.gold = 67;
			zombie.damaged(zombie.bodyCollider[0], 1000);
			Do("wait 0.1");
			var coins = new System.Collections.Generic.List<string>();
			foreach (GameObject go in Engine.SceneObjects())
				if (go.activeInHierarchy && go.GetComponent<Gold>() != null) coins.Add(go.GetComponent<Gold>().value);
			coins.Sort();
			// 67 splits as 50 + 10 + 5 + 1 + 1. The values are strings, so the sort puts "10"
			// before "5".
			Assert.Equal(new[] { "1", "1", "10", "5", "50" }, coins);
		}

		[Fact]
		public void TheLevelRisesAtMaxExpWhichGrowsWithTheLevel()
		{
			// MaxEXP trace: it is 200 at level 1, so 199 + 1 levels up to 2 with 0 left and a max
			// of 320. Then 330 at level 2 levels up to 3 with 330 - 320 = 10 left and a max of
			// 460.
			PlayerData.Level = 1;
			PlayerData.Exp = 199;
			Assert.Equal(1, PlayerData.Level);
			Assert.Equal(200, PlayerData.MaxEXP);
			PlayerData.Exp += 1;
			Assert.Equal(2, PlayerData.Level);
			Assert.Equal(0, PlayerData.Exp);
			Assert.Equal(320, PlayerData.MaxEXP);
			PlayerData.Exp = 330;
			Assert.Equal(3, PlayerData.Level);
			Assert.Equal(10, PlayerData.Exp);
			Assert.Equal(460, PlayerData.MaxEXP);
		}

		[Fact]
		public void DeathWithAHeartLeftRestartsTheWaveAndWithoutOneEndsTheRun()
		{
			// Continues at wave 4 with one heart and 3 bullets. The first death uses the heart,
			// keeps wave 4 and refills to 100 HP and 12 bullets. The second death shows game over
			// and leaves the continue wave at 1.
			Player player = Run("\"continue\":\"4\",\"level\":\"1\",\"heart\":\"1\"", true);
			player.Weapon.CurBullet = 3;
			player.damaged(1000);
			Do("wait 2.6");
			Assert.Equal(0, PlayerData.Heart);
			Assert.Equal(4, GameMap.Wave);
			Assert.Equal(100, player.HP);
			Assert.Equal(12, player.Weapon.CurBullet);
			Assert.True(Program.Find("Revival/Text").activeInHierarchy);
			Assert.False(UI.IsShownGameOver);

			player.damaged(1000);
			Do("wait 2.6");
			Assert.True(UI.IsShownGameOver);
			Assert.True(Program.Find("GameOver/GameOverText").activeInHierarchy);
			Assert.Equal(1, PlayerData.ContinueWave());
			// The game over's ranking reveal (1.5 s on) hides the menu of whatever scene is up then.
			Do("wait 1.5");
		}

		[Fact]
		public void TheSticksFirstTouchTurnsTheGunOntoAMonsterInItsPath()
		{
			Player player = Run("\"level\":\"1\",\"W_FAMAS\":\"1\"");
			player.eqiupWeapon(Item.Type.W_FAMAS);
			UI.JoystickType = 2;
			UI.GameScene.ShowUI();
			GameObject zombie = ObjectPool.Obtain("Zombie");
			zombie.transform.position = new Vector3(6.7f, -4.5f, 0);
			// The finger points 28 degrees up, over the zombie; the gun turns down onto its head.
			Do("wait 0.1", "touch 1090 201");
			Assert.InRange(player.LookAt, 17, 22);
		}

		[Fact]
		public void TheStickLetGoAfterOneFrameAimsNoMoreUntilThePlayerTouchesItAgain()
		{
			Run("\"level\":\"1\",\"W_FAMAS\":\"1\"");
			UI.JoystickType = 2;
			UI.GameScene.ShowUI();
			var stick = (JoystickCircleSemi)Object.FindObjectOfType(typeof(JoystickCircleSemi));
			// The finger touches and lifts at once; a zombie placed afterwards must leave AngleZ
			// as it was.
			Do("wait 0.1", "touch 1090 201", "untouch");
			float angle = stick.AngleZ;
			ObjectPool.Obtain("Zombie").transform.position = new Vector3(6.7f, -4.5f, 0);
			Do("wait 0.2");
			Assert.Equal(angle, stick.AngleZ);
		}
	}
}
