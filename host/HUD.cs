// The main scene's screens under the UI root: the main menu, the game's HUD and controls, revival,
// game over and mission complete (inside the game's screen, which takes them along when the menu
// comes back) and the tutorial.
using System.Collections.Generic;
using UnityEngine;
using static Host.B;

namespace Host
{
	/// <summary>
	/// Holds statics shared across builds. UICam must be assigned before Game runs, because
	/// MoveButton hands it to every JoystickButton. Wave is filled in by Game.
	/// </summary>
	static class HUD
	{
		public static Camera UICam;
		public static UIWave Wave;
		/// <summary>
		/// Collects the move buttons' 2D colliders and the top bar's button boxes while Game
		/// builds. Game clears both lists first, so a rebuild does not keep colliders from an
		/// earlier build.
		/// </summary>
		public static List<Collider2D> MoveButtons = new List<Collider2D>();
		public static List<Collider> HudButtons = new List<Collider>();

		public static UIMainScene MainMenu(GameObject root)
		{
			// The menu holds a title, its mask and three buttons 1.5 apart; each button sends its
			// handler to this object.
			GameObject go = O("Main", root);
			var m = C<UIMainScene>(go);
			C<AudioSource>(go);
			m.title = Sprite("Title", go, 0, 3).gameObject;
			m.titleMask = C<tk2dUIMask>(O("TitleMask", go, 0, 3, -0.1f));
			// show slides the buttons in to x 0 and hide out to 11, off the screen.
			m.buttons = O("Buttons", go, 0, -2);
			Button("Start", m.buttons, go, "onClickStart", 7, 1.5f);
			Button("Rank", m.buttons, go, "onClickRank", 7, 0);
			Button("Config", m.buttons, go, "onClickConfig", 7, -1.5f);
			return m;
		}

		/// <summary>
		/// A hold button at y -5.5 that names its down and up handlers and uses UICam. Its 2.5 by
		/// 2.5 2D box is added to MoveButtons. With Left at x -10.5 and Right at -7.5, the two
		/// boxes leave a gap of 0.5.
		/// </summary>
		static GameObject MoveButton(string name, GameObject parent, string down, string up, float x)
		{
			GameObject go = O(name, parent, x, -5.5f);
			Sprite("Arrow", go);
			var b = C<JoystickButton>(go);
			b.onDownFunction = down;
			b.onUpFunction = up;
			b.camera = UICam;
			MoveButtons.Add(Box2D(go, 2.5f, 2.5f));
			return go;
		}

		public static UIGameScene Game(GameObject root)
		{
			MoveButtons.Clear();
			HudButtons.Clear();
			// The whole game screen starts hidden.
			GameObject go = Off(O("Game", root));
			var g = C<UIGameScene>(go);
			GameObject top = g.topObject = O("Top", go);
			// Each top-bar text is placed by child index of Top, so these lines depend on creation
			// order: Gold is child 0, HP 1, Hearts 2, Level 3, Exp 4, Score 5. Inserting or moving
			// a child before them shifts the indexes and puts texts under the wrong widget.
			C<UIGold>(O("Gold", top, -10, 6.3f)).textMesh = Text("Text", top.transform.GetChild(0).gameObject, "0");
			C<UIHP>(O("HP", top, -6, 6.3f)).text = Text("Text", top.transform.GetChild(1).gameObject, "");
			GameObject hearts = O("Hearts", top, -2, 6.3f);
			C<UIHeart>(hearts).hearts = new[] { Sprite("Heart1", hearts, 0, 0), Sprite("Heart2", hearts, 0.8f, 0), Sprite("Heart3", hearts, 1.6f, 0) };
			C<UILevel>(O("Level", top, 1.5f, 6.3f)).levelText = Text("Text", top.transform.GetChild(3).gameObject, "1");
			C<UIExp>(O("Exp", top, 1.5f, 5.6f)).expBar = Sprite("Bar", top.transform.GetChild(4).gameObject);
			C<UIScore>(O("Score", top, 4, 6.3f)).text = Text("Text", top.transform.GetChild(5).gameObject, "0");
			GameObject sp = O("SkillPoint", top, 6.5f, 6.3f);
			C<UISkillPoint>(sp).text = Text("Text", sp, "0");
			var alert = C<UIAlertSkill>(sp);
			alert.sprite = Sprite("Alert", sp, 0.8f, 0).gameObject;
			alert.text = Text("AlertText", sp, "SKILL", 0.8f, -0.6f).gameObject;
			// The shop and pause buttons send to root, not to the game screen, and their colliders
			// go into HudButtons.
			HudButtons.Add(Button("showShopDialog", top, root, "showShopDialog", 9.3f, 6.2f, 1.5f, 1.2f).GetComponent<BoxCollider>());
			HudButtons.Add(Button("showPauseDialog", top, root, "showPauseDialog", 11.5f, 6.2f, 1.5f, 1.2f).GetComponent<BoxCollider>());
			// Skip starts hidden and is tapped through tk2dUIItem, which sends onClickSkip to Skip
			// itself. Its box is added to HudButtons before its size is set to 3 by 1.2.
			GameObject skip = Off(O("Skip", top, 0, 4, -1));
			g.skip = C<UISkip>(skip);
			g.skip.skipSprite = Sprite("Sprite", skip);
			HudButtons.Add(C<BoxCollider>(skip));
			skip.GetComponent<BoxCollider>().size = new Vector3(3, 1.2f, 0.2f);
			var item = C<tk2dUIItem>(skip);
			item.sendMessageTarget = skip;
			item.SendMessageOnClickMethodName = "onClickSkip";

			GameObject bottom = g.bottomObject = O("Bottom", go);
			C<UIBullets>(O("Bullets", bottom, 10, -6.3f)).bulletText = Text("Text", bottom.transform.GetChild(0).gameObject, "");

			// There are two control sets, both hidden. Type A has move buttons and LookAtFinger.
			// Type B has move buttons with their own down handlers plus a half-circle stick.
			GameObject a = g.joystickTypeA = Off(O("TypeA", go));
			MoveButton("Left", a, "onLLeftDown", "onLeftUp", -10.5f);
			MoveButton("Right", a, "onLRightDown", "onRightUp", -7.5f);
			C<LookAtFinger>(a);
			GameObject b = g.joystickTypeB = Off(O("TypeB", go));
			MoveButton("Left", b, "onRLeftDown", "onLeftUp", -10.5f);
			MoveButton("Right", b, "onRRightDown", "onRightUp", -7.5f);
			// The stick's 2D box, 12.8 by 14.4 centred at x 6.4, covers x 0 to 12.8. Its
			// background sits at 2, -3.5 inside it, and the knob sits inside the background.
			GameObject stick = O("Stick", b, 6.4f, 0);
			Box2D(stick, 12.8f, 14.4f);
			var semi = C<JoystickCircleSemi>(stick);
			semi.colliderLength = 1.5f;
			semi.background = Sprite("Background", stick, 2, -3.5f);
			semi.joystick = Sprite("Knob", semi.background.gameObject);
			C<LookAtJoystick>(b).joystick = semi;

			// The wave banner starts hidden and is kept in the Wave static.
			GameObject wave = Off(O("Wave", go, 0, 2));
			Wave = C<UIWave>(wave);
			Wave.text = Text("Text", wave, "");

			GameObject tutorial = O("TutorialShop", go);
			var ts = C<UIToturialShop>(tutorial);
			ts.shopTutorial = Off(O("Hint", tutorial));
			Text("Text", ts.shopTutorial, "BUY A NEW GUN IN THE SHOP", 4, 4);
			ts.finger = Sprite("Finger", ts.shopTutorial, 9.3f, 5).gameObject;
			return g;
		}

		public static UIRevival Revival(GameObject root)
		{
			// The revival object itself stays active, while its heart and text start hidden.
			GameObject go = O("Revival", root, 0, 1);
			var r = C<UIRevival>(go);
			r.heart = Sprite("Heart", go);
			r.heart.gameObject.SetActive(false);
			r.text = Text("Text", go, "REVIVAL");
			r.text.gameObject.SetActive(false);
			return r;
		}

		/// <summary>
		/// Builds the GAME OVER title, a board, and a Retry button that sends onClickRetry to the
		/// object itself.
		/// </summary>
		static void GameOverFields(UIGameOver g, GameObject go)
		{
			g.gameover = Text("GameOverText", go, "GAME OVER", 0, 2);
			g.board = Sliced("Board", go, 0, 0);
			g.retryObject = Button("Retry", go, go, "onClickRetry", 0, -2);
			g.retry = Text("Text", g.retryObject, "RETRY");
		}

		public static UIGameOver GameOver(GameObject root)
		{
			GameObject go = Off(O("GameOver", root));
			var g = C<UIGameOver>(go);
			GameOverFields(g, go);
			return g;
		}

		/// <summary>
		/// Mission complete reuses the game over fields, then hides Retry and renames the title. It
		/// adds score, bonus and total rows, each with a label at x -3 and a value at x 3.
		/// </summary>
		public static UIMissionComplete MissionComplete(GameObject root)
		{
			GameObject go = Off(O("MissionComplete", root));
			var m = C<UIMissionComplete>(go);
			C<AudioSource>(go);
			GameOverFields(m, go);
			m.retryObject.SetActive(false);
			m.gameover.text = "MISSION COMPLETE";
			m.scoreParent = O("ScoreRow", go);
			m.scoreLabe = Text("Label", m.scoreParent, "SCORE", -3, 0);
			m.score = Text("Score", m.scoreParent, "", 3, 0);
			m.bonusParent = O("BonusRow", go);
			m.bonusLabel = Text("Label", m.bonusParent, "BONUS", -3, 0);
			m.heartSprite = Sprite("Heart", m.bonusParent, 2, 0);
			m.heartCount = Text("HeartCount", m.bonusParent, "", 3, 0);
			m.totalParent = O("TotalRow", go);
			m.totalLabel = Text("Label", m.totalParent, "TOTAL", -3, 0);
			m.total = Text("Total", m.totalParent, "", 3, 0);
			return m;
		}

		public static UITutorial Tutorial(GameObject root)
		{
			GameObject go = Off(O("Tutorial", root));
			var t = C<UITutorial>(go);
			t.sprite1 = Sprite("Finger1", go, -3, 0);
			t.sprite2 = Sprite("Finger2", go, -2, 0);
			t.text1 = Text("Text1", go, "DOUBLE TAP", 0, 1);
			t.text2 = Text("Text2", go, "TO JUMP", 0, 0);
			return t;
		}
	}
}
