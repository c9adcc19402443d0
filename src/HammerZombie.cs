/*
 * A walking monster with a separate weapon collider for a hammer swing. attack plays "attack" with
 * movement locked and the weapon armed; its End handler plays "attackready", whose End handler
 * unlocks movement and returns to "walk". The weapon hits for twice atk once per arming, while
 * body contact deals atk at most once per atkBodySpeed seconds. Each handler removes itself, and
 * StartPoolItem removes both before spawning so no handler outlives a previous life.
 */
using Spine;
using System.Collections;
using UnityEngine;

public class HammerZombie : Zombie
{
    public Collider2D weaponCollider;

    /// <summary>
    /// Armed by attack; cleared after one weapon hit or when either swing animation ends.
    /// </summary>
    public bool enableWeapon;

    public override void AwakePoolItem()
    {
        this.type = MonsterEnum.Type.Walk;
        this.kind = MonsterEnum.Kind.HammerZombie;
        this.speed = 3.25f;
        this.atk = 20;
        this.atkSpeed = 2f;
        this.atkRange = 2.5f;
        this.hp = 300f;
        this.gold = 10;
        this.exp = 40;
        this.def = 20;
        this.weaponCollider.enabled = true;
        this.enableWeapon = false;
        // Adds the relay component only if it is missing and points it at this monster, as init
        // does for the head, body and armor colliders.
        if (this.weaponCollider.GetComponent<MonsterOnCollisionPlayer>() == null)
            this.weaponCollider.gameObject.AddComponent<MonsterOnCollisionPlayer>();
        this.weaponCollider.GetComponent<MonsterOnCollisionPlayer>().monster = this;
    }

    public override void StartPoolItem()
    {
        this.animation.state.End -= new AnimationState.StartEndDelegate(this.onCompleteAttack);
        this.animation.state.End -= new AnimationState.StartEndDelegate(this.onCompleteAttackReady);
        base.StartPoolItem();
        this.HPBar.transform.localPosition = new Vector3(0f, 3.25f, 0f);
    }

    public override void attack()
    {
        this.atkTime = 0f;
        this.animation.AnimationName = "attack";
        this.animation.loop = false;
        this.animation.Reset();
        this.animation.state.End += new AnimationState.StartEndDelegate(this.onCompleteAttack);
        this.enableWeapon = true;
        this.IsLockMove = true;
    }

    protected void onCompleteAttack(AnimationState state, int trackIndex)
    {
        this.animation.state.End -= new AnimationState.StartEndDelegate(this.onCompleteAttack);
        // Movement stays locked through the attackready animation.
        this.IsLockMove = true;
        this.enableWeapon = false;
        // A monster killed mid-swing stops here still locked; init clears the lock on its next
        // spawn.
        if (this.curHP <= 0f)
            return;

        this.animation.AnimationName = "attackready";
        this.animation.Reset();
        this.animation.state.End += new AnimationState.StartEndDelegate(this.onCompleteAttackReady);
        this.animation.loop = false;
    }

    private IEnumerator coEnableWeapon()
    {
        yield return new WaitForSeconds(0.1f);
        this.enableWeapon = true;
    }

    protected void onCompleteAttackReady(AnimationState state, int trackIndex)
    {
        this.animation.state.End -= new AnimationState.StartEndDelegate(this.onCompleteAttackReady);
        this.IsLockMove = false;
        this.enableWeapon = false;
        if (this.curHP <= 0f)
            return;

        this.animation.AnimationName = "walk";
        this.animation.loop = true;
        this.animation.Reset();
    }

    public override void die(Collider2D collider, float value)
    {
        // Turned off before release; AwakePoolItem enables it again.
        this.weaponCollider.enabled = false;
        base.die(collider, value);
    }

    public override void OnTriggerEnter2DEX(Collider2D other, string arg = null)
    {
        if (!other.tag.Equals("Player"))
            return;

        if (arg.Equals("Weapon"))
        {
            if (!this.enableWeapon)
                return;

            GameMap.Player.damaged(this.atk * 2);
            this.enableWeapon = false;
        }
        else
        {
            if (!(this.atkBodyTime >= this.atkBodySpeed))
                return;

            GameMap.Player.damaged(this.atk);
            this.atkBodyTime = 0f;
        }
    }
}
