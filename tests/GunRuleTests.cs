/*
 * Checks the guns inside this process. Range starts a run with S_AIM at 5, pauses the map and sets
 * a pooled zombie with 100000 HP at a given x. Equip gives a weapon level 1 and puts it in the
 * hand. Fire aims at a point and pulls the trigger frame by frame until one bullet is spent, then
 * answers the HP the zombie lost, read through the private curHP field by reflection.
 */
using System.Reflection;
using Host;
using UnityEngine;
using Xunit;

namespace Tests
{
	// The guns' rules, played in this process against a zombie set in front of the player.
	[Collection("Engine")]
	public class GunRuleTests
	{
		static readonly FieldInfo curHP = typeof(Monster).GetField("curHP", BindingFlags.NonPublic | BindingFlags.Instance);

		static void Do(params string[] lines) { foreach (string l in lines) Program.Do(l); }

		// A run with the aim skill at its top, paused so that only the zombie set at x stands in front.
		static Player Range(float x, out Monster zombie)
		{
			Player player = PlayRuleTests.Run("\"level\":\"1\",\"S_AIM\":\"5\"");
			GameMap.IsPause = true;
			zombie = ObjectPool.Obtain("Zombie").GetComponent<Monster>();
			zombie.transform.position = new Vector3(x, -4.5f, 0);
			zombie.hp = 100000;
			curHP.SetValue(zombie, 100000f);
			return player;
		}

		static IWeapon Equip(Player player, Item.Type type)
		{
			Item.getItem(type).ItemLevel = 1;
			player.eqiupWeapon(type);
			Do("wait 0.1");
			return player.Weapon;
		}

		// Aims at a point and fires once, after the gun's delay; answers the zombie's HP lost.
		static float Fire(Player player, Monster zombie, float x, float y)
		{
			Vector3 from = player.weaponParent.transform.position;
			player.LookAt = Mathf.Atan2(y - from.y, x - from.x) * Mathf.Rad2Deg + 1;
			float before = (float)curHP.GetValue(zombie);
			int bullets = player.Weapon.CurBullet;
			// Stops once CurBullet changes, after at most 200 frames of 0.02 s, 4 s in all; a gun
			// that never fires gives 0.
			for (int i = 0; i < 200 && player.Weapon.CurBullet == bullets; i++)
			{
				player.shot(0, 0);
				Do("wait 0.02");
			}
			return before - (float)curHP.GetValue(zombie);
		}

		[Fact]
		public void AReloadTakesTheGunsTimeCutByTheReloadSkill()
		{
			Player player = PlayRuleTests.Run("\"level\":\"1\"");
			GameObject bar = player.ReloadBar.gameObject;
			foreach (int skill in new[] { 0, 5 })
			{
				PlayerData.Ability.ReloadSpeed = skill;
				player.Weapon.CurBullet = 0;
				// At reload skill 0 the gun is still empty at 1.9 s and holds 12 at 2.1 s; at
				// skill 5 the same holds at 0.9 s and 1.1 s.
				Do("wait " + (skill == 0 ? 1.9 : 0.9));
				Assert.Equal(0, player.Weapon.CurBullet);
				Assert.True(bar.activeSelf);
				Do("wait 0.2");
				Assert.Equal(12, player.Weapon.CurBullet);
				Assert.False(bar.activeSelf);
			}
		}

		[Fact]
		public void M3sThreePelletsLoseDamagePastHalfTheirRange()
		{
			Monster zombie;
			Player player = Range(4, out zombie);
			Equip(player, Item.Type.W_M3);
			// At x = 4 all three pellets do 150 each, times 0.95. At 11.1 each does 84 to 90, and
			// at 14.5 none reach.
			Assert.Equal(3 * 150 * 0.95f, Fire(player, zombie, 4, -3), 1);
			zombie.transform.position = new Vector3(11.1f, -4.5f, 0);
			Assert.InRange(Fire(player, zombie, 11.1f, -3), 3 * 84 * 0.95f, 3 * 90 * 0.95f);
			zombie.transform.position = new Vector3(14.5f, -4.5f, 0);
			Assert.Equal(0, Fire(player, zombie, 14.5f, -3));
		}

		[Fact]
		public void TheMinigunFiresOnlyAfterSpinningUpForSixTenthsOfASecond()
		{
			Monster zombie;
			Player player = Range(6, out zombie);
			IWeapon minigun = Equip(player, Item.Type.W_MINIGUN);
			for (int round = 0; round < 2; round++)
			{
				int before = minigun.CurBullet;
				for (int frame = 1; frame <= 45; frame++)
				{
					minigun.shot(0, 0);
					Do("wait 0.02");
					// Frame 33 is 0.66 s into holding the trigger with no bullet spent; by frame
					// 45, 0.9 s, one is. The second round, after a 0.3 s rest, must spin up again.
					if (frame == 33) Assert.Equal(before, minigun.CurBullet);
				}
				Assert.True(minigun.CurBullet < before);
				Do("wait 0.3");
			}
		}

		[Fact]
		public void AHeadshotDoesDoubleAndAnArmourHitAThird()
		{
			Monster zombie;
			Player player = Range(5, out zombie);
			Equip(player, Item.Type.W_FAMAS);
			// Worked against 38: double at y = -1.1, a third on the armour collider, plain at
			// -2.5.
			Assert.Equal(38 * 2 * 0.95f, Fire(player, zombie, 5, -1.1f), 2);
			Assert.Equal(38 / 3f * 0.95f, Fire(player, zombie, zombie.armmorCollider[0].transform.position.x, -3.8f), 2);
			Assert.Equal(38 * 0.95f, Fire(player, zombie, zombie.transform.position.x, -2.5f), 2);
		}

		// A crate standing on its own (no parent) on the default layer takes the shot: a bullet is
		// spent and the zombie behind it is not hit.
		[Fact]
		public void AShotIntoSceneryWithoutAParentIsSpentOnIt()
		{
			Monster zombie;
			Player player = Range(12, out zombie);
			new GameObject("Crate").AddComponent<BoxCollider2D>().size = new Vector2(1, 4);
			Program.Find("Crate").transform.position = new Vector3(4, -2.5f, 0);
			foreach (Item.Type type in new[] { Item.Type.W_USP, Item.Type.W_M3, Item.Type.W_MINIGUN, Item.Type.W_LASER })
			{
				IWeapon gun = Equip(player, type);
				Assert.Equal(0, Fire(player, zombie, 4, -2.5f));
				Assert.Equal(gun.MaxBullet - 1, gun.CurBullet);
			}
			Assert.Null(player.Weapon.shotRayCast(player.LookAt));
		}

		[Fact]
		public void RecoilsFasterThanTheyEndLeaveTheArmAtRest()
		{
			Monster zombie;
			Player player = Range(6, out zombie);
			Equip(player, Item.Type.W_P90);
			player.LookAt = 0;
			for (int i = 0; i < 40; i++)
			{
				player.shot(0, 0);
				Do("wait 0.02");
			}
			Assert.True(player.Weapon.CurBullet < player.Weapon.MaxBullet - 8);
			Do("wait 0.3");
			Assert.Equal(0, player.armsChildObject.transform.localEulerAngles.z);
		}

		[Fact]
		public void TheEffectPoolHandsOutOnlyTheEffectAskedFor()
		{
			PlayRuleTests.Run("\"level\":\"1\"");
			ParticleSystem blood = ParticlePool.obtain("Blood");
			blood.Play();
			// 1.1 s passes the stub's one-second particle duration, so Blood no longer plays when
			// the pool is asked again. BloodLarge then gets a different system, and Blood gets
			// this one back.
			Do("wait 1.1");
			Assert.NotSame(blood, ParticlePool.obtain("BloodLarge"));
			Assert.Same(blood, ParticlePool.obtain("Blood"));
		}

		[Fact]
		public void EveryWeaponTypeEquipsAndFires()
		{
			Monster zombie;
			Player player = Range(6, out zombie);
			foreach (Item.status item in Item.WeaponList)
			{
				IWeapon gun = Equip(player, item.type);
				Assert.Equal(item.type, gun.Type);
				// Taken before the shot, so every gun must both move the arm and move the camera.
				// A laser's beam shows and is off 0.2 s later.
				Vector3 arms = player.armsObject.transform.localPosition, cam = Camera.main.transform.position;
				Assert.True(Fire(player, zombie, zombie.transform.position.x, -3) > 0, item.type.ToString());
				Assert.Equal(gun.MaxBullet - 1, gun.CurBullet);
				Assert.NotEqual(arms, player.armsObject.transform.localPosition);
				Assert.NotEqual(cam, Camera.main.transform.position);
				if (gun is Laser)
				{
					GameObject beam = ((Laser)gun).laser;
					Assert.True(beam.activeSelf);
					Do("wait 0.2");
					Assert.False(beam.activeSelf);
				}
			}
		}
	}
}
