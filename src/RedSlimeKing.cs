/*
 * Boss version of RedSlime with more hp, attack, defense and rewards, and the knockback field
 * lowered to 0.05 from its 0.1 default.
 */
using UnityEngine;


public class RedSlimeKing : RedSlime
{
    public override void AwakePoolItem()
    {
        this.type = MonsterEnum.Type.Walk;
        this.kind = MonsterEnum.Kind.RedSlimeKing;
        this.speed = 2f;
        this.atk = 10;
        this.atkSpeed = 1f;
        this.atkRange = 1f;
        this.hp = 550f;
        this.gold = 18;
        this.exp = 100;
        this.def = 8;
        this.nockbackValue = 0.05f;
    }
}
