/*
 * Sets which first-world monster kinds spawn at each wave and scales monster stats by wave. Each
 * kind method writes genKind into the caller's GenResult and returns early before its starting
 * wave. Past that wave it sets genCount and genPoint and stores a cooldown in the shared genInfo
 * entry at idx. The three king methods fill only on multiples of 5, each skipping some waves.
 */
using UnityEngine;

/// <summary>
/// Generation table for world 0, the first world. Zombies come from wave 1 and the other kinds join
/// by wave; the stat bonuses grow more slowly than in later worlds.
/// </summary>
public class MonsterGenInfo_0 : MonsterGenInfo
{
	public MonsterGenInfo_0(){}
	public override void init()
	{
		regist(MonsterEnum.Kind.Zombie);
		regist(MonsterEnum.Kind.DarkBat);
		regist(MonsterEnum.Kind.DeathMouth);
		regist(MonsterEnum.Kind.CrawlZombie);
		regist(MonsterEnum.Kind.Worm);
		regist(MonsterEnum.Kind.BlueSlime);
		regist(MonsterEnum.Kind.RedSlime);
		regist(MonsterEnum.Kind.ZombieKing);
		regist(MonsterEnum.Kind.BlueSlimeKing);
		regist(MonsterEnum.Kind.RedSlimeKing);
	}
	
	/// <summary>
	/// Zombie has no wave gate and spawns from the first wave.
	/// </summary>
	public void Zombie(int idx, int wave, ref GenResult result)
	{
		result.genKind = MonsterEnum.Kind.Zombie;
		
		result.genCount = 1;
		result.genPoint = 1.25f;
		genInfo[idx].coolTime = 1.5f;
		
		// The bands are separate ifs in rising order, so from wave 20 both run and the later one
		// wins: wave 25 ends with genPoint 1.75. Swapped, waves 20 and up would keep the wave-10
		// values.
		if(wave >= 10)
		{
			result.genPoint = 1.5f;
			genInfo[idx].coolTime = 1.5f;
		}
		
		if(wave >= 20)
		{
			result.genPoint = 1.75f;
			genInfo[idx].coolTime = 1.5f;
		}
	}
	
	public void DarkBat(int idx, int wave, ref GenResult result)
	{
		result.genKind = MonsterEnum.Kind.DarkBat;
		// genKind is set before this gate, so below wave 2 only genKind changes, and genCount and
		// genPoint keep the caller's values.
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
	
	public void DeathMouth(int idx, int wave, ref GenResult result)
	{
		result.genKind = MonsterEnum.Kind.DeathMouth;
		if(wave < 4) return;
		
		result.genCount = 1;
		result.genPoint = 2;
		genInfo[idx].coolTime = 2;
		
		if(wave >= 10)
		{
			result.genPoint = 2.25f;
			genInfo[idx].coolTime = 1.9f;
		}
		
		if(wave >= 20)
		{
			result.genPoint = 2.5f;
			genInfo[idx].coolTime = 1.8f;
		}
	}
	
	public void CrawlZombie(int idx, int wave, ref GenResult result)
	{
		result.genKind = MonsterEnum.Kind.CrawlZombie;
		if(wave < 3) return;
		
		result.genCount = 1;
		result.genPoint = 1.25f;
		genInfo[idx].coolTime = 1.8f;
		
		if(wave >= 10)
		{
			result.genPoint = 1.5f;
			genInfo[idx].coolTime = 1.7f;
		}
		
		if(wave >= 20)
		{
			result.genPoint = 1.75f;
			genInfo[idx].coolTime = 1.6f;
		}
	}
	
	public void Worm(int idx, int wave, ref GenResult result)
	{
		result.genKind = MonsterEnum.Kind.Worm;
		if(wave < 6) return;
		
		result.genCount = 1;
		result.genPoint = 2;
		genInfo[idx].coolTime = 2.1f;
		
		if(wave >= 10)
		{
			// genPoint stays 2 at wave 10; only coolTime drops from 2.1 to 2.
			result.genPoint = 2;
			genInfo[idx].coolTime = 2;
		}
		
		if(wave >= 20)
		{
			result.genPoint = 2.25f;
			genInfo[idx].coolTime = 1.9f;
		}
	}
	
	public void BlueSlime(int idx, int wave, ref GenResult result)
	{
		result.genKind = MonsterEnum.Kind.BlueSlime;
		if(wave < 8) return;
		
		result.genCount = 1;
		result.genPoint = 1.5f;
		genInfo[idx].coolTime = 1.9f;
		
		// There is no wave-10 band here, so waves 8 to 19 keep 1.5 and 1.9.
		if(wave >= 20)
		{
			result.genPoint = 1.75f;
			genInfo[idx].coolTime = 1.8f;
		}
	}
	
	public void RedSlime(int idx, int wave, ref GenResult result)
	{
		result.genKind = MonsterEnum.Kind.RedSlime;
		if(wave < 12) return;
		
		result.genCount = 1;
		result.genPoint = 2;
		genInfo[idx].coolTime = 2;
		
		if(wave >= 20)
		{
			result.genPoint = 2.25f;
			genInfo[idx].coolTime = 1.9f;
		}
	}
	
	public void ZombieKing(int idx, int wave, ref GenResult result)
	{
		result.genKind = MonsterEnum.Kind.ZombieKing;
		// Other multiples of 5 fill, e.g. 5, 15 and 25. At wave 10 only BlueSlimeKing fills, and
		// at 20 BlueSlimeKing and RedSlimeKing fill.
		if(wave == 10 || wave == 20) return;
		if(wave % 5 == 0)
		{
			result.genCount = 1;
			result.genPoint = 10;
			genInfo[idx].coolTime = 9999999;
		}
	}
	
	public void BlueSlimeKing(int idx, int wave, ref GenResult result)
	{
		result.genKind = MonsterEnum.Kind.BlueSlimeKing;
		// Multiples of 5 from wave 10 on, except 15, e.g. waves 10, 20, 25.
		if(wave < 10 || wave == 15) return;
		if(wave % 5 == 0)
		{
			result.genCount = 1;
			result.genPoint = 10;
			genInfo[idx].coolTime = 9999999;
		}
	}
	
	public void RedSlimeKing(int idx, int wave, ref GenResult result)
	{
		result.genKind = MonsterEnum.Kind.RedSlimeKing;
		// Wave 25 is the first wave where all three kings fill.
		if(wave < 20) return;
		if(wave % 5 == 0)
		{
			result.genCount = 1;
			result.genPoint = 10;
			genInfo[idx].coolTime = 9999999;
		}
	}
	
	/// <summary>
	/// Scale factors grow linearly with the wave, a bit gentler than the later worlds: wave 10 gives HP 1, exp 1 and gold 1.
	/// </summary>
	public override float calHP(int wave) 
	{
		// Float division keeps fractions: wave 7 gives 1.4 × 0.5 = 0.7, where integer 7/5 would
		// give 0.5.
		return (wave/5f)*0.5f;
	}
	
	public override float calExp(int wave) 
	{
		return wave * 0.1f;
	}
	
	public override float calGold(int wave) 
	{
		return (wave/10f)*1f;
	}
	
	/// <summary>
	/// Rate steps up by band at waves 10, 20 and 30.
	/// </summary>
	public override float calAtk(int wave)
	{
		// Each band multiplies the whole wave, so the rate jumps at the boundaries: wave 9 gives
		// 0.027 but 10 gives 0.07, and 29 gives 0.29 but 30 gives 0.9.
		if(wave < 10)
			return wave * 0.003f;
		else if(wave < 20)
			return wave * 0.007f;
		else if(wave < 30)
			return wave * 0.01f;
		return wave * 0.03f;
	}
}
