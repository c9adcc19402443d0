/*
 * Spawn table for world 3, which MonsterGenerator picks when GameMap.World is 3. init registers
 * eight kinds. regiMonster finds, by reflection, the public method whose name equals the kind's
 * enum name, and stores it as a Gen delegate at genInfo[(int)kind]. Each such method gets its slot
 * index and the wave. It always sets result.genKind, and it sets a count, a point value and the
 * slot's cool time only when the wave qualifies. The cal methods scale monster values by wave.
 */
using UnityEngine;

public class MonsterGenInfo_3 : MonsterGenInfo
{
	public MonsterGenInfo_3(){}
	public override void init()
	{
		regiMonster(MonsterEnum.Kind.SnowMan);
		regiMonster(MonsterEnum.Kind.BlackBird);
		regiMonster(MonsterEnum.Kind.AntennaEyes);
		regiMonster(MonsterEnum.Kind.Snail);
		regiMonster(MonsterEnum.Kind.SnowManKing);
		regiMonster(MonsterEnum.Kind.BlackBirdKing);
		regiMonster(MonsterEnum.Kind.AntennaEyesKing);
		regiMonster(MonsterEnum.Kind.SnailKing);
		
	}
	protected void regiMonster(MonsterEnum.Kind kind)
	{
		// The lookup is by name, so renaming one of these methods or an enum member breaks
		// registration for that kind. GetMethod with only a name finds public methods.
		System.Reflection.MethodInfo method = typeof(MonsterGenInfo_3).GetMethod(kind.ToString());
		if(method == null)
		{
			Debug.LogError("Can't find this func : " + kind.ToString());
		}
		System.Delegate dele = System.Delegate.CreateDelegate(typeof(Gen), this, method);
		
		// The delegate is bound to this instance, so the gen methods write into this object's
		// genInfo slots.
		genInfo[(int)kind] = new GenInfo(dele as Gen);
	}
	public void AntennaEyes(int idx, int wave, ref GenResult result)
	{
		result.genKind = MonsterEnum.Kind.AntennaEyes;
		result.genCount = 1;
		result.genPoint = 2;
		
		genInfo[idx].coolTime = 1.5f;
	}
	
	public void SnowMan(int idx, int wave, ref GenResult result)
	{
		result.genKind = MonsterEnum.Kind.SnowMan;
		// Below wave 3 only genKind is set here.
		if(wave < 3) return;
		
		result.genCount = 1;
		result.genPoint = 1.5f;
		
		genInfo[idx].coolTime = 1.75f;
		// From wave 20 the point is 2.25. Waves 10 to 19 get 1.75 with a longer 1.95 cool time.
		// Waves 3 to 9 keep 1.5 and 1.75.
		if(wave >= 20)
		{
			result.genPoint = 2.25f;
			genInfo[idx].coolTime = 1.75f;
		}
		else if(wave >= 10)
		{
			result.genPoint = 1.75f;
			genInfo[idx].coolTime = 1.95f;
		}
	}
	
	public void BlackBird(int idx, int wave, ref GenResult result)
	{
		result.genKind = MonsterEnum.Kind.BlackBird;
		// Starts at wave 16, so the wave >= 10 branch below is reached only for waves 16 to 19.
		if(wave < 16) 
			return;
		
		result.genCount = 1;
		result.genPoint = 2;
		
		genInfo[idx].coolTime = 2;
		
		if(wave >= 20)
		{
			result.genPoint = 2.5f;
		}
		else if(wave >= 10)
		{
			result.genPoint = 2.25f;
			genInfo[idx].coolTime = 2.1f;
		}
	}
	
	public void Snail(int idx, int wave, ref GenResult result)
	{
		result.genKind = MonsterEnum.Kind.Snail;
		
		if(wave <= 8)
			return;
		
		result.genCount = 1;
		
		result.genPoint = 1.5f;
		// Waves 9 and 10 keep point 1.5 and leave the cool time as it was. Waves 11 to 20 give 2,
		// and later waves give 1.75.
		if(wave <= 10) result.genPoint = 1.5f;
		else if(wave <= 20)
		{
			result.genPoint = 2f;
			genInfo[idx].coolTime = 1.75f;
		}
		else
		{
			result.genPoint = 1.75f;
			genInfo[idx].coolTime = 1.75f;
		}
	}
	
	public void AntennaEyesKing(int idx, int wave, ref GenResult result)
	{
		result.genKind = MonsterEnum.Kind.AntennaEyesKing;
		// Skipping 10 and 20 leaves waves 5, 15, 25, 30 and so on.
		if(wave == 10 || wave == 20) return;
		if(wave % 5 == 0)
		{
			result.genCount = 1;
			result.genPoint = 10;
			genInfo[idx].coolTime = 9999999;
		}
	}
	
	public void SnowManKing(int idx, int wave, ref GenResult result)
	{
		result.genKind = MonsterEnum.Kind.SnowManKing;
		// Multiples of 5 from wave 10, skipping 20: waves 10, 15, 25, 30 and so on.
		if(wave < 10 || wave == 20) return;
		if(wave % 5 == 0)
		{
			result.genCount = 1;
			result.genPoint = 10;
			genInfo[idx].coolTime = 9999999;
		}
	}
	
	public void BlackBirdKing(int idx, int wave, ref GenResult result)
	{
		result.genKind = MonsterEnum.Kind.BlackBirdKing;
		// Multiples of 5 from wave 20: waves 20, 25, 30 and so on.
		if(wave < 20) return;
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
		// From wave 25, on multiples of 5, with two spawned at a time.
		if(wave < 25) return;
		if(wave % 5 == 0)
		{
			result.genCount = 2;
			result.genPoint = 10;
			genInfo[idx].coolTime = 100000000;
		}
	}
	
	public override float calHP(int wave) 
	{
		// Example: wave 20 gives 20/5*0.75 = 3.
		return (wave/5f)*0.75f;
	}
	
	public override float calExp(int wave) 
	{
		return wave * 0.125f;
	}
	
	public override float calGold(int wave) 
	{
		return (wave/10f)*1.25f;
	}
	
	public override float calAtk(int wave)
	{
		// The rate steps up at waves 10, 20 and 30. Wave 9 gives 0.045, wave 10 gives 0.1, and
		// wave 30 gives 1.5.
		if(wave < 10)
			return wave * 0.005f;
		else if(wave < 20)
			return wave * 0.01f;
		else if(wave < 30)
			return wave * 0.015f;
		return wave * 0.05f;
	}
}
