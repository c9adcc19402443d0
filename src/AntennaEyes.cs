/*
 * Sets stats for a walking Zombie variant: AwakePoolItem fills in the base numbers, and
 * StartPoolItem runs the inherited setup before lifting the HP bar 6 units above the pivot.
 */
using UnityEngine;


public class AntennaEyes : Zombie
{
    public override void AwakePoolItem()
    {
        this.type = MonsterEnum.Type.Walk;
        this.kind = MonsterEnum.Kind.AntennaEyes;
        this.speed = 4f;
        this.atk = 20;
        this.atkSpeed = 1f;
        this.atkRange = 1f;
        this.hp = 950f;
        this.gold = 17;
        this.exp = 65;
        this.def = 20;
    }

    public override void StartPoolItem()
    {
        base.StartPoolItem();
        this.HPBar.transform.localPosition = new Vector3(0f, 6f, 0f);
    }
}
