/*
 * A crawling zombie that can lose its head. Awake records the head sprite's starting local
 * position, and each reuse puts the head back there, hidden. A headshot death shows the head,
 * throws it with gravity and a random velocity, pays boosted gold and releases the object after
 * two seconds. Any other death plays the dead animation, drops normal gold and hooks the end of
 * that animation.
 */
using UnityEngine;
using System.Collections;

public class CrawlZombie : Zombie {

    public tk2dSprite headSprite;
    private Vector3 headPosition;

    void Awake()
    {
        // Recorded while the head still sits where it starts, before any headshot has moved it.
        headPosition = headSprite.transform.localPosition;
    }

    public override void AwakePoolItem()
    {
        type = MonsterEnum.Type.Walk;
        kind = MonsterEnum.Kind.Zombie;
        speed = 2.2f;

        atk = 15;
        atkSpeed = 1f;
        atkRange = 1f;

        hp = 180f;

        gold = 6;
        exp = 35;

        def = 1;
    }

	public override void StartPoolItem ()
	{
		init ();

		HPBar.transform.localPosition	= new Vector3(0f, 3.25f, 0f);

		this.EnableCollider				= true;

		// A head thrown by the last headshot goes back on, hidden, where it started.
		headSprite.gameObject.SetActive(false);
		headSprite.transform.localPosition	= headPosition;
		
		animation.AnimationName			= "walk";
		animation.loop					= true;
		animation.Reset();
	}

	public override void die (Collider2D collider, float value)
	{
		if(EnableBodyCollider)
		{
			ObjectPool.Release(HPBar.gameObject);

            EnableCollider = false;

			if(isHeadShot(collider)) {
				animation.AnimationName = "headshot";
				AudioManager.instance.headShot.Play();
                headSprite.gameObject.SetActive(true);
                headSprite.rigidbody2D.gravityScale = 2f;
                // x lies between 1 and 5 and y between 8 and 15, so the head always flies upward
                // and toward positive world x.
                headSprite.rigidbody2D.velocity = new Vector2(Random.Range(1f, 5f), Random.Range(8f, 15f));
				
                dropGold(1.5f * PlayerData.AbilityDef.HeadBonusGoldSkill());
                StartCoroutine(coHeadShot(value));
			}
			else {
				animation.AnimationName	= "dead";
                dropGold(1);
                animation.state.End += dieAnimationComplete;
			}

            animation.loop = false;
            animation.Reset();
		}
	}

    IEnumerator coHeadShot(float value)
    {
        yield return new WaitForSeconds(2f);

        ObjectPool.Release(gameObject);
    }
}
