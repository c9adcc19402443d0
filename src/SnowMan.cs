/*
 * A HammerZombie with longer reach, more hp and a higher HP bar; it keeps the parent's swing
 * sequence but changes contact damage.
 */
using System;
using UnityEngine;


public class SnowMan : HammerZombie
{
    public override void AwakePoolItem()
    {
        this.type = MonsterEnum.Type.Walk;
        this.kind = MonsterEnum.Kind.SnowMan;
        this.speed = 3.5f;
        this.atk = 40;
        this.atkSpeed = 2f;
        this.atkRange = 5.5f;
        this.hp = 1100f;
        this.gold = 20;
        this.exp = 85;
        this.def = 25;
        // AwakePoolItem replaces the parent's, so the weapon collider wiring is repeated here.
        this.weaponCollider.enabled = true;
        this.enableWeapon = false;
        if (this.weaponCollider.GetComponent<MonsterOnCollisionPlayer>() == null)
            this.weaponCollider.gameObject.AddComponent<MonsterOnCollisionPlayer>();
        this.weaponCollider.GetComponent<MonsterOnCollisionPlayer>().monster = this;
    }

    public override void StartPoolItem()
    {
        base.StartPoolItem();
        this.HPBar.transform.localPosition = new Vector3(0f, 8f, 0f);
    }

    public override void OnTriggerEnter2DEX(Collider2D other, string arg = null)
    {
        if (!other.tag.Equals("Player"))
            return;

        if (arg.Equals("Weapon"))
        {
            if (!this.enableWeapon)
                return;

            // A weapon hit deals twice atk, 80 at base rates, once per armed swing.
            GameMap.Player.damaged(this.atk * 2);
            this.enableWeapon = false;
        }
        else
        {
            if (!(this.atkBodyTime >= this.atkBodySpeed))
                return;

            // Body contact deals three quarters of atk, 30 at base rates, at most once per
            // atkBodySpeed seconds.
            GameMap.Player.damaged(this.atk * 0.75f);
            this.atkBodyTime = 0f;
        }
    }
}
