/*
 * Base walking monster. damaged doubles the damage on a head hit and divides it by three on an
 * armor hit before Monster applies it. die releases the HP bar, plays a headshot or death
 * animation, and drops gold. When that animation ends, the monster goes back to the object pool.
 */
using UnityEngine;
using System.Collections;

public class Zombie : Monster
{
	public Zombie()
	{
	}

	public override void AwakePoolItem ()
	{
		type = MonsterEnum.Type.Walk;
		kind = MonsterEnum.Kind.Zombie;
		
		speed = 2f;
		atk = 10;
		atkSpeed = 1;
		atkRange = 1;
		hp = 100;
		
		gold = 4;
		exp = 20;
		
		def = 5;
	}
	
	/// <summary>
	/// init() resets stats, colliders and the walk animation; then the HP bar is placed.
	/// </summary>
	public override void StartPoolItem ()
	{
		init();
		HPBar.transform.localPosition = new Vector3(0, 4.25f, 0);
		
	}
	
	public override float damaged (Collider2D collider, float value, float nockbackValue = 0.1f)
	{
		// Head is checked first, so a collider counting as both gets the double. For example, 30
		// damage becomes 60 on the head or 10 on armor.
		if(isHeadShot(collider))
		{
			return base.damaged (collider, value*2, nockbackValue);
		}
		else if(isArmorShot(collider))
		{
			return base.damaged (collider, value/3, nockbackValue);
		}
		return base.damaged (collider, value, nockbackValue);
	}
	
	public override void die (Collider2D collider, float value)
	{
		// Clearing EnableCollider here makes die run once, so repeated hits after death drop no
		// more gold.
		if(EnableCollider)
		{
			ObjectPool.Release(HPBar.gameObject);
			EnableCollider = false;

			if(isHeadShot(collider))
			{
				animation.AnimationName = "headshot";
				AudioManager.instance.headShot.Play();
				AudioManager.instance.gore.Play();
				// Headshots drop 1.5 times the normal gold, scaled by the head bonus skill.
				dropGold(1.5f * PlayerData.AbilityDef.HeadBonusGoldSkill());
			}
			else
			{
				animation.AnimationName = "dead";
				dropGold(1f);
			}
			animation.loop = false;
			animation.Reset();
			animation.state.End += dieAnimationComplete;
		}
	}
	
	protected void dieAnimationComplete (Spine.AnimationState state, int trackIndex) {
		// The handler removes itself so it fires once per death, even though the monster is reused
		// from the pool.
		animation.state.End -= dieAnimationComplete;
		StartCoroutine(coRelease());
	}
	
	protected virtual IEnumerator coRelease()
	{
		// Waits 0.05 seconds and one more frame before release.
		yield return new WaitForSeconds(0.05f);
		yield return null;
		ObjectPool.Release(this.gameObject);
	}
}
