/*
 * Dialog whose EnableUpgradeButton switches the upgrade collider, text and button sprite together;
 * the getter reads only the collider.
 */
using UnityEngine;

public class SkillDetailDialog : Dialog
{
	public BoxCollider collider;
	
	public tk2dTextMesh upgradeText;
	public tk2dSlicedSprite upgradeButton;
	
	public bool EnableUpgradeButton
	{
		get
		{
			return collider.enabled;
		}
		set
		{
			
			collider.enabled = value;
			upgradeText.gameObject.SetActive(value);
			upgradeButton.gameObject.SetActive(value);
		}
	}
}
