/*
 * A weak walking slime that takes its reuse setup from Zombie and then moves its HP bar to fit its
 * sprite.
 */
using UnityEngine;

public class BlueSlime : Zombie {

	public override void AwakePoolItem ()
	{
		type = MonsterEnum.Type.Walk;
		kind = MonsterEnum.Kind.BlueSlime;
		speed = 2f;
		
		atk = 4;
		atkSpeed = 1f;
		atkRange = 1f;
		
		hp = 30f;
		
		gold = 3;
		exp = 14;
		
		def = 1;
	}
	
	public override void StartPoolItem ()
	{
		base.StartPoolItem();
		
		HPBar.transform.localPosition = new Vector3(-0.5f, 2.5f, 0f);
	}
}
