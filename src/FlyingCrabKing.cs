/*
 * A stronger FlyingCrab with more hp, attack and rewards; its StartPoolItem repeats the parent's
 * body, init followed by the HP bar at 3.25.
 */
using UnityEngine;

public class FlyingCrabKing : FlyingCrab
{
    public override void AwakePoolItem()
    {
        this.type = MonsterEnum.Type.Walk;
        this.kind = MonsterEnum.Kind.FlyingCrabKing;
        this.speed = 3.1f;
        this.atk = 25;
        this.atkSpeed = 1f;
        this.atkRange = 1f;
        this.hp = 800f;
        this.gold = 25;
        this.exp = 60;
        this.def = 15;
    }

    public override void StartPoolItem()
    {
        this.init();
        this.HPBar.transform.localPosition = new Vector3(0f, 3.25f, 0f);
    }
}
