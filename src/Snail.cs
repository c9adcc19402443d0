/*
 * A pooled walking monster built on Zombie: waking sets its fixed stats, and starting runs the
 * inherited init, then sets the HP bar's local height to 3.25.
 */
using UnityEngine;

public class Snail : Zombie
{
    public override void AwakePoolItem()
    {
        this.type = MonsterEnum.Type.Walk;
        this.kind = MonsterEnum.Kind.Snail;
        this.speed = 2.75f;
        this.atk = 25;
        this.atkSpeed = 1f;
        this.atkRange = 1f;
        this.hp = 500f;
        this.gold = 10;
        this.exp = 45;
        this.def = 18;
    }

    public override void StartPoolItem()
    {
        this.init();
        this.HPBar.transform.localPosition = new Vector3(0f, 3.25f, 0f);
    }
}
