/*
 * A walking Zombie variant whose spawn calls Monster.init directly rather than base.StartPoolItem,
 * then lifts the HP bar to 3.25 units.
 */
using UnityEngine;

public class FlyingCrab : Zombie
{
    public override void AwakePoolItem()
    {
        this.type = MonsterEnum.Type.Walk;
        this.kind = MonsterEnum.Kind.FlyingCrab;
        this.speed = 3f;
        this.atk = 20;
        this.atkSpeed = 1f;
        this.atkRange = 1f;
        this.hp = 350f;
        this.gold = 8;
        this.exp = 40;
        this.def = 15;
    }

    public override void StartPoolItem()
    {
        this.init();
        this.HPBar.transform.localPosition = new Vector3(0f, 3.25f, 0f);
    }
}
