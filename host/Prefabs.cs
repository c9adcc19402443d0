// The game's prefabs: the worlds, the player, every monster kind a wave table registers, the
// weapons, coins, bars, effects, and (in Dialogs) the UI boxes. Layers: 8 the player, 9 coins and
// fireballs, 10 monsters' hit colliders, 11 the ground, 0 the walls.
using System;
using UnityEngine;
using static Host.B;

namespace Host
{
	/// <summary>
	/// Builds and registers the prefabs that are not screens. Register runs Dialogs.Register first
	/// and then builds all the rest.
	/// </summary>
	static class Prefabs
	{
		/// <summary>
		/// One tracer template, shared by every gun as its effectObject.
		/// </summary>
		static GameObject tracer;

		public static void Register()
		{
			Dialogs.Register();
			tracer = Engine.Template(() => { var t = new GameObject("Tracer"); C<tk2dSlicedSprite>(t); return t; });
			foreach (Item.status w in Item.WeaponList)
			{
				Item.Type type = w.type;
				Prefab("Weapons/" + type, () => Gun(type));
			}
			for (int i = 0; i < Define.Worlds.Length; i++)
			{
				// A for-loop variable is one variable shared by all closures, so n takes a copy.
				// Without it, every world lambda would see i's final value.
				int n = i;
				Prefab("Worlds/World" + n, () => World(n));
			}
			Prefab("Pool/Player", Player);
			foreach (MonsterEnum.Kind kind in Enum.GetValues(typeof(MonsterEnum.Kind)))
			{
				// A kind gets a prefab only when a class with exactly the kind's name exists in
				// Monster's assembly and derives from Monster. Other kinds are skipped without
				// error.
				Type type = typeof(Monster).Assembly.GetType(kind.ToString());
				if (type != null && typeof(Monster).IsAssignableFrom(type)) Prefab("Pool/" + kind, () => Monster(type, kind.ToString()));
			}
			Prefab("Pool/HPBar", () =>
			{
				var go = new GameObject("HPBar");
				C<HPBar>(go).sprite = Sliced("Bar", go);
				return go;
			});
			Prefab("Pool/Shadow", () => { var go = new GameObject("Shadow"); C<Shadow>(go); C<tk2dSprite>(go); return go; });
			Prefab("Pool/ScorePlus", () => { var go = new GameObject("ScorePlus"); C<UIScorePlus>(go).text = C<tk2dTextMesh>(go); return go; });
			// Coin prefabs run from Pool/Gold1 to Pool/Gold100. Each stores its value as a string
			// and has a 0.6 square trigger, raised 0.3, on layer 9.
			foreach (int value in new[] { 1, 5, 10, 50, 100 })
			{
				int v = value;
				Prefab("Pool/Gold" + v, () =>
				{
					var go = new GameObject("Gold" + v);
					go.layer = 9;
					var g = C<Gold>(go);
					g.value = v.ToString();
					g.gold = Sprite("Coin", go);
					g.text = Text("Text", go, "", 0, 0.5f);
					Box2D(go, 0.6f, 0.6f, 0, 0.3f, true);
					C<AudioSource>(go);
					return go;
				});
			}
			Prefab("Pool/FireBall", () =>
			{
				var go = new GameObject("FireBall");
				go.layer = 9;
				C<FireBall>(go);
				C<tk2dSprite>(go);
				Box2D(go, 0.6f, 0.6f, 0, 0, true);
				return go;
			});
			Prefab("Effects/Blood", () => { var go = new GameObject("Blood"); C<ParticleSystem>(go); return go; });
			Prefab("Effects/BloodLarge", () => { var go = new GameObject("BloodLarge"); C<ParticleSystem>(go); return go; });
		}

		/// <summary>
		/// Gun indexes this array by the numeric value of Item.Type, so its order must follow that
		/// enum. Each entry names a Gun class, looked up in Gun's assembly.
		/// </summary>
		static readonly string[] gunClasses = { "", "USP", "UZI", "DesertEagle", "MP5", "M3", "XM1014", "UMP45", "FAMAS", "P90", "AK47", "M4A1", "AWP", "MINIGUN", "Bazooka", "Laser", "DP24" };

		/// <summary>
		/// The gun's sprite is shifted 0.5 forward, its muzzle Point sits at 1.3, 0.15, and the
		/// flash animator hangs under Point. The three type checks add the extra sounds or beam
		/// that those classes hold.
		/// </summary>
		static GameObject Gun(Item.Type type)
		{
			var go = new GameObject(type.ToString());
			var g = (Gun)go.AddComponent(typeof(Gun).Assembly.GetType(gunClasses[(int)type]));
			C<AudioSource>(go);
			Sprite("Sprite", go, 0.5f, 0);
			g.point = O("Point", go, 1.3f, 0.15f);
			g.airEffect = C<tk2dSpriteAnimator>(O("Flash", g.point));
			g.effectObject = tracer;
			var minigun = g as MINIGUN;
			if (minigun != null)
			{
				minigun.shotAudio = Sound("Shot", go);
				minigun.shotReadyAudio = Sound("Ready", go);
				minigun.shotFinishedAudio = Sound("Finished", go);
			}
			var m3 = g as M3;
			if (m3 != null)
			{
				m3.shotAudio = Sound("Shot", go);
				m3.shotReadyAduio = Sound("Ready", go);
			}
			var laser = g as Laser;
			if (laser != null) laser.laser = Off(Sliced("Beam", go).gameObject);
			return go;
		}

		/// <summary>
		/// A world gets a hidden generator with monster pops at x -17 and 17 (inside the walls),
		/// walls at x -20 and 20 that are 1 wide and 40 tall, and ground on layer 11.
		/// </summary>
		static GameObject World(int n)
		{
			var go = new GameObject("World" + n);
			var w = C<World>(go);
			w.lastWorld = 30;
			w.generator = Off(O("Generator", go));
			C<MonsterGenerator>(w.generator);
			C<MonsterPop>(O("PopLeft", w.generator, -17, 0)).delay = 0.5f;
			C<MonsterPop>(O("PopRight", w.generator, 17, 0)).delay = 0.5f;
			GameObject left = O("LeftWall", go, -20, 0), right = O("RightWall", go, 20, 0);
			Box2D(left, 1, 40);
			Box2D(right, 1, 40);
			w.leftWall = left.transform;
			w.rightWall = right.transform;
			GameObject ground = O("Ground", go, 0, -4.5f);
			ground.layer = 11;
			C<Ground>(ground);
			// The ground box is 44 wide, reaching past both walls. Its height of 2 with an offset
			// of -1 puts its top exactly at the Ground object's y, -4.5.
			Box2D(ground, 44, 2, 0, -1);
			return go;
		}

		static Status.StatusInfo Pose(float x, float y, float z)
		{
			// Only x and y go into position; the third number becomes the Z rotation, so
			// Pose(0.1f, -0.05f, -5) gives a Z rotation of -5.
			return new Status.StatusInfo { position = new Vector3(x, y, 0), rotation = new Vector3(0, 0, z) };
		}

		static GameObject Player()
		{
			var go = new GameObject("Player");
			go.layer = 8;
			go.tag = "Player";
			var p = C<Player>(go);
			C<Rigidbody2D>(go).gravityScale = 0;
			// The 1 by 2.5 box is offset by 1.25, so it spans from the player's origin up to y
			// 2.5. gravityScale 0 leaves the body without physics gravity.
			Box2D(go, 1, 2.5f, 0, 1.25f);
			p.body = O("Body", go);
			p.topAngleObject = O("Top", p.body, 0, 1.3f);
			p.topMoveObject = O("TopMove", p.topAngleObject);
			var top = C<Status>(p.topMoveObject);
			top.idle = Pose(0, 0, 0);
			top.run = Pose(0.1f, -0.05f, -5);
			p.armsObject = O("Arms", p.topMoveObject, 0, 0.4f);
			C<LookAtPlayerDirection>(p.armsObject);
			p.armsChildObject = O("ArmsChild", p.armsObject);
			O("Hand", p.armsChildObject);
			GameObject legs = O("Legs", p.body);
			var l = C<LegsStatus>(legs);
			l.idle = Pose(0, 0, 0);
			l.run = Pose(0, 0, 0);
			l.runAnimation = Off(O("Run", legs));
			l.animation = C<SkeletonAnimation>(l.runAnimation);
			l.front = O("Front", legs);
			l.back = O("Back", legs);
			l.Jump = Off(O("Jump", legs));
			p.bodies = new[] { p.topMoveObject, legs };
			p.weaponParent = O("WeaponParent", go, 0.2f, 1.7f);
			// The player starts holding a USP built directly by Gun, not through its registered
			// prefab, placed at the weapon anchor.
			Transform usp = Gun(Item.Type.W_USP).transform;
			usp.parent = p.weaponParent.transform;
			usp.localPosition = Vector3.zero;
			GameObject reload = Off(O("ReloadBar", go, 0, 3));
			p.ReloadBar = C<ReloadBar>(reload);
			p.ReloadBar.sprite = Sliced("Bar", reload);
			GameObject hp = O("HPBar", go);
			p.HPBar = C<HPBar>(hp);
			p.HPBar.sprite = Sliced("Bar", hp);
			GameObject levelUp = Off(O("LevelUP", go, 0, 2));
			p.uiLevelUP = C<UILevelUP>(levelUp);
			p.uiLevelUP.text = Text("Text", levelUp, "LEVEL UP");
			C<AudioSource>(levelUp);
			p.walkAudio = Sound("Walk", go);
			p.jumpAudio = Sound("Jump", go);
			return go;
		}

		static Collider2D Hit(GameObject monster, string name, float x, float y, float w, float h)
		{
			// Each hit box is a trigger 2D box on layer 10, named and placed under the monster.
			GameObject go = O(name, monster, x, y);
			go.layer = 10;
			return Box2D(go, w, h, 0, 0, true);
		}

		// The monster's class, its animation, and head, body and armour hit colliders on layer 10.
		static GameObject Monster(Type type, string name)
		{
			var go = new GameObject(name);
			var m = (Monster)go.AddComponent(type);
			m.animation = C<SkeletonAnimation>(go);
			// DarkBat, DeathMouth and their subclasses get every hit box 1.5 lower. For example,
			// the head goes from y 3.4 to 1.9 and the body from 1.5 to 0.
			float y = typeof(DarkBat).IsAssignableFrom(type) || typeof(DeathMouth).IsAssignableFrom(type) ? -1.5f : 0;
			m.headCollider = new[] { Hit(go, "Head", 0, y + 3.4f, 0.8f, 0.8f) };
			m.bodyCollider = new[] { Hit(go, "Body", 0, y + 1.5f, 1.2f, 3) };
			m.armmorCollider = new[] { Hit(go, "Armor", -0.75f, y + 0.7f, 0.3f, 1) };
			var hammer = m as HammerZombie;
			if (hammer != null) hammer.weaponCollider = Hit(go, "Weapon", -1.5f, 1.5f, 1.5f, 2);
			var magician = m as DarkMagician;
			if (magician != null) magician.fireballPosition = O("FireballPosition", go, -1, 2);
			var mouth = m as DeathMouth;
			if (mouth != null)
			{
				mouth.spriteObject = Sprite("Sprite", go, 0, y + 1.5f).gameObject;
				mouth.spriteMouth = Sprite("Mouth", mouth.spriteObject, 0, -0.5f).gameObject;
			}
			var crawl = m as CrawlZombie;
			if (crawl != null)
			{
				// The crawl head sprite uses y 3.4 whatever the offset; it gets its own
				// Rigidbody2D with gravityScale 0 and starts hidden.
				crawl.headSprite = Sprite("HeadSprite", go, 0, 3.4f);
				C<Rigidbody2D>(crawl.headSprite.gameObject).gravityScale = 0;
				crawl.headSprite.gameObject.SetActive(false);
			}
			return go;
		}
	}
}
