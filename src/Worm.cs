/*
 * A walking Zombie variant. AwakePoolItem sets its kind and stats, and StartPoolItem re-enables
 * its collider and restarts the looping walk animation.
 */
using UnityEngine;

public class Worm : Zombie {

	public Worm()
	{}
	
	public override void AwakePoolItem ()
	{
		type = MonsterEnum.Type.Walk;
		kind = MonsterEnum.Kind.Worm;
		
		speed = 3;
		atk = 15;
		atkSpeed = 1;
		atkRange = 1;
		hp = 300;
		
		gold = 10;
		exp = 40;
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
