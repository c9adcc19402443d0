/*
 * Skill tile in the shop, built on the weapon tile. Start binds the tile to its Item status, and
 * Update redraws the level text and upgrade state every 0.1 seconds. Upgrading goes through a
 * confirm box whose yes answer, onUpgradeYes, spends a skill point, raises the level and refreshes
 * the tile.
 */
using UnityEngine;

public class ShopSkill : ShopWeapon {
	public tk2dTextMesh maxText;
	public tk2dTextMesh curText;
	public tk2dSprite upgradeSprite;
	public Item.Type skill;
	public int maxLevel;
	/// <summary>
	/// Prerequisites: each names a skill, the level it must reach, and a text that shows that level
	/// while it is unmet.
	/// </summary>
	public NeedSkillList[] needSkills;
	[System.Serializable]
	public class NeedSkillList {
		public Item.Type skill;
		public int count;
		public tk2dTextMesh countText;
	}

	void Start () {
		status = Item.getItem(skill);
		maxText.text = "^cFA0F/  " + status.maxLevel;
		curText.text = "^cFA0F/  " + status.ItemLevel;
	}

	protected override void Update() {
		updateTime += Time.deltaTime;
		// Limits the redraw to once per 0.1 seconds of frame time.
		if(0.1f <= updateTime) {
			updateTime = 0;
			background.SortingOrder = 52;
			background.color = new Color(0.19607843f, 0.19607843f, 0.19607843f, 1);
			name.color = new Color(1, 1, 1, 1);
			curText.text = "^cFA0F" + status.ItemLevel;

			if(IsCanUpgradeSkill()) {
				EnableUpgrade = true;
			}
			else {
				EnableUpgrade = false;
			}
		}
	}

	private bool IsCanUpgradeSkill() {
		// Needs at least one skill point; max level is checked only at confirm time.
		if(PlayerData.SkillPoint <= 0) return false;
		if(needSkills.Length <= 0) return true;

		for(int i = 0; i < needSkills.Length; i++) {
			Item.status st = Item.getItem(needSkills[i].skill);
			// A prerequisite with no Item status is skipped. For example, a need of level 3 on a
			// skill now at level 2 blocks the upgrade.
			if(st != null) {
				if(st.ItemLevel < needSkills[i].count) return false;
			}
		}
		return true;
	}

	private bool EnableUpgrade {
		get {return IsCanUpgradeSkill();}
		set {			
			// When the upgrade is not allowed, the tile is drawn at half alpha and each unmet
			// prerequisite shows its required level; met or unknown ones show nothing.
			float alpha = value ? 1f : 0.5f;
			background.color = new Color(background.color.r, background.color.g, background.color.b, alpha);
			icon.color = new Color(icon.color.r, icon.color.g, icon.color.b, alpha);
			maxText.color = new Color(maxText.color.r, maxText.color.g, maxText.color.b, alpha);
			curText.color = new Color(curText.color.r, curText.color.g, curText.color.b, alpha);


			for(int i = 0; i < needSkills.Length; i++) {
				Item.status st = Item.getItem(needSkills[i].skill);
				if(st == null || st.ItemLevel >= needSkills[i].count) {
					needSkills[i].countText.text = string.Empty;
				}
				else {
					needSkills[i].countText.text = needSkills[i].count.ToString();
				}
			}
		}
	}

	/// <summary>
	/// On this tile the buy button opens the detail box, and a tap on the tile itself opens the
	/// confirm box.
	/// </summary>
	protected override void onClickBuyUpgrade(GameObject obj) {
		showSkillDetail();
		AudioManager.instance.button.Play();
	}

	protected override void onClickWeapon(GameObject obj) {
		upgradeItem();
		AudioManager.instance.button.Play();
	}

	protected virtual void showSkillDetail() {
		Dialog dg = UIManager.showUpgradeSkillDialog(UI.self.transform, status.name, status.explain, onUpgradeYes, onUpgradeNo);
		// The detail box's upgrade button follows the same check.
		dg.GetComponent<SkillDetailDialog>().EnableUpgradeButton = IsCanUpgradeSkill();
		dg.transform.localPosition = new Vector3(0, 0, -5);
	}

	protected override void upgradeItem() {
		Dialog dg;
		// With no points the alert box is shown in place of the confirm, so onUpgradeYes cannot be
		// reached from here.
		if(PlayerData.SkillPoint > 0) {
			dg = UIManager.showDialog(UICamera.Camera.transform.GetChild(0), "UPGRADE", "are you sure want to\n^c0AFFUPGRADE ^cFB0F" + status.name + " ^cFFFF?", onUpgradeYes, onUpgradeNo);
		}
		else {
			dg = UIManager.showDialog(UICamera.Camera.transform.GetChild(0), "INFOMATION", "Not enough the point", null);
		}
		dg.transform.localPosition = new Vector3(0,0,-5);
	}
		
	/// <summary>
	/// Points, max level and prerequisites are rechecked at confirm time: either of the first two may
	/// change while the box is open, and the tile's own box asks for points only.
	/// </summary>
	protected override void onUpgradeYes() {
		Dialog dg = null;
		if(PlayerData.SkillPoint <= 0) {
			dg = UIManager.showDialog(UICamera.Camera.transform.GetChild(0), "INFOMATION", "Not enough the SKILL POINT", null);
		}
		else if(status.ItemLevel >= status.maxLevel) {
			dg = UIManager.showDialog(UICamera.Camera.transform.GetChild(0), "INFOMATION", "Already this skill is max!", null);
		}
		else if(!IsCanUpgradeSkill()) {
			dg = UIManager.showDialog(UICamera.Camera.transform.GetChild(0), "INFOMATION", "Not enough the need skills", null);
		}
		else {
			// The level rises before onUpgrade runs, so the hook sees the new level.
			status.ItemLevel++;
			if(status.onUpgrade != null) status.onUpgrade();
			PlayerData.SkillPoint--;
			refresh();
			PlayerData.update();
		}

		if(dg != null) dg.transform.localPosition = new Vector3(0,0,-5);
	}

	public override void refresh() {
		// Setting the timer to its threshold makes the Update call redraw at once.
		updateTime = 0.1f;
		Update();
	}

	/// <summary>
	/// Nothing to undo; the box closes itself after this returns.
	/// </summary>
	protected override void onUpgradeNo() {

	}
}
