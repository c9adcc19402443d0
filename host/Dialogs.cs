// The dialog prefabs under "UI/": message boxes, continue, world and controller choice, config,
// pause, shop and its tiles, skill detail, ranking and nickname.
using UnityEngine;
using static Host.B;

namespace Host
{
	/// <summary>
	/// Builds the dialog prefabs under "UI/". Each builder returns a root with no parent, and
	/// places its children in the dialog's own units. Buttons go at z -1, in front of the board at
	/// z -0.5.
	/// </summary>
	static class Dialogs
	{
		/// <summary>
		/// Builds the frame every dialog shares: a root on the UI layer, a board w by h, the Dialog
		/// component T, and its title and text meshes. The title sits one unit below the top edge,
		/// so h 7 puts it at y 2.5 and h 12 at y 5. The text always sits at y 1.
		/// </summary>
		static GameObject Root<T>(string name, out T dialog, float w, float h) where T : Dialog
		{
			var go = new GameObject(name);
			// The layer is set before any child exists because O copies the parent's layer into
			// each child. That way the board, texts and buttons land on the same layer, and Button
			// reads that layer for isUI.
			go.layer = Scenes.UI;
			Board(go, w, h);
			dialog = C<T>(go);
			dialog.title = Text("Title", go, "", 0, h / 2 - 1);
			dialog.text = Text("Text", go, "", 0, 1);
			return go;
		}

		/// <summary>
		/// Registers each builder under its resource path. Builders are passed as delegates, so
		/// Prefab decides when they run. The two message boxes share one builder and differ only in
		/// name and button count.
		/// </summary>
		public static void Register()
		{
			Prefab("UI/MessageBox", () => MessageBox("MessageBox", true));
			Prefab("UI/MessageBoxAlert", () => MessageBox("MessageBoxAlert", false));
			Prefab("UI/ContinueBox", ContinueBox);
			Prefab("UI/SelectWorld", SelectWorld);
			Prefab("UI/SelectController", SelectController);
			Prefab("UI/ConfigBox", ConfigBox);
			Prefab("UI/PauseBox", PauseBox);
			Prefab("UI/Item", () => Tile<ShopWeapon>("Item"));
			Prefab("UI/ShopDialog", ShopDialog);
			Prefab("UI/UpgradeSkillBox", UpgradeSkillBox);
			Prefab("UI/RankDialog", RankDialog);
			Prefab("UI/NicknameBox", NicknameBox);
		}

		static GameObject MessageBox(string name, bool twoButtons)
		{
			Dialog d;
			GameObject go = Root(name, out d, 12, 7);
			// With two buttons, Yes and No sit at x -2.5 and 2.5 and both send to the box itself.
			// The alert variant keeps only Yes, centred at x 0.
			Button("Yes", go, go, "onClickYes", twoButtons ? -2.5f : 0, -2);
			if (twoButtons) Button("No", go, go, "onClickNo", 2.5f, -2);
			return go;
		}

		static GameObject ContinueBox()
		{
			ContinueDialog d;
			GameObject go = Root("ContinueBox", out d, 12, 8);
			d.title.text = "CONTINUE";
			d.continueWaveText = Text("Wave", go, "", 0, 0.5f);
			// Close buttons are square, 1.2 by 1.2, and sit near the top right corner. Here x 5, y
			// 3 lies inside the 12 by 8 board, whose corner is at 6, 4.
			Button("Close", go, go, "onClickClose", 5, 3, 1.2f, 1.2f);
			Button("Continue", go, go, "onClickContinue", -2.5f, -2);
			Button("NewGame", go, go, "onClickNewGame", 2.5f, -2);
			return go;
		}

		/// <summary>
		/// A list of worlds that scrolls sideways. The Item object built under Content is handed to
		/// the list as prefabItem, and its ButtonMessage sends onClickList to the dialog root.
		/// </summary>
		static GameObject SelectWorld()
		{
			Dialog d;
			GameObject go = Root("SelectWorld", out d, 24, 12);
			var list = C<UIWorldList>(go);
			GameObject scroll = O("Scroll", go, 0, 0, -1);
			list.scrollableArea = C<tk2dUIScrollableArea>(scroll);
			list.scrollableArea.scrollAxes = tk2dUIScrollableArea.Axes.XAxis;
			list.scrollableArea.VisibleAreaLength = 24;
			// The content starts at x -9.75, inside a 24-unit-wide visible area that scrolls along
			// X only.
			GameObject content = O("Content", scroll, -9.75f, 0);
			list.scrollableArea.contentContainer = content;
			GameObject item = O("Item", content);
			list.prefabItem = C<tk2dUILayout>(item);
			list.prefabItem.bMin = new Vector3(-2.5f, -3, 0);
			list.prefabItem.bMax = new Vector3(2.5f, 3, 0);
			list.itemSpace = 0.5f;
			// The tap area, 5 by 6, matches the layout bounds (-2.5, -3) to (2.5, 3) set just
			// above.
			C<BoxCollider>(item).size = new Vector3(5, 6, 0.2f);
			var b = C<ButtonMessage>(item);
			b.target = go;
			b.onClick = "onClickList";
			b.isUI = true;
			var w = C<UIWorld>(item);
			w.sprite = Sprite("Image", item);
			// Number and name hang under Info, and the price under Lock, so each group can be
			// switched on or off as one object.
			w.infoObject = O("Info", item);
			w.worldNumber = Text("Number", w.infoObject, "", 0, -2);
			w.worldName = Text("Name", w.infoObject, "", 0, -2.6f);
			w.lockObject = O("Lock", item);
			w.price = Text("Price", w.lockObject, "", 0, -2);
			return go;
		}

		/// <summary>
		/// Builds one controller demo at x, one unit up. Both out parameters must be assigned, so
		/// both start null and only the one matching typeA is filled. Callers pass a throwaway
		/// variable for the other. Both types get the gun, background and text; type A adds an
		/// attack sprite, type B a finger sprite that starts hidden.
		/// </summary>
		static void Demo(GameObject parent, float x, out UIControlTypeA a, out UIControlTypeB b, bool typeA)
		{
			GameObject go = O(typeA ? "DemoA" : "DemoB", parent, x, 1);
			GameObject gun = Sprite("Gun", go).gameObject;
			tk2dSlicedSprite background = Sliced("Background", go);
			tk2dTextMesh text = Text("Text", go, typeA ? "TYPE A" : "TYPE B", 0, 2.5f);
			a = null;
			b = null;
			if (typeA)
			{
				a = C<UIControlTypeA>(go);
				a.gun = gun; a.background = background; a.text = text;
				a.attack = Sprite("Attack", go, 0, 0).gameObject;
			}
			else
			{
				b = C<UIControlTypeB>(go);
				b.gun = gun; b.background = background; b.text = text;
				b.finger = Off(Sprite("Finger", go, 0, 0).gameObject);
			}
		}

		static GameObject SelectController()
		{
			UIControlType d;
			GameObject go = Root("SelectController", out d, 24, 12);
			d.title.text = "CONTROLLER";
			UIControlTypeB none;
			UIControlTypeA noneA;
			// Demo is called once per side: the left call fills typeA and the right call fills
			// typeB. Each call's unused out value goes to a local that is never read.
			Demo(go, -5, out d.typeA, out none, true);
			Demo(go, 5, out noneA, out d.typeB, false);
			Button("TypeA", go, go, "onClickTypeA", -5, -3);
			Button("TypeB", go, go, "onClickTypeB", 5, -3);
			d.StartButton = Button("Start", go, go, "onClickStart", 0, -5);
			return go;
		}

		/// <summary>
		/// Shared by ConfigBox and PauseBox. It places the music and sound icons at x -5 and two
		/// scrollbars at x 0, z -1; each bar sends its own scroll handler to the dialog root.
		/// </summary>
		static void Volumes(ConfigDialog d, GameObject go)
		{
			d.music = Sprite("MusicIcon", go, -5, 1);
			d.sound = Sprite("SoundIcon", go, -5, -0.5f);
			d.musicBar = C<tk2dUIScrollbar>(O("MusicBar", go, 0, 1, -1));
			d.musicBar.sendMessageTarget = go;
			d.musicBar.SendMessageOnScrollMethodName = "onScrollMusic";
			d.soundBar = C<tk2dUIScrollbar>(O("SoundBar", go, 0, -0.5f, -1));
			d.soundBar.sendMessageTarget = go;
			d.soundBar.SendMessageOnScrollMethodName = "onScrollSound";
		}

		static GameObject ConfigBox()
		{
			ConfigDialog d;
			GameObject go = Root("ConfigBox", out d, 14, 8);
			d.title.text = "CONFIG";
			Volumes(d, go);
			Button("Close", go, go, "onClose", 6, 3, 1.2f, 1.2f);
			return go;
		}

		/// <summary>
		/// The pause box reuses Volumes from the config box, then moves the icons and bars up to y
		/// 4.5 and 3.5. This makes room below on the 24 by 13 board for the two controller demos,
		/// their buttons and the Start and Exit row.
		/// </summary>
		static GameObject PauseBox()
		{
			UIPause d;
			GameObject go = Root("PauseBox", out d, 24, 13);
			d.title.text = "PAUSE";
			Volumes(d, go);
			d.music.transform.localPosition = new Vector3(-5, 4.5f, 0);
			d.musicBar.transform.localPosition = new Vector3(0, 4.5f, -1);
			d.sound.transform.localPosition = new Vector3(-5, 3.5f, 0);
			d.soundBar.transform.localPosition = new Vector3(0, 3.5f, -1);
			UIControlTypeA noneA;
			UIControlTypeB none;
			Demo(go, -5, out d.typeA, out none, true);
			Demo(go, 5, out noneA, out d.typeB, false);
			Button("TypeA", go, go, "onClickTypeA", -5, -2.5f);
			Button("TypeB", go, go, "onClickTypeB", 5, -2.5f);
			Button("Start", go, go, "onClickStart", -6, -5);
			Button("Exit", go, go, "onClickExit", 0, -5);
			Button("Close", go, go, "onClickClose", 10.5f, 5.5f, 1.2f, 1.2f);
			return go;
		}

		// A shop tile: tapping it sends onClickWeapon, its BuyUpgrade button onClickBuyUpgrade.
		static GameObject Tile<T>(string name) where T : ShopWeapon
		{
			// Tiles are free-standing prefabs, so the layer is set here, as Root does, before any
			// child copies it.
			var go = new GameObject(name);
			go.layer = Scenes.UI;
			var t = C<T>(go);
			t.background = C<tk2dSprite>(go);
			C<BoxCollider>(go).size = new Vector3(4.5f, 5, 0.2f);
			var b = C<ButtonMessage>(go);
			b.target = go;
			b.onClick = "onClickWeapon";
			b.isUI = true;
			t.name = Text("Name", go, "", 0, 2);
			t.icon = Sprite("Icon", go, 0, 0.5f);
			t.price = Text("Price", go, "", 0, -1);
			// Only a tile of exactly ShopWeapon gets five upgrade pips. A subclass such as
			// ShopSkill gets an empty array, and so no pips.
			t.upgrade = new tk2dSprite[typeof(T) == typeof(ShopWeapon) ? 5 : 0];
			// The pips are 0.8 apart starting at x -1.6, so five of them span -1.6 to 1.6, centred
			// on the tile.
			for (int i = 0; i < t.upgrade.Length; i++) t.upgrade[i] = Sprite("Pip" + (i + 1), go, -1.6f + i * 0.8f, -0.3f);
			// Button puts its object at z -1; the position is then overwritten to z -0.5 at the
			// same x and y.
			Button("BuyUpgrade", go, go, "onClickBuyUpgrade", 0, -2, 3, 0.8f).transform.localPosition = new Vector3(0, -2, -0.5f);
			return go;
		}

		/// <summary>
		/// The shop has two panels, a weapon list and a skill grid, switched by two tab buttons.
		/// The skill panel starts hidden, so the weapon panel shows first.
		/// </summary>
		static GameObject ShopDialog()
		{
			ShopDialog d;
			GameObject go = Root("ShopDialog", out d, 26, 15);
			d.shopPanel = O("ShopPanel", go);
			C<ShopPanel>(d.shopPanel);
			// Four rows of weapons, two of which show at once; three rows of skills, two at once.
			GameObject items = O("Items", d.shopPanel, 0, 6, -1);
			C<ItemList>(items).type = ItemList.Type.Weapon;
			Scroll(d.shopPanel, items, 22, 11);
			d.skillPanel = Off(O("SkillPanel", go));
			GameObject skills = O("Skills", d.skillPanel);
			Scroll(d.skillPanel, skills, 13.5f, 9);
			// Each entry of Item.SkillList gets a ShopSkill tile named after its type. The tile
			// holds the skill's maximum level, an empty list of needed skills, and its name.
			for (int i = 0; i < Item.SkillList.Length; i++)
			{
				Item.status s = Item.SkillList[i];
				GameObject tile = Tile<ShopSkill>(s.type.ToString());
				tile.transform.parent = skills.transform;
				// Tiles go five to a row, 5 apart from x -10, with rows 4.5 apart from y 3.5. For
				// example, skill 7 lands at x 0 (7 % 5 = 2, 2 * 5 - 10) and y -1 (7 / 5 = 1, 3.5 -
				// 4.5).
				tile.transform.localPosition = new Vector3(i % 5 * 5 - 10, 3.5f - i / 5 * 4.5f, -1);
				var skill = tile.GetComponent<ShopSkill>();
				skill.skill = s.type;
				skill.maxLevel = s.maxLevel;
				skill.needSkills = new ShopSkill.NeedSkillList[0];
				skill.name.text = s.name;
				skill.maxText = Text("Max", tile, "", 1, -1);
				skill.curText = Text("Cur", tile, "", -1, -1);
				skill.upgradeSprite = Sprite("UpgradeSprite", tile, 0, -2);
			}
			// Each tab sprite is a child of its own button, and the dialog keeps the sprite rather
			// than the button.
			d.shopTab = Sprite("Tab", Button("Shop", go, go, "onClickShop", -9, 7, 3, 1.2f));
			d.skillTab = Sprite("Tab", Button("Skill", go, go, "onClickSkill", -5, 7, 3, 1.2f));
			Button("Close", go, go, "onClickClose", 12, 7, 1.2f, 1.2f);
			return go;
		}

		static GameObject UpgradeSkillBox()
		{
			SkillDetailDialog d;
			GameObject go = Root("UpgradeSkillBox", out d, 12, 8);
			// Yes is built by hand rather than with Button, so the dialog can keep its collider,
			// its sliced sprite and its UPGRADE text. Like No, it still sends its handler to the
			// box.
			GameObject yes = O("Yes", go, -2.5f, -2.5f, -1);
			d.collider = C<BoxCollider>(yes);
			d.collider.size = new Vector3(3, 1.2f, 0.2f);
			var b = C<ButtonMessage>(yes);
			b.target = go;
			b.onClick = "onClickYes";
			b.isUI = true;
			d.upgradeButton = Sliced("UpgradeButton", yes);
			d.upgradeText = Text("UpgradeText", yes, "UPGRADE");
			Button("No", go, go, "onClickNo", 2.5f, -2.5f);
			return go;
		}

		// After game over the box sits at x -7, so what a job needs stays right of its local x -5.8.
		static GameObject RankDialog()
		{
			UIRankDialog d;
			GameObject go = Root("RankDialog", out d, 22, 14);
			d.title.text = "RANKING";
			// For each tab button the dialog keeps its sliced sprite, with a text child as its
			// label. The x values -5, -1.8 and 1.4 all lie right of -5.8.
			d.weekSprite = Button("Weekly", go, go, "onClickWeekly", -5, 5.5f).GetComponent<tk2dSlicedSprite>();
			d.weekText = Text("Text", d.weekSprite.gameObject, "WEEKLY");
			d.totalSprite = Button("Total", go, go, "onClickTotal", -1.8f, 5.5f).GetComponent<tk2dSlicedSprite>();
			d.totalText = Text("Text", d.totalSprite.gameObject, "TOTAL");
			d.profileSprite = Button("Profile", go, go, "onClickProfile", 1.4f, 5.5f).GetComponent<tk2dSlicedSprite>();
			d.profileText = Text("Text", d.profileSprite.gameObject, "PROFILE");
			Button("Close", go, go, "onClickClose", 10, 5.5f, 1.2f, 1.2f);

			// The user list hangs under UserList at y 4.5, so its Top and Bottom marks at local y
			// -1 and -9.5 fall at y 3.5 and -5 in the dialog. The scroll area shows only 4.4 units
			// at once, and it sends its scroll messages to Rows, the object carrying the list.
			d.userlistScroll = O("UserList", go, 0, 4.5f, -1);
			var scroll = C<tk2dUIScrollableArea>(O("Scroll", d.userlistScroll));
			scroll.VisibleAreaLength = 4.4f;
			GameObject rows = O("Rows", d.userlistScroll);
			scroll.contentContainer = rows;
			scroll.sendMessageTarget = rows;
			scroll.SendMessageOnScrollMethodName = "onScroll";
			var list = d.userlist = C<UIRankUserList>(rows);
			list.parent = scroll;
			list.top = O("Top", d.userlistScroll, 0, -1).transform;
			list.bottom = O("Bottom", d.userlistScroll, 0, -9.5f).transform;
			list.topDots = Off(Sprite("TopDots", d.userlistScroll).gameObject);
			list.bottomDots = Off(Sprite("BottomDots", d.userlistScroll).gameObject);
			// The lambda builds a Row with rank, nickname and score texts at x -4.5, -1 and 4 over
			// a sliced board. The Row is not parented under the dialog.
			list.userRankObject = Engine.Template(() =>
			{
				var row = new GameObject("Row");
				row.layer = Scenes.UI;
				var r = C<UIUserRank>(row);
				r.board = C<tk2dSlicedSprite>(row);
				r.rank = Text("Rank", row, "", -4.5f, 0);
				r.userName = Text("Nick", row, "", -1, 0);
				r.score = Text("Score", row, "", 4, 0);
				return row;
			});

			// Error and Progress sit at z -2, in front of the list at z -1. Error starts hidden
			// and Progress shown, so a freshly opened dialog shows LOADING. The retry button
			// inside Error sends onClickErrorRetry to the dialog root.
			d.error = Off(O("Error", go, 0, 0, -2));
			d.errorText = Text("Text", d.error, "", 0, 1);
			d.retryError = Button("ErrorRetry", d.error, go, "onClickErrorRetry", 0, -1.5f);
			d.progress = O("Progress", go, 0, 0, -2);
			var p = C<UIProgress>(d.progress);
			p.progress = Sprite("Spinner", d.progress);
			p.text = Text("Text", d.progress, "LOADING", 0, -1.2f);
			d.resetWeekly = Off(O("ResetWeekly", go, 7, 4.2f));
			d.resetWeeklyText = Text("Text", d.resetWeekly, "");
			d.nickNameObject = Off(Text("NicknameHint", go, "TAP PROFILE TO SET YOUR NICKNAME", 0, -4).gameObject);

			// The world strip at the bottom scrolls along X. Unlike in SelectWorld, the Worlds
			// object is both the scroll area and its own content container.
			GameObject worlds = O("WorldList", go, 0, -5.5f, -1);
			var wl = d.worldList = C<UIRankWorldList>(worlds);
			GameObject area = O("Worlds", worlds, -7.5f, 0);
			wl.scrollableArea = C<tk2dUIScrollableArea>(area);
			wl.scrollableArea.scrollAxes = tk2dUIScrollableArea.Axes.XAxis;
			wl.scrollableArea.VisibleAreaLength = 20;
			wl.scrollableArea.contentContainer = area;
			wl.itemSpace = 2;
			GameObject item = O("Item", area);
			wl.prefabItem = C<tk2dUILayout>(item);
			wl.prefabItem.bMin = new Vector3(-2, -1.5f, 0);
			wl.prefabItem.bMax = new Vector3(2, 1.5f, 0);
			C<BoxCollider>(item).size = new Vector3(4, 3, 0.2f);
			// World items are tapped through tk2dUIItem, which sends onClickList to the WorldList
			// object rather than to the dialog root.
			var ui = C<tk2dUIItem>(item);
			ui.sendMessageTarget = worlds;
			ui.SendMessageOnClickMethodName = "onClickList";
			var rw = C<UIRankWorld>(item);
			rw.sprite = Sprite("Image", item);
			rw.worldNumber = Text("Number", item, "", 0, -1);
			rw.border = Sliced("Border", item);
			return go;
		}

		/// <summary>
		/// Shows the typed nickname with a default one below it. Its close button sends onClose, as
		/// the config box does, not onClickClose.
		/// </summary>
		static GameObject NicknameBox()
		{
			UINicknameDialog d;
			GameObject go = Root("NicknameBox", out d, 12, 7);
			d.title.text = "NICKNAME";
			d.nick = Text("Nick", go, "", 0, 0);
			d.defaultNick = Text("DefaultNick", go, "", 0, -1);
			Button("Close", go, go, "onClose", 5, 2.5f, 1.2f, 1.2f);
			return go;
		}
	}
}
