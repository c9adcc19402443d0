using UnityEngine;

/// <summary>
/// Generation table for world 1. Each registered kind gets a Gen callback that fills a GenResult
/// for the current wave and may change its own coolTime.
/// </summary>
public class MonsterGenInfo_1 : MonsterGenInfo
{
	public MonsterGenInfo_1(){}
	public override void init()
	{
		regist(MonsterEnum.Kind.HammerZombie);
		regist(MonsterEnum.Kind.BlackWorm);
		regist(MonsterEnum.Kind.DarkMagician);
		regist(MonsterEnum.Kind.WormKing);
		regist(MonsterEnum.Kind.BlackWormKing);
		regist(MonsterEnum.Kind.DeathMouthKing);
		regist(MonsterEnum.Kind.HammerZombieKing);
	}
	
	/// <summary>
	/// HammerZombie has no wave gate and spawns from the first wave.
	/// </summary>
	public void HammerZombie(int idx, int wave, ref GenResult result)
	{
		result.genKind = MonsterEnum.Kind.HammerZombie;
		
		result.genCount = 1;
		result.genPoint = 1.75f;
		genInfo[idx].coolTime = 1.8f;
		
		if(wave >= 10)
		{
			result.genPoint = 2;
			genInfo[idx].coolTime = 1.7f;
		}
		
		if(wave >= 20)
		{
			result.genPoint = 2.25f;
			genInfo[idx].coolTime = 1.6f;
		}
	}
	
	public void BlackWorm(int idx, int wave, ref GenResult result)
	{
		result.genKind = MonsterEnum.Kind.BlackWorm;
		if(wave < 2) return;
		
		result.genCount = 1;
		result.genPoint = 1.5f;
		genInfo[idx].coolTime = 2;
		
		if(wave >= 10)
		{
			result.genPoint = 1.75f;
			genInfo[idx].coolTime = 1.9f;
		}
		
		if(wave >= 20)
		{
			result.genPoint = 2;
			genInfo[idx].coolTime = 1.8f;
		}
	}
	
	/// <summary>
	/// The fireball caster joins from wave 3.
	/// </summary>
	public void DarkMagician(int idx, int wave, ref GenResult result)
	{
		result.genKind = MonsterEnum.Kind.DarkMagician;
		if(wave < 3) return;
		
		result.genCount = 1;
		result.genPoint = 2;
		genInfo[idx].coolTime = 2.1f;
		
		if(wave >= 10)
		{
			result.genPoint = 2.25f;
			genInfo[idx].coolTime = 2;
		}
		
		if(wave >= 20)
		{
			result.genPoint = 2.5f;
			genInfo[idx].coolTime = 1.9f;
		}
	}
	
	public void WormKing(int idx, int wave, ref GenResult result)
	{
		result.genKind = MonsterEnum.Kind.WormKing;
		// Multiples of 5 below 15 and from 30 on, e.g. waves 5, 10, 30.
		if(wave >= 15 && wave < 30) return;
		if(wave % 5 == 0)
		{
			result.genCount = 1;
			result.genPoint = 10;
			genInfo[idx].coolTime = 9999999;
		}
	}
	
	public void BlackWormKing(int idx, int wave, ref GenResult result)
	{
		result.genKind = MonsterEnum.Kind.BlackWormKing;
		// Multiples of 5 from wave 10 on, except 20, e.g. waves 10, 15, 25.
		if(wave < 10 || wave == 20) return;
		if(wave % 5 == 0)
		{
			result.genCount = 1;
			result.genPoint = 10;
			genInfo[idx].coolTime = 9999999;
		}
	}
	
	public void DeathMouthKing(int idx, int wave, ref GenResult result)
	{
		result.genKind = MonsterEnum.Kind.DeathMouthKing;
		// Multiples of 5 from wave 20 on, except 25, e.g. waves 20, 30, 35.
		if(wave < 20 || wave == 25) return;
		if(wave % 5 == 0)
		{
			result.genCount = 1;
			result.genPoint = 10;
			genInfo[idx].coolTime = 9999999;
		}
	}
	
	public void HammerZombieKing(int idx, int wave, ref GenResult result)
	{
		result.genKind = MonsterEnum.Kind.HammerZombieKing;
		// Every multiple of 5 from wave 25 on.
		if(wave < 25) return;
		if(wave % 5 == 0)
		{
			result.genCount = 1;
			result.genPoint = 10;
			genInfo[idx].coolTime = 9999999;
		}
	}
	
	/// <summary>
	/// Scale factors grow linearly with the wave, e.g. wave 10 gives HP 1.2, exp 1.1 and gold 1.1.
	/// </summary>
	public override float calHP(int wave) 
	{
		return (wave/5f)*0.6f;
	}
	
	public override float calExp(int wave) 
	{
		return wave * 0.11f;
	}
	
	public override float calGold(int wave) 
	{
		return (wave/10f)*1.1f;
	}
	
	/// <summary>
	/// Rate steps up by band at waves 10, 20 and 30.
	/// </summary>
	public override float calAtk(int wave)
	{
		if(wave < 10)
			return wave * 0.004f;
		else if(wave < 20)
			return wave * 0.008f;
		else if(wave < 30)
			return wave * 0.0125f;
		return wave * 0.04f;
	}
}
