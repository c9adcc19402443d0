/*
 * A DeathEye with more HP, attack, gold, experience and defense, keeping all DeathEye behaviour.
 */
using UnityEngine;

public class DeathEyeKing : DeathEye {

	public override void AwakePoolItem ()
	{
		type = MonsterEnum.Type.Walk;
		kind = MonsterEnum.Kind.DeathEyeKing;
		speed = 2.5f;
		
		atk = 40;
		atkSpeed = 1f;
		atkRange = 1f;
		
		hp = 1500f;
		
		gold = 35;
		exp = 80;
		
		def = 25;
	}
}
