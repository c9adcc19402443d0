/*
 * A flying bat that hovers without gravity at a random height and attacks by swooping along a
 * LeanTween path down to y -6 and back up. Touching a Player-tagged collider deals atk whenever
 * atkBodyTime has reached atkBodySpeed, and headshots take double damage. Death cancels the swoop,
 * drops gold, flings the corpse under gravity and releases it after two seconds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DarkBat : Monster {
	
	public override void AwakePoolItem ()
	{
		type = MonsterEnum.Type.Fly;
		kind = MonsterEnum.Kind.DarkBat;
		speed = 3f;
		
		atk = 7;
		atkSpeed = 2f;
        atkRange = 10f;
		
		gold = 6;
        hp = 120f;

        exp = 30;
	}
	
	public override void StartPoolItem ()
	{
		init ();

        this.shadow.transform.localScale = Vector2.one * 2f;
		this.shadow.GetComponent<tk2dSprite>().color = new Color(1, 1, 1, 0.5f);

        // MathUtil.random(3, 4) picks the hover height; with gravity off the bat keeps that height
        // until a swoop or a death moves it.
        transform.localPosition         = new Vector3(0, MathUtil.random(3, 4), 0);
        UseGravity                      = false;
		this.EnableCollider				= true;
		
		animation.AnimationName			= "walk";
		animation.loop					= true;
		animation.Reset();

        velocityX = velocityY = 0;
	}
	
	public override void attack ()
	{
        // attackInProgress stays set for the whole swoop, until onAttackComplete.
        attackInProgress = true;

        // A y rotation of exactly 0 gives dir 1 and anything else gives -1; with dir 1, every
        // later path point lies at lower x.
        int dir = (transform.localEulerAngles.y == 0f ? 1 : -1);

        // Over 1.5 seconds the bat travels from y 4 above its current x to y 4 fourteen units
        // along, and the middle points at y -6 pull the path down.
        LeanTween.moveLocal(gameObject, 
                            new Vector3[] { new Vector3(transform.localPosition.x, 4), 
                                            new Vector3(transform.localPosition.x - 3f * dir, -6f), 
                                            new Vector3(transform.localPosition.x - 10f * dir, -6f), 
                                            new Vector3(transform.localPosition.x - 14 * dir, 4) }, 1.5f).setEase(LeanTweenType.easeInOutQuad).setOnComplete(onAttackComplete);
	}

    void onAttackComplete()
    {
        attackInProgress = false;

        // atkTime restarts from zero when the swoop ends, not when it began, and no vertical speed
        // carries over.
        atkTime = 0;
        velocityY = 0;
    }

    public override void OnTriggerEnter2DEX(Collider2D other, string arg = null)
    {
        if (other.tag.Equals("Player"))
        {
            // Returns without damage when the entering collider is one of this bat's own body
            // colliders.
            for (int i = 0; i < bodyCollider.Length; ++i )
            {
                if (other == bodyCollider[i])
                {
                    return;
                }    
            }

            if (atkBodyTime >= atkBodySpeed)
            {
                GameMap.Player.damaged(atk);
                atkBodyTime = 0;
            }
        }
    }

    public override float damaged(Collider2D collider, float value, float nockbackValue = 0.1F)
    {
        // A headshot of 30 counts as 60 before the base calculation.
        if (isHeadShot(collider)) {
            return base.damaged(collider, value * 2f, nockbackValue);
        }

        return base.damaged(collider, value, nockbackValue);
    }

    public override void die(Collider2D collider, float value)
    {
        if (EnableCollider)
        {
            // The corpse leaves the swoop's path, and the next use of the bat may swoop again.
            LeanTween.cancel(gameObject);
            attackInProgress = false;

            ObjectPool.Release(HPBar.gameObject);

            this.EnableBodyCollider = false;
            this.EnableHeadCollider = false;

            animation.AnimationName = "dead";

            if (isHeadShot(collider))
            {
                AudioManager.instance.headShot.Play();
                AudioManager.instance.gore.Play();
                dropGold(1.5f * PlayerData.AbilityDef.HeadBonusGoldSkill());
            }
            else
            {
                dropGold(1);
            }

            UseGravity = true;

            // With gravity back on, the corpse is tossed up at 10 and sideways at 4, toward +x
            // when the y rotation is 0.
            velocityX = 4 * (transform.localEulerAngles.y == 0f ? 1 : -1);
            velocityY = 10;

            animation.loop = false;
            animation.Reset();
            
            StartCoroutine(coDie(2f));
        }
    }

    IEnumerator coDie(float time)
    {
        yield return new WaitForSeconds(time);

        ObjectPool.Release(gameObject);
    }
}
