/*
 * A stronger Worm with higher attack, HP and rewards, defense 30 and knockback 0.05. StartPoolItem
 * repeats Worm's collider and walk-animation restart.
 */
using UnityEngine;

public class WormKing : Worm {

	public WormKing()
	{ }
	
	public override void AwakePoolItem ()
	{
		type = MonsterEnum.Type.Walk;
		kind = MonsterEnum.Kind.WormKing;
		
		speed = 3;
		atk = 20;
		atkSpeed = 1;
		atkRange = 1;
		hp = 900;
		
		gold = 80;
		exp = 180;
		
		def = 30;
		nockbackValue = 0.05f;
	}
	
	public override void StartPoolItem ()
	{
		init();
		HPBar.transform.localPosition = new Vector3(0, 4.25f, 0);
		EnableCollider = true;
		animation.AnimationName = "walk";
		animation.loop = true;
		animation.Reset();
	}
}
