/*
 * A tougher Zombie with more HP, attack, rewards and defense, and knockback 0.05. Unlike Zombie,
 * its StartPoolItem also turns the collider on and restarts the looping walk animation.
 */
using UnityEngine;

public class ZombieKing : Zombie
{
	public ZombieKing()
	{}

	public override void AwakePoolItem ()
	{
		type = MonsterEnum.Type.Walk;
		kind = MonsterEnum.Kind.ZombieKing;
		
		speed = 2;
		atk = 15;
		atkSpeed = 1;
		atkRange = 1;
		hp = 700;
		
		gold = 20;
		exp = 140;
		
		def = 20;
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
