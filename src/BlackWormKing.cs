/*
 * A tougher BlackWorm with higher stats and a nockbackValue; it repeats BlackWorm's reuse setup
 * and keeps its death handling.
 */
using UnityEngine;

public class BlackWormKing : BlackWorm {

	public override void AwakePoolItem ()
	{
		type = MonsterEnum.Type.Walk;
		kind = MonsterEnum.Kind.BlackWormKing;
		speed = 2.5f;
		
		atk = 15;
		atkSpeed = 1f;
		atkRange = 1f;
		
		hp = 1200f;
		
		gold = 30;
		exp = 200;
		
		def = 35;
		
		nockbackValue = 0.05f;
	}
	
	public override void StartPoolItem ()
	{
		init ();
		
		HPBar.transform.localPosition = new Vector3(0f, 1.5f, 0f);
		
		this.EnableCollider = true;
		
		animation.AnimationName		= "walk";
		animation.loop				= true;
		animation.Reset();
	}
}
