using UnityEngine;

/// <summary>
/// DarkMagician's projectile, taken from ObjectPool("FireBall"). It flies straight along x in dir,
/// hurts the player once on touch and goes back to the pool then, or once it passes a wall.
/// </summary>
public class FireBall : MonoBehaviour, IPoolItem {
	
	const float SPEED = 8f;
	
	/// <summary>
	/// -1 flies toward -x, 1 toward +x. Set by the caster after Obtain.
	/// </summary>
	public int dir = -1;
	
	private float damage;
	private bool isHit = false;
	
	// PoolItem Interface
	public virtual void AwakePoolItem ()
	{
		isHit = false;
		damage = 0;
	}
	
	public virtual void StartPoolItem ()
	{
	}
	
	public void setDamage(float damage)
	{
		this.damage = damage;
	}
	
	void Update ()
	{
		if(GameMap.IsPause || isHit)return;
		
		Vector3 pos = transform.position;
		pos.x += dir * SPEED * Time.deltaTime;
		transform.position = pos;
		
		// Past either wall it can no longer reach the player.
		if(pos.x > GameMap.RightWallX || pos.x < GameMap.LeftWallX)
		{
			release();
		}
	}
	
	void OnTriggerEnter2D(Collider2D other)
	{
		if(isHit)return;
		
		if(other.tag.Equals("Player"))
		{
			isHit = true;
			GameMap.Player.damaged(damage);
			release();
		}
	}
	
	void release()
	{
		isHit = true;
		ObjectPool.Release(gameObject);
	}
}
