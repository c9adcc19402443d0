/*
 * Runs one shop slot for a weapon or skill. refresh loads the Item status for the slot's type. A
 * throttled Update then redraws the price, colours and upgrade pips from that status and
 * PlayerData.Gold. Clicks choose between buying and upgrading by ItemLevel and open a confirmation
 * dialog. Its yes callbacks spend gold, change ItemLevel, run the item's onUpgrade hook and
 * refresh the slot. setType has to run first, since the other methods read status.
 */
using UnityEngine;

public class ShopWeapon : MonoBehaviour
{
	public tk2dTextMesh name;
	public tk2dSprite icon;	
	public tk2dSprite[] upgrade;
	public tk2dTextMesh price;
	public tk2dSprite background;
	
	protected IWeapon weapon;
	protected Item.Type type;
	/// <summary>
	/// Item data for type, loaded by refresh; an ItemLevel of 0 or below means not owned, and 1 or
	/// more means owned at that level.
	/// </summary>
	protected Item.status status;
	protected float updateTime;
	
	private void Awake()
	{
	}
	
	protected virtual void Update()
	{	
		updateTime += Time.deltaTime;
		// Redraws at most every 0.1 s. refresh presets updateTime to 0.1, so its direct call to
		// Update redraws at once.
		if(0.1f <= updateTime)
		{
			updateTime = 0;
			if(status.ItemLevel <= 0)	// icon 상태
			{
				price.text = status.Price.ToString();
				
				// An affordable item gets an opaque background and a white name at sorting order
				// 50. An unaffordable one drops to 0.75 alpha with a dark name at order 60.
				if(status.Price <= PlayerData.Gold)
				{
					background.SortingOrder = 50;
					background.color = new Color(0.19607843f,0.19607843f,0.19607843f, 1);
					name.color = new Color(1,1,1,1);
				}
				else
				{
					background.SortingOrder = 60;
					background.color = new Color(0.19607843f,0.19607843f,0.19607843f, 0.75f);
					name.color = new Color(0,0,0,0.75f);
				}
				for(int i=0; i<upgrade.Length; ++i)
					upgrade[i].renderer.enabled = false;
			}
			else 						// 업그레이드 상태
			{
				// Level L shows upgradePrice[L-1] until L passes the array length; with three
				// prices, levels 1 to 3 show a cost and level 4 shows max.
				if(status.ItemLevel >= status.upgradePrice.Length+1)
				{
					// 더이상 업그레이드할 수 없음
					price.text = "max";
				}else{
					// 업그레이드 값
					price.text = status.upgradePrice[status.ItemLevel-1].ToString();
				}
				
				background.SortingOrder = 50;
				background.color = new Color(0.19607843f,0.19607843f,0.19607843f, 1);
				name.color = new Color(1,1,1,1);
				
				for(int i=0; i<upgrade.Length; ++i)
				{
					upgrade[i].renderer.enabled = true;
					// Pips below ItemLevel get sprite 16 and the rest 18; level 2 with four pips
					// gives 16, 16, 18, 18.
					if(i < status.ItemLevel)
						upgrade[i].spriteId = 16;
					else
						upgrade[i].spriteId = 18;
				}
			}
			
			// 선택된 아이템이면
			if(GameMap.Player.Weapon.Type == type)
			{
				// Runs after both branches, so the equipped item's highlight overrides the
				// background colour set above.
				background.color = new Color(1,0.58823529f,0,1);
			}
		}
	}
	
	/// <summary>
	/// 아이템 타입을 설정
	/// </summary>
	/// <param name='type'>
	/// Type.
	/// </param>
	public void setType(Item.Type type)
	{
		this.type = type;
		gameObject.name = type.ToString();
		refresh();
	}
	
	/// <summary>
	/// 아이템 정보를 새로고침
	/// </summary>
	public virtual void refresh()
	{
		status = Item.getItem(type);
		// 값 정보 표시
		icon.spriteId = status.spriteID;
		if(status == null)
			name.text = "NULL";
		else
		{
			name.text = status.name;
			
			if(price != null)
				price.text = status.Price.ToString();
		}
		updateTime = 0.1f;
		Update();
	}
	
	protected virtual void onClickBuyUpgrade(GameObject obj)
	{	
		if(status.ItemLevel > 0)
		{
			upgradeItem();
		}else{
			buyItem();
		}
		AudioManager.instance.button.Play();
	}
	
	protected virtual void onClickWeapon(GameObject obj)
	{
		// For an owned item, clicking the equipped one tries an upgrade and clicking any other
		// equips it; only types before Item.Type.SKILL are equipped.
		if(status.ItemLevel > 0)
		{
			// 선택
			
			// 이미 선택된 상태이면
			if(GameMap.Player.Weapon.Type == type)
			{
				// 업그레이드 시도
				upgradeItem();
			}else{
				// 선택 가능
				if(type < Item.Type.SKILL)
					GameMap.Player.eqiupWeapon(type);
				// 다시 표기
				refresh();
				// refresh has just redrawn, so the throttle restarts from zero.
				updateTime = 0;
			}
		}else{
			buyItem();
		}
		AudioManager.instance.button.Play();
	}
	
	protected virtual void upgradeItem()
	{
		// 더이상 업그레이드할 수 없으면
		if(status.ItemLevel >= status.upgradePrice.Length+1)
			return;
		
		Dialog dialog;
		
		// upgradeItem has already returned at max level, so the upgradePrice index in isEnoughGold
		// is in range here.
		if(isEnoughGold())
		{
			dialog = UIManager.showDialog(UICamera.Camera.transform.GetChild(0), "UPGRADE","are you sure want to\n^c0AFFUPGRADE ^cFB0F"+status.name+" ^cFFFF?",onUpgradeYes,onUpgradeNo);
		}else{	
			dialog = UIManager.showDialog(UICamera.Camera.transform.GetChild(0), "INFOMATION", "Not enough the gold", null);	
		}
		
		dialog.transform.localPosition = new Vector3(dialog.transform.localPosition.x, dialog.transform.localPosition.y, -5);
	}
	
	protected void buyItem()
	{	
		Dialog dialog;
		if(isEnoughGold())
		{
			dialog = UIManager.showDialog(UICamera.Camera.transform.GetChild(0), "BUY","are you sure want to\n^c0AFFBUY ^cFB0F"+status.name+" ^cFFFF?",onBuyYes,onBuyNo);
		}else{
			dialog = UIManager.showDialog(UICamera.Camera.transform.GetChild(0), "INFOMATION", "Not enough the gold", null);	
		}
		
		dialog.transform.localPosition = new Vector3(dialog.transform.localPosition.x, dialog.transform.localPosition.y, -5);
	}
	
	protected bool isEnoughGold()
	{
		// The cost is Price when the item isn't owned, otherwise the next upgrade's
		// upgradePrice[ItemLevel-1].
		if(status.ItemLevel <= 0)
		{
			if(status.Price <= PlayerData.Gold)
				return true;
		}else{
			if(status.upgradePrice[status.ItemLevel-1] <= PlayerData.Gold)
				return true;
		}
		return false;
	}
	
	protected virtual void onBuyYes()
	{
		// 골드 감소
		PlayerData.Gold -= status.Price;
		status.ItemLevel = 1;
		if(status.onUpgrade != null)
			status.onUpgrade();
		GameMap.Player.eqiupWeapon(type);
		
		refresh();
		PlayerData.update();
	}
	protected virtual void onBuyNo()
	{ }
	
	
	protected virtual void onUpgradeYes()
	{
		// 골드 감소
		PlayerData.Gold -= status.upgradePrice[status.ItemLevel-1];
		// Incremented after the charge, so the price paid is the one indexed by the old level:
		// from level 1, upgradePrice[0] is charged and the level becomes 2.
		status.ItemLevel += 1;
		if(status.onUpgrade != null)
			status.onUpgrade();
		
		refresh();
		PlayerData.update();
	}
	protected virtual void onUpgradeNo()
	{ }
}
