using UnityEngine;

/// <summary>
/// Base of the per-world generation tables. Each registered kind has a Gen callback and a timer;
/// whenever the timer reaches the kind's coolTime the callback says what to queue for the wave,
/// and every queued monster spends genPoint of MonsterPoint.
/// </summary>
public abstract class MonsterGenInfo : IMonsterGenInfo
{
	/// <summary>
	/// Fills result for the wave. idx is the kind's slot in genInfo, so the callback can change its
	/// own coolTime. A callback that leaves genCount at 0 queues nothing.
	/// </summary>
	public delegate void Gen(int idx, int wave, ref GenResult result);
	
	public struct GenResult
	{
		public MonsterEnum.Kind genKind;
		public int genCount;
		public float genPoint;
	}
	
	public class GenInfo
	{
		public Gen gen;
		/// <summary>
		/// Seconds between calls of gen. It starts at 0, so a kind is asked on the first frame of
		/// a wave and then every frame until its callback sets a cool time.
		/// </summary>
		public float coolTime;
		public float time;
		
		public GenInfo(Gen gen)
		{
			this.gen = gen;
		}
	}
	
	/// <summary>
	/// Indexed by (int)MonsterEnum.Kind; kinds that are not registered stay null.
	/// </summary>
	protected GenInfo[] genInfo;
	
	public MonsterGenInfo()
	{
		// Kind values run from 0 without gaps, so the count is one past the last value.
		genInfo = new GenInfo[System.Enum.GetValues(typeof(MonsterEnum.Kind)).Length];
		MonsterPoint = 0;
	}
	
	public abstract void init();
	
	/// <summary>
	/// Registers the public callback named exactly after the kind, e.g. Zombie for Kind.Zombie.
	/// </summary>
	protected void regist(MonsterEnum.Kind kind)
	{
		System.Reflection.MethodInfo method = GetType().GetMethod(kind.ToString());
		if(method == null)
		{
			Debug.LogError("Can't find this func : " + kind.ToString());
			return;
		}
		System.Delegate dele = System.Delegate.CreateDelegate(typeof(Gen), this, method);
		
		genInfo[(int)kind] = new GenInfo(dele as Gen);
	}
	
	/// <summary>
	/// Runs once a frame. Nothing happens while MonsterPoint is 0 or less. Kinds are visited in
	/// Kind order and the budget is checked before each kind, so the last kind visited may push it
	/// below 0.
	/// </summary>
	public void GenUpdate(int wave)
	{
		for(int i = 0; i < genInfo.Length; ++i)
		{
			if(MonsterPoint <= 0) return;
			
			GenInfo info = genInfo[i];
			if(info == null) continue;
			
			info.time += Time.deltaTime;
			if(info.time < info.coolTime) continue;
			
			info.time = 0;
			
			GenResult result = new GenResult();
			result.genKind = MonsterEnum.Kind.NONE;
			result.genCount = 0;
			result.genPoint = 0;
			
			info.gen(i, wave, ref result);
			
			for(int c = 0; c < result.genCount; ++c)
			{
				MonsterEnum.StatusRate rate = new MonsterEnum.StatusRate();
				rate.hp = 1 + calHP(wave);
				rate.atk = 1 + calAtk(wave);
				rate.exp = 1 + calExp(wave);
				rate.gold = 1 + calGold(wave);
				
				GameMap.pushMonster(result.genKind, rate);
				MonsterPoint -= result.genPoint;
			}
		}
	}
	
	/// <summary>
	/// Empties the budget and restarts every timer. Cool times go back to 0 as well, so a boss's
	/// 9999999 lasts only one wave.
	/// </summary>
	public void clear()
	{
		MonsterPoint = 0;
		for(int i = 0; i < genInfo.Length; ++i)
		{
			if(genInfo[i] == null) continue;
			genInfo[i].time = 0;
			genInfo[i].coolTime = 0;
		}
	}
	
	public float MonsterPoint {get;set;}
	
	/// <summary>
	/// Bonus multipliers added to 1 for every spawn of the wave. The base adds nothing.
	/// </summary>
	public virtual float calHP(int wave)
	{
		return 0;
	}
	
	public virtual float calExp(int wave)
	{
		return 0;
	}
	
	public virtual float calGold(int wave)
	{
		return 0;
	}
	
	public virtual float calAtk(int wave)
	{
		return 0;
	}
}
