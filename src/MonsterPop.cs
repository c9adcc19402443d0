/*
 * Pops the next queued monster from GameMap at random intervals and spawns it from the pool at
 * this object's x position.
 */
using UnityEngine;

public class MonsterPop : MonoBehaviour {

	float curTime = 0;
	float nextGenTime = 0;
	
	public float delay;
	
	void Start()
	{
		
	}
	
	void Update ()
	{
		if(GameMap.IsPause)return;
		// Frames where this random call returns 0 are skipped entirely, so curTime does not
		// advance on them.
		if(MathUtil.random(0, 2) == 0) return;
		
		// With at most one monster left, the wait is cleared so the next counted frame spawns.
		if(GameMap.MonsterCount <= 1)
		{
			nextGenTime = 0;
		}
		
		curTime += Time.deltaTime;
		if(nextGenTime <= curTime)
		{
			curTime = 0;
			
			if(GameMap.IsSkipMode)
				nextGenTime = MathUtil.random(0.1f, 0.35f);
			else
				nextGenTime = MathUtil.random(0.15f, 0.6f);
			
			generateMonster(GameMap.popMonster());
		}
		
	}
	
	void generateMonster(MonsterEnum monster)
	{
		if(monster == null || monster.kind == MonsterEnum.Kind.NONE) return;
		
		GameObject go = ObjectPool.Obtain(monster.kind.ToString());
		
		// Parenting to the spawner first puts x at its origin while keeping the prefab's y.
		// Re-parenting to the map then keeps that world position.
		go.transform.parent = transform;
		go.transform.localPosition = new Vector3(0, go.transform.localPosition.y, 0);
		go.transform.parent = GameMap.instance.transform;
		
		Monster mon = go.GetComponent<Monster>();
		if(mon == null)
		{
			Debug.LogError(monster.kind.ToString()+" has not script!");
			return;
		}
		
		mon.BonusStatus = monster.status;
	}
}
