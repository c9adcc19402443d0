/*
 * A ranged walker that attacks by locking its movement and playing a one-shot attack animation.
 * When that animation ends it unlocks and, if still alive, returns to walking and fires a pooled
 * FireBall from fireballPosition with 1.5 times its atk. Death drops gold, plays headshot sounds
 * and pays boosted gold on a headshot, and releases the object when the dead animation ends.
 */
using UnityEngine;

public class DarkMagician : Monster {
	
	public GameObject fireballPosition;
	
    public override void AwakePoolItem()
    {
        type = MonsterEnum.Type.Walk;
        kind = MonsterEnum.Kind.Zombie;
        speed = 2.5f;

        atk = 15;
        atkSpeed = 1f;
        atkRange = 9f;

        hp = 250f;

        gold = 10;
        exp = 35;

        def = 10;
    }
	
	public override void StartPoolItem ()
	{
		init ();
		
		HPBar.transform.localPosition	= new Vector3(0f, 3f, 0f);
	}
	
	public override void attack ()
	{
		atkTime		= 0f;
		
		animation.AnimationName		= "attack";
		animation.loop				= false;
		animation.Reset();
		animation.state.End 		+= onCompleteAttack;
		
		
		IsLockMove			= true;
	}
	
	protected void onCompleteAttack(Spine.AnimationState state, int trackIndex)
	{
		// The handler removes itself first, so it runs once per attack animation.
		animation.state.End 		-= onCompleteAttack;
		IsLockMove					= false;
		
		// A magician that died mid-cast neither fires nor goes back to walking, because curHP is
		// no longer above 0.
		if(curHP > 0) {
			animation.AnimationName		= "walk";
			animation.loop				= true;
			animation.Reset();

			GameObject obj				= ObjectPool.Obtain("FireBall");
			obj.transform.position		= fireballPosition.transform.position;
			FireBall fireBall			= obj.GetComponent<FireBall>();
			// dir is -1 when the y rotation is 0 and 1 otherwise.
			fireBall.dir				= transform.localEulerAngles.y == 0f ? -1 : 1;

			// With atk 15 the fireball deals 15 × 1.5 = 22.5.
			fireBall.setDamage(atk * 1.5f);
		}
	}
	
	public override void die (Collider2D collider, float value)
	{
		if(EnableCollider) {

			ObjectPool.Release(HPBar.gameObject);
			
			this.EnableCollider			= false;
			
			if(isHeadShot(collider)) {
				animation.AnimationName = "dead";
				AudioManager.instance.headShot.Play();
                AudioManager.instance.gore.Play();
                dropGold(1.5f * PlayerData.AbilityDef.HeadBonusGoldSkill());
			}
			else {
				animation.AnimationName =  "dead";
				dropGold(1);
			}
			
			animation.loop				= false;
			animation.Reset();
			animation.state.End 		+= dieAnimationComplete;
		}
	}
	
	protected void dieAnimationComplete(Spine.AnimationState state, int trackIndex)
	{
		animation.state.End 			-= dieAnimationComplete;
		
		ObjectPool.Release(gameObject);
	}
}
