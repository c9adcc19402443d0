/*
 * A stronger BlueSlime with its own stats and a nockbackValue; all other behaviour comes from
 * BlueSlime.
 */
using UnityEngine;

public class BlueSlimeKing : BlueSlime {

	public override void AwakePoolItem ()
	{
		type = MonsterEnum.Type.Walk;
		kind = MonsterEnum.Kind.BlueSlimeKing;
		speed = 2f;
		
		atk = 8;
		atkSpeed = 1f;
		atkRange = 1f;
		
		hp = 350f;
		
		gold = 14;
		exp = 80;
		
		def = 5;
		
		nockbackValue = 0.05f;
	}
}
