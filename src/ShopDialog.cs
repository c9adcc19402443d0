/*
 * Shop box with a weapon tab and a skill tab. Closing it re-equips the player's current weapon,
 * unpauses the game, clears the shop flag and hides the ad.
 */
using UnityEngine;

public class ShopDialog : Dialog {
	public GameObject shopPanel;
	public GameObject skillPanel;
	public tk2dSprite shopTab;
	public tk2dSprite skillTab;
	private Item.Type lastSelectedWeapon;

	void Start () {
		
	}

	void Update () {
	
	}

	/// <summary>
	/// Sends the base close button to onClose, so every way of closing resumes play.
	/// </summary>
	protected override void onClickClose(GameObject obj) {
		onClose();
	}

	public void onClose() {
		// The tiles equip what the player picks, so the last pick is the weapon in hand.
		lastSelectedWeapon = GameMap.Player.Weapon.Type;
		GameMap.Player.eqiupWeapon(lastSelectedWeapon);
		GameMap.IsPause = false;
		UI.IsShownShopUI = false;
		AudioManager.instance.button.Play();
		gameObject.SetActive(false);

		Android.action(Android.Action.AD_Hide);
	}

	private void onClickShop() {
		shopPanel.gameObject.SetActive(true);
		skillPanel.gameObject.SetActive(false);
		// The active tab is drawn larger and at full brightness, and the other smaller and grayed.
		shopTab.scale = Vector3.one * 4;
		skillTab.scale = Vector3.one * 3;

		shopTab.color = new Color(1, 1, 1, 1);
		skillTab.color = new Color(0.49411765f, 0.49411765f, 0.49411765f, 1);

		AudioManager.instance.button.Play();
	}

	private void onClickSkill() {
		shopPanel.gameObject.SetActive(false);
		skillPanel.gameObject.SetActive(true);
		shopTab.scale = Vector3.one * 3;
		skillTab.scale = Vector3.one * 4;

		shopTab.color = new Color(0.49411765f, 0.49411765f, 0.49411765f, 1);
		skillTab.color = new Color(1, 1, 1, 1);

		AudioManager.instance.button.Play();
	}
}
