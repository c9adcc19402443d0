/*
 * A stronger AntennaEyes that replaces only AwakePoolItem, roughly doubling hp and raising
 * rewards; spawning and the 6-unit HP bar placement are inherited.
 */
using UnityEngine;

public class AntennaEyesKing : AntennaEyes
{
    public override void AwakePoolItem()
    {
        this.type = MonsterEnum.Type.Walk;
        this.kind = MonsterEnum.Kind.AntennaEyesKing;
        this.speed = 4f;
        this.atk = 20;
        this.atkSpeed = 1f;
        this.atkRange = 1f;
        this.hp = 1800f;
        this.gold = 35;
        this.exp = 100;
        this.def = 20;
    }
}
