/*
 * A floating monster that resets its position, scale and velocity on each reuse, turns gravity off
 * and starts ping-pong tweens. Its body bobs between y -3 and -2, and when spriteMouth is set the
 * mouth squashes to 0.01 of its height. Death cancels both tweens, lets it fall under gravity with
 * a random sideways velocity, drops gold (more on a headshot) and releases it after one second.
 */
using UnityEngine;
using System.Collections;

public class DeathMouth : Zombie {

    public GameObject spriteObject;
	public GameObject spriteMouth;

	public override void AwakePoolItem ()
	{
		type = MonsterEnum.Type.Fly;
        kind = MonsterEnum.Kind.DeathMouth;
		speed = 2.5f;

        atk = 15;
        atkSpeed = 1f;
        atkRange = 1f;

        hp = 180f;

        gold = 6;
        exp = 30;

        def = 10;
	}
	
	public override void StartPoolItem ()
	{
		init ();

		HPBar.transform.localPosition	= new Vector3(0f, 2.5f, 0f);

		gameObject.transform.localPosition 	= new Vector3(0f, -3f, 0f);
		gameObject.transform.localScale = Vector3.one;

		if(spriteMouth != null) {
			spriteMouth.transform.localScale = Vector3.one;
		}

        UseGravity						= false;
		velocityX		= 0;
		velocityY		= 0;

		this.EnableCollider				= true;
		
		// Tweens left over from a previous use are cancelled before new ones start, so a reused
		// object runs a single bob tween and a single mouth tween.
		LeanTween.cancel(gameObject);
		if(spriteMouth != null) {
			LeanTween.cancel(spriteMouth);
		}
		
        LeanTween.moveLocalY(gameObject, -2f, 1).setEase(LeanTweenType.easeInOutQuad).setLoopPingPong();
		if(spriteMouth != null) {
			LeanTween.scaleY(spriteMouth, 0.01f, 0.5f).setEase(LeanTweenType.easeInOutQuad).setLoopPingPong();
		}
	}

	public override void die (Collider2D collider, float value)
	{
		if(EnableCollider) {
			ObjectPool.Release(HPBar.gameObject);

            EnableCollider				= false;

			LeanTween.cancel(gameObject);
            if (spriteMouth != null)
            {
                LeanTween.cancel(spriteMouth);
            }

			velocityX = MathUtil.random(-3, 3);
            UseGravity = true;

			if(isHeadShot(collider)) {
				UseGravity = true;

				AudioManager.instance.headShot.Play();
				AudioManager.instance.gore.Play();
                dropGold(1.5f * PlayerData.AbilityDef.HeadBonusGoldSkill());
			}
			else {
				UseGravity = true;

				dropGold(1);
			}

            StartCoroutine(coDie(1f));
		}
	}

    IEnumerator coDie(float time)
    {
        yield return new WaitForSeconds(time);

        ObjectPool.Release(gameObject);
    }
}
