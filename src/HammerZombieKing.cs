/*
 * A tougher HammerZombie. AwakePoolItem restates every stat and the weapon collider wiring because
 * it replaces the parent's method rather than extending it, and it lowers the knockback field to
 * 0.05.
 */
using UnityEngine;

public class HammerZombieKing : HammerZombie
{
    public override void AwakePoolItem()
    {
        this.type = MonsterEnum.Type.Walk;
        this.kind = MonsterEnum.Kind.HammerZombieKing;
        this.speed = 2.5f;
        this.atk = 30;
        this.atkSpeed = 2f;
        this.atkRange = 2.5f;
        this.hp = 1100f;
        this.gold = 100;
        this.exp = 200;
        this.def = 35;
        this.nockbackValue = 0.05f;
        this.weaponCollider.enabled = true;
        this.enableWeapon = false;
        if (this.weaponCollider.GetComponent<MonsterOnCollisionPlayer>() == null)
            this.weaponCollider.gameObject.AddComponent<MonsterOnCollisionPlayer>();

        this.weaponCollider.GetComponent<MonsterOnCollisionPlayer>().monster = this;
    }

    public override void StartPoolItem()
    {
        // Here base is HammerZombie.StartPoolItem, which removes the same handlers and places the
        // bar the same way.
        this.animation.state.End -= new Spine.AnimationState.StartEndDelegate(this.onCompleteAttack);
        this.animation.state.End -= new Spine.AnimationState.StartEndDelegate(this.onCompleteAttackReady);
        base.StartPoolItem();
        this.HPBar.transform.localPosition = new Vector3(0f, 3.25f, 0f);
    }
}
