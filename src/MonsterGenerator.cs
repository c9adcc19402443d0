/*
 * Picks the spawn table for GameMap.World in Awake and initializes it. On each unpaused frame it
 * passes the current wave to that table's GenUpdate.
 */
using UnityEngine;

public class MonsterGenerator : MonoBehaviour
{
	IMonsterGenInfo monsterGenInfo;
	
	void Awake ()
	{
		switch(GameMap.World)
		{
		case 0: monsterGenInfo = new MonsterGenInfo_0();break;
		case 1: monsterGenInfo = new MonsterGenInfo_1();break;
		case 2: monsterGenInfo = new MonsterGenInfo_2();break;
		case 3: monsterGenInfo = new MonsterGenInfo_3();break;
		}
		
		monsterGenInfo.init();
	}
	
	void Update ()
	{
		if(GameMap.IsPause)return;
		monsterGenInfo.GenUpdate(GameMap.Wave);
	}
	
	public void clear()
	{
		if(monsterGenInfo != null)
			monsterGenInfo.clear();
	}
	
	public IMonsterGenInfo Info
	{
		get
		{
			return monsterGenInfo;
		}
	}
	
	public static int waveToMonsterPoint( int wave )
	{
		// Example: wave 5 gives (0+1)*10+5 = 15, and wave 25 gives (1+1)*15+25 = 55.
		int incVal = wave <=5? 10 : 15;
		return (((wave/20)+1)* incVal)+ wave;
	}
}
