// The scenes the engine would load, built in code: "Splash", "Main", and "GameOver" (a scene that
// holds UIGameOverScene and its show button; nothing in the game loads it, the host's load does).
using UnityEngine;
using static Host.B;

namespace Host
{
	public static class Scenes
	{
		/// <summary>
		/// Layer index shared by both cameras: the UI camera draws only layer 5 (mask 1 &lt;&lt; 5
		/// = 32), and the main camera draws every layer except it (~32), so no object is drawn by
		/// both.
		/// </summary>
		public const int UI = 5;

		public static void Register()
		{
			Engine.RegisterScene("Splash", Splash);
			Engine.RegisterScene("Main", MainScene);
			Engine.RegisterScene("GameOver", GameOver);
		}

		static void Splash()
		{
			Camera cam = C<Camera>(O("Camera", null, 0, 0, -10));
			cam.tag = "MainCamera";
			GameObject go = O("Splash");
			C<UISplash>(go).logo = Sprite("Logo", go);
		}

		/// <summary>
		/// The UI camera sits at y 1000, the same height as the UI root, away from the game world
		/// it shares space with; it returns the camera and hands back the popup holder created
		/// beneath it.
		/// </summary>
		static Camera UICamera(out GameObject popup)
		{
			GameObject go = O("UICamera", null, 0, 1000, -8);
			go.layer = UI;
			var cam = C<Camera>(go);
			cam.orthographicSize = 7.2f;
			cam.cullingMask = 1 << UI;
			C<UICamera>(go);
			popup = O("Popup", go, 0, 0, 8);
			return cam;
		}

		static GameObject UIRoot()
		{
			GameObject root = O("UI", null, 0, 1000, 0);
			root.layer = UI;
			return root;
		}

		static void AudioManager()
		{
			GameObject go = O("AudioManager");
			var a = C<global::AudioManager>(go);
			a.music = Sound("Music", go, true);
			a.bossMusic = Sound("BossMusic", go, true);
			a.reloadStart = Sound("ReloadStart", go);
			a.reloadComplete = Sound("ReloadComplete", go);
			a.headShot = Sound("HeadShot", go);
			a.gameover = Sound("GameOver", go);
			a.argh = Sound("Argh", go);
			a.death = Sound("Death", go);
			a.button = Sound("Button", go);
			a.gore = Sound("Gore", go);
		}

		static void MainScene()
		{
			GameObject camGo = O("MainCamera", null, 0, 0, -10);
			camGo.tag = "MainCamera";
			var cam = C<Camera>(camGo);
			cam.orthographicSize = 8;
			cam.cullingMask = ~(1 << UI);
			var follow = C<SmoothFollow2D>(camGo);
			follow.defaultY = -4.5f;
			C<CameraShake>(camGo);

			GameObject bg = O("Background", null, 0, 0, 20);
			var parallax = C<ParallaxBackground>(bg);
			parallax.lists = new[] { Sprite("Far", bg, 0, 2).gameObject, Sprite("Near", bg, 0, -1).gameObject };
			C<BackgroundShake>(bg);

			GameObject popup;
			// HUD.UICam is assigned before any of the HUD builders below run.
			Camera uiCam = HUD.UICam = UICamera(out popup);
			AudioManager();
			C<ParticlePool>(O("ParticlePool"));

			GameObject root = UIRoot();
			var ui = C<global::UI>(root);
			ui.mainScene = HUD.MainMenu(root);
			ui.gameScene = HUD.Game(root);
			ui.revival = HUD.Revival(root);
			// Game over and mission complete hang under the game HUD's object, not under the UI
			// root.
			ui.gameover = HUD.GameOver(ui.gameScene.gameObject);
			ui.missionComplete = HUD.MissionComplete(ui.gameScene.gameObject);
			ui.tutorial = HUD.Tutorial(root);
			GameObject gold = Off(O("GoldInfo", root, 9, 6.3f));
			C<UIGold>(gold).textMesh = Text("Gold", gold, "0");
			Sprite("Coin", gold, -1.2f, 0);
			ui.goldInfo = gold;

			GameObject map = O("GameMap");
			var gameMap = C<GameMap>(map);
			gameMap.follow2d = follow;
			gameMap.uiWave = HUD.Wave;

			var joystick = C<Joystick>(O("Joystick"));
			joystick.camera = uiCam;
			// ToArray copies the button lists as they stand after the HUD builders above, so
			// buttons added to those lists later do not reach the joystick.
			joystick.withoutList = HUD.MoveButtons.ToArray();
			joystick.withoutList3D = HUD.HudButtons.ToArray();
		}

		// The main scene with a UIGameOverScene beside its UI, whose ranking the game over reveals.
		static void GameOver()
		{
			// Calling UIRoot again makes a second "UI" object on layer 5 beside the one MainScene
			// built.
			MainScene();
			GameObject go = O("GameOverScene", UIRoot());
			var scene = C<UIGameOverScene>(go);
			Button("show", go, go, "show", -10, -6);
			scene.gameoverObject = Engine.Template(() => HUD.GameOver(null).gameObject);
			// Resources.Load answers null when nothing is at that path, and the as cast gives null
			// for an asset that is not a GameObject.
			scene.rankObject = Resources.Load("UI/RankDialog", typeof(GameObject)) as GameObject;
		}
	}
}
