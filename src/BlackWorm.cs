/*
 * A walking monster whose stats are set when the pool first builds it. Each reuse restores its HP
 * bar, colliders and looping walk animation. A death drops gold and plays the dead animation once,
 * and the end of that animation returns the object to the pool.
 */
using UnityEngine;

public class BlackWorm : Monster {

	public override void AwakePoolItem ()
	{
        type = MonsterEnum.Type.Walk;
        kind = MonsterEnum.Kind.BlackWorm;
        speed = 2.5f;

        atk = 10;
        atkSpeed = 1f;
        atkRange = 1f;

		hp = 350f;

        gold = 10;
        exp = 40;

        def = 20;
	}
	
	public override void StartPoolItem ()
	{
		init ();
		
		HPBar.transform.localPosition = new Vector3(0f, 1.5f, 0f);
	
		this.EnableCollider = true;
		
		animation.AnimationName		= "walk";
		animation.loop				= true;
		animation.Reset();
	}

	public override void die (Collider2D collider, float value)
	{
		if(EnableCollider) {
			
			ObjectPool.Release(HPBar.gameObject);
			
			this.EnableBodyCollider		= false;
			this.EnableHeadCollider		= false;
			
			animation.AnimationName 	= "dead";
			dropGold(1);
			
			animation.loop				= false;
			animation.Reset();
			animation.state.End 		+= dieAnimationComplete;
		}
	}

	/// <summary>
	/// Removes itself before releasing, so later End events on a reused worm do not call it again.
	/// </summary>
	protected void dieAnimationComplete(Spine.AnimationState state, int trackIndex)
	{
		animation.state.End 		-= dieAnimationComplete;
		
		ObjectPool.Release(gameObject);
	}
}
