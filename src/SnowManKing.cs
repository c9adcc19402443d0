/*
 * SnowMan boss with more hp, attack and rewards; with atk 50, the weapon hits for 100 and contact
 * for 37.5. It repeats the weapon wiring because its AwakePoolItem replaces SnowMan's.
 */
using UnityEngine;


public class SnowManKing : SnowMan
{
    public override void AwakePoolItem()
    {
        this.type = MonsterEnum.Type.Walk;
        this.kind = MonsterEnum.Kind.SnowManKing;
        this.speed = 3.5f;
        this.atk = 50;
        this.atkSpeed = 2f;
        this.atkRange = 5.5f;
        this.hp = 2000f;
        this.gold = 40;
        this.exp = 120;
        this.def = 25;
        this.weaponCollider.enabled = true;
        this.enableWeapon = false;
        if (this.weaponCollider.GetComponent<MonsterOnCollisionPlayer>() == null)
            this.weaponCollider.gameObject.AddComponent<MonsterOnCollisionPlayer>();
        this.weaponCollider.GetComponent<MonsterOnCollisionPlayer>().monster = this;
    }
}
