/*
 * A tougher DeathMouth that raises its HP bar and scales incoming damage by where a hit lands:
 * headshots double it, armor shots take a third of it and any other hit takes half. For example,
 * 60 damage becomes 120, 20 or 30.
 */
using UnityEngine;

public class DeathEye: DeathMouth  {

	public override void AwakePoolItem ()
	{
		type = MonsterEnum.Type.Walk;
		kind = MonsterEnum.Kind.DeathEye;
		speed = 2.5f;
		
		atk = 35;
		atkSpeed = 1f;
		atkRange = 1f;
		
		hp = 750f;
		
		gold = 15;
		exp = 50;
		
		def = 20;
	}
	
	public override void StartPoolItem ()
	{
		base.StartPoolItem ();
		
		HPBar.transform.localPosition = new Vector3(0f, 4.5f, 0f);
	}
	
	public override float damaged (Collider2D collider, float value, float nockbackValue = 0.1F)
	{
		if(isHeadShot(collider)) {
			return base.damaged (collider, value * 2f, nockbackValue);
		}
		
		if(isArmorShot(collider)) {
			return base.damaged (collider, value / 3f, nockbackValue);
		}
		
		return base.damaged (collider, value / 2f, nockbackValue);
	}
}
