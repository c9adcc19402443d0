/*
 * Tests monster waves in two ways. WaveTests builds a userdata.dat with every world open and plays
 * separate host runs, checking each world's monsters. WaveRuleTests drives the in-process host and
 * the generator classes directly: points spent per wave, boss timing, wave completion, world 3's
 * tiers, pooled monsters coming back reset, and fireball hits.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class WaveTests
	{
		// A save with every world open; cont is the continue point (world*1000+wave, 0 for none).
		public static string Save(int cont, string extra = "", int heart = 3, int score = 0, string data = null)
		{
			data = data ?? HostRun.NewData();
			File.WriteAllText(Path.Combine(data, "userdata.dat"), "{\"share\":{\"unlock_world_1\":\"1\",\"unlock_world_2\":\"1\",\"unlock_world_3\":\"1\"},"
				+ "\"private\":{\"gunner\":{\"continue\":\"" + cont + "\",\"heart\":\"" + heart + "\",\"score\":\"" + score + "\",\"level\":\"10\",\"W_USP\":\"1\"" + extra + "}}}");
			return data;
		}

		/// <summary>
		/// Parses the third space-separated field of a dump line with the invariant culture, so a
		/// dot is always the decimal separator.
		/// </summary>
		static float X(string line) { return float.Parse(line.Split(' ')[2], System.Globalization.CultureInfo.InvariantCulture); }

		[Theory]
		[InlineData(0, "Zombie")]
		[InlineData(1, "HammerZombie")]
		[InlineData(2, "FlyingCrab")]
		[InlineData(3, "AntennaEyes")]
		public void ARunBringsTheWorldsMonstersAtThePlayer(int world, string kind)
		{
			HostRun run = HostRun.Ok(Save(0), "wait 2\ntap Start\nwait 1\ntap " + world + "\nwait 1\ntap TypeA\ntap SelectController/Start\n"
				+ "wait 0.5\nscreen\nwait 3\nscreen\nwait 3\nscreen\nwait 3\nscreen\nwait 3\nscreen\n");
			Assert.Equal("WAVE   ^cF80F1 / 30", HostRun.Text(run.Screen(0), "Wave/Text"));
			// Every GameMap object except the player counts as a monster.
			string[] monsters = run.Screen(1).Where(l => l.StartsWith("object GameMap/") && !l.Contains("/Player ")).ToArray();
			Assert.NotEmpty(monsters);
			Assert.All(monsters, l => Assert.StartsWith("object GameMap/" + kind + " ", l));
			// At least one monster is more than 8 units from x = 0.
			Assert.Contains(monsters, l => Math.Abs(X(l)) > 8);
			// The player's HP drops below 100 in at least one of screens 2 to 4.
			Assert.Contains(run.Screens.Skip(2).Take(3), screen => HostRun.Text(screen, "HP/Text") != "100 / 100");
		}
	}

	[Collection("Engine")]
	public class WaveRuleTests
	{
		/// <summary>
		/// Starts the in-process host on the menu and drains the spawn queue, so every test starts
		/// with it empty.
		/// </summary>
		static void Menu(string data = null)
		{
			Application.persistentDataPath = data ?? HostRun.NewData();
			Host.Program.Start();
			Host.Program.Do("wait 2");
			while (GameMap.popMonster() != null) { }
		}

		[Fact]
		public void GenUpdateSpendsThePointsAtTheWavesRatesAndStopsAtOrBelowZero()
		{
			Menu();
			var info = new MonsterGenInfo_0();
			info.init();
			info.MonsterPoint = 2;
			// With only 2 points, 600 updates at wave 2 use them all up.
			for (int i = 0; i < 600; i++) info.GenUpdate(2);
			// Zombie (1.25) leaves 0.75, so DarkBat (1.5) still comes and takes it below 0; then nothing.
			Assert.Equal(-0.75f, info.MonsterPoint, 3);
			MonsterEnum zombie = GameMap.popMonster(), bat = GameMap.popMonster();
			Assert.Null(GameMap.popMonster());
			Assert.Equal(MonsterEnum.Kind.Zombie, zombie.kind);
			Assert.Equal(MonsterEnum.Kind.DarkBat, bat.kind);
			// The DarkBat's multipliers at wave 2.
			Assert.Equal(1.2f, bat.status.hp, 3);
			Assert.Equal(1.006f, bat.status.atk, 3);
			Assert.Equal(1.2f, bat.status.exp, 3);
			Assert.Equal(1.2f, bat.status.gold, 3);
			Assert.Equal(1f, bat.status.def);
			Assert.Equal(1f, bat.status.speed);
		}

		static void Play(string world)
		{
			foreach (string c in new[] { "tap Start", "wait 1", "tap " + world, "wait 1", "tap TypeA", "tap SelectController/Start", "wait 0.2" }) Host.Program.Do(c);
		}

		/// <summary>
		/// Drains the whole queue and counts only ZombieKing entries.
		/// </summary>
		static int Kings()
		{
			int n = 0;
			MonsterEnum m;
			while ((m = GameMap.popMonster()) != null) if (m.kind == MonsterEnum.Kind.ZombieKing) n++;
			return n;
		}

		[Fact]
		public void ABossComesOnceABossWaveAndAgainAfterClear()
		{
			Menu();
			var info = new MonsterGenInfo_0();
			info.init();
			info.MonsterPoint = 1000;
			for (int i = 0; i < 600; i++) info.GenUpdate(5);
			// Even with 1000 points, wave 5 brings a single king.
			Assert.Equal(1, Kings());
			info.clear();
			// clear zeroes the points, so the next update queues nothing.
			Assert.Equal(0, info.MonsterPoint);
			info.GenUpdate(5);
			Assert.Equal(0, Kings());
			info.MonsterPoint = 1000;
			for (int i = 0; i < 600; i++) info.GenUpdate(5);
			// After clear and new points, a king comes again.
			Assert.Equal(1, Kings());
		}

		[Fact]
		public void AWaveEndsOnlyWhenPointsQueueAndMonstersAreUsedUp()
		{
			Menu();
			Play("0");
			Host.Program.Do("wait 1.8");
			// Pausing and clearing the map keep spawns and other deaths from changing the count
			// while the four zombies die.
			GameMap.IsPause = true;
			GameMap.clear();
			Monster[] m = Enumerable.Range(0, 4).Select(i => ObjectPool.Obtain("Zombie").GetComponent<Monster>()).ToArray();
			GameMap.instance.monsterGenerator.Info.MonsterPoint = 1;
			GameMap.deadMonster(m[0]);
			// A point left over keeps the wave open.
			Assert.False(GameMap.IsWaveComplete);
			GameMap.instance.monsterGenerator.Info.MonsterPoint = 0;
			GameMap.pushMonster(MonsterEnum.Kind.Zombie);
			GameMap.deadMonster(m[1]);
			// A queued monster keeps the wave open.
			Assert.False(GameMap.IsWaveComplete);
			GameMap.popMonster();
			GameMap.deadMonster(m[2]);
			// m[3] is still alive.
			Assert.False(GameMap.IsWaveComplete);
			GameMap.deadMonster(m[3]);
			Assert.True(GameMap.IsWaveComplete);
			GameMap.IsPause = false;
			// After unpausing, the next wave starts within 2.2 s.
			Host.Program.Do("wait 2.2");
			Assert.Equal("WAVE   ^cF80F2 / 30", Host.Program.Screen().First(l => l.Contains("Wave/Text")).Split(": ")[1]);
		}

		[Fact]
		public void WaveFiveBringsTheBossAndItsMusic()
		{
			// 1005 is world 1, wave 5.
			Menu(WaveTests.Save(1005));
			Play("Continue");
			Assert.True(AudioManager.instance.bossMusic.isPlaying);
			Assert.False(AudioManager.instance.music.isPlaying);
			Host.Program.Do("wait 5");
			Assert.Contains(Host.Program.Screen(), l => l.StartsWith("object GameMap/WormKing "));
		}

		/// <summary>
		/// Exposes the cool time that SnowMan and BlackBird write into genInfo.
		/// </summary>
		class Info3 : MonsterGenInfo_3
		{
			public float Cool(MonsterEnum.Kind kind) { return genInfo[(int)kind].coolTime; }
		}

		[Fact]
		public void WorldThreesSnowMenAndBlackBirdsTakeTheWaveTwentyTierFromWaveTwenty()
		{
			var info = new Info3();
			info.init();
			var r = new MonsterGenInfo.GenResult();
			// Wave 16 gets the lower tier and wave 20 the wave 20 tier, for both the points and
			// the cool time.
			foreach (var (wave, snowPoint, snowCool, birdPoint, birdCool) in new[] { (16, 1.75f, 1.95f, 2.25f, 2.1f), (20, 2.25f, 1.75f, 2.5f, 2f) })
			{
				info.SnowMan((int)MonsterEnum.Kind.SnowMan, wave, ref r);
				Assert.Equal((snowPoint, snowCool), (r.genPoint, info.Cool(MonsterEnum.Kind.SnowMan)));
				info.BlackBird((int)MonsterEnum.Kind.BlackBird, wave, ref r);
				Assert.Equal((birdPoint, birdCool), (r.genPoint, info.Cool(MonsterEnum.Kind.BlackBird)));
			}
		}

		// A monster released in the middle of a dive, or dead, comes back from the pool whole.
		[Fact]
		public void MonstersTakenAgainFromThePoolStartClean()
		{
			PlayRuleTests.Run("\"level\":\"1\"");
			var bird = ObjectPool.Obtain("BlackBirdKing").GetComponent<BlackBirdKing>();
			// Releases the bird while its dive has started.
			bird.attack();
			ObjectPool.Release(bird.gameObject);
			Assert.Same(bird, ObjectPool.Obtain("BlackBirdKing").GetComponent<BlackBirdKing>());
			bird.transform.position = new Vector3(10, 3, 0);
			Host.Program.Do("wait 0.5");
			// The reused bird must move left from x 10 within 0.5 s.
			Assert.True(bird.transform.position.x < 9, "the bird stays at " + bird.transform.position.x);

			var king = ObjectPool.Obtain("HammerZombieKing").GetComponent<HammerZombieKing>();
			var crawl = ObjectPool.Obtain("CrawlZombie").GetComponent<CrawlZombie>();
			Vector3 head = crawl.headSprite.transform.localPosition;
			king.transform.position = crawl.transform.position = new Vector3(15, -4.5f, 0);
			king.damaged(king.bodyCollider[0], 1000000);
			crawl.damaged(crawl.headCollider[0], 1000000);
			// The crawler's head sprite shows on death and must be hidden again when the crawler
			// is reused.
			Assert.True(crawl.headSprite.gameObject.activeSelf);
			Host.Program.Do("wait 2.2");
			// Both have gone back to the pool within 2.2 s.
			Assert.False(king.gameObject.activeSelf || crawl.gameObject.activeSelf);
			Assert.Same(king, ObjectPool.Obtain("HammerZombieKing").GetComponent<HammerZombieKing>());
			Assert.True(king.weaponCollider.enabled);
			Assert.Same(crawl, ObjectPool.Obtain("CrawlZombie").GetComponent<CrawlZombie>());
			Assert.False(crawl.headSprite.gameObject.activeSelf);
			// The head is back at its original local position.
			Assert.Equal(head, crawl.headSprite.transform.localPosition);
		}

		[Fact]
		public void AFireballHurtsThePlayerOnceAndGoesBackToThePoolOrPastAWall()
		{
			Menu();
			Play("0");
			Vector3 p = GameMap.Player.transform.position;
			FireBall ball = ObjectPool.Obtain("FireBall").GetComponent<FireBall>();
			ball.transform.position = p + new Vector3(3, 1.2f, 0);
			ball.setDamage(20);
			Host.Program.Do("wait 1");
			// Expected HP is 100 minus the damage scaled by DefSkill and truncated to an int; the
			// range allows one point more.
			int hit = 100 - (int)(20 * PlayerData.AbilityDef.DefSkill());
			Assert.InRange(GameMap.Player.HP, hit, hit + 1);
			Assert.False(ball.gameObject.activeSelf);
			ball = ObjectPool.Obtain("FireBall").GetComponent<FireBall>();
			ball.transform.position = p + new Vector3(3, 1.2f, 0);
			// The second ball is set with dir = 1 and must still be active after 1.2 s, then
			// inactive 1.5 s later.
			ball.dir = 1;
			Host.Program.Do("wait 1.2");
			Assert.True(ball.gameObject.activeSelf);
			Host.Program.Do("wait 1.5");
			Assert.False(ball.gameObject.activeSelf);
		}
	}
}
