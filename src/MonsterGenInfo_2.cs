using UnityEngine;

/// <summary>
/// Generation table for world 2. Each registered kind gets a Gen callback that fills a GenResult
/// for the current wave and may change its own coolTime.
/// </summary>
public class MonsterGenInfo_2 : MonsterGenInfo
{
	public MonsterGenInfo_2(){}
	public override void init()
	{
		regist(MonsterEnum.Kind.FlyingCrab);
		regist(MonsterEnum.Kind.Snail);
		regist(MonsterEnum.Kind.DeathEye);
		regist(MonsterEnum.Kind.FlyingCrabKing);
		regist(MonsterEnum.Kind.SnailKing);
		regist(MonsterEnum.Kind.DeathEyeKing);
	}
	
	/// <summary>
	/// FlyingCrab has no wave gate and spawns from the first wave.
	/// </summary>
	public void FlyingCrab(int idx, int wave, ref GenResult result)
	{
		result.genKind = MonsterEnum.Kind.FlyingCrab;
		
		result.genCount = 1;
		result.genPoint = 1.75f;
		genInfo[idx].coolTime = 1.75f;
		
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
	
	public void Snail(int idx, int wave, ref GenResult result)
	{
		result.genKind = MonsterEnum.Kind.Snail;
		if(wave < 4) return;
		
		result.genCount = 1;
		result.genPoint = 2;
		genInfo[idx].coolTime = 1.9f;
		
		if(wave >= 10)
		{
			result.genPoint = 2.25f;
			genInfo[idx].coolTime = 1.8f;
		}
		
		if(wave >= 20)
		{
			result.genPoint = 2.5f;
			genInfo[idx].coolTime = 1.7f;
		}
	}
	
	public void DeathEye(int idx, int wave, ref GenResult result)
	{
		result.genKind = MonsterEnum.Kind.DeathEye;
		if(wave < 7) return;
		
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
	
	public void FlyingCrabKing(int idx, int wave, ref GenResult result)
	{
		result.genKind = MonsterEnum.Kind.FlyingCrabKing;
		// Every multiple of 5 except 10 and 20, e.g. waves 5, 15, 25.
		if(wave == 10 || wave == 20) return;
		if(wave % 5 == 0)
		{
			result.genCount = 1;
			result.genPoint = 10;
			genInfo[idx].coolTime = 9999999;
		}
	}
	
	public void SnailKing(int idx, int wave, ref GenResult result)
	{
		result.genKind = MonsterEnum.Kind.SnailKing;
		// Multiples of 5 from wave 10 on, except 15, e.g. waves 10, 20, 25.
		if(wave < 10 || wave == 15) return;
		if(wave % 5 == 0)
		{
			result.genCount = 1;
			result.genPoint = 10;
			genInfo[idx].coolTime = 9999999;
		}
	}
	
	public void DeathEyeKing(int idx, int wave, ref GenResult result)
	{
		result.genKind = MonsterEnum.Kind.DeathEyeKing;
		// Every multiple of 5 from wave 20 on.
		if(wave < 20) return;
		if(wave % 5 == 0)
		{
			result.genCount = 1;
			result.genPoint = 10;
			genInfo[idx].coolTime = 9999999;
		}
	}
	
	/// <summary>
	/// Scale factors grow linearly with the wave, e.g. wave 10 gives HP 1.4, exp 1.2 and gold 1.2.
	/// </summary>
	public override float calHP(int wave) 
	{
		return (wave/5f)*0.7f;
	}
	
	public override float calExp(int wave) 
	{
		return wave * 0.12f;
	}
	
	public override float calGold(int wave) 
	{
		return (wave/10f)*1.2f;
	}
	
	/// <summary>
	/// Rate steps up by band at waves 10, 20 and 30.
	/// </summary>
	public override float calAtk(int wave)
	{
		if(wave < 10)
			return wave * 0.0045f;
		else if(wave < 20)
			return wave * 0.009f;
		else if(wave < 30)
			return wave * 0.014f;
		return wave * 0.045f;
	}
}
