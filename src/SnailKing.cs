using UnityEngine;

public class SnailKing : Snail
{
    public override void AwakePoolItem()
    {
        this.type = MonsterEnum.Type.Walk;
        this.kind = MonsterEnum.Kind.SnailKing;
        this.speed = 2.8f;
        this.atk = 30;
        this.atkSpeed = 1f;
        this.atkRange = 1f;
        this.hp = 1100f;
        this.gold = 30;
        this.exp = 70;
        this.def = 20;
    }

    /// <summary>
    /// Same setup as Snail. Only the stats differ, such as HP 1100 instead of 500.
    /// </summary>
    public override void StartPoolItem()
    {
        this.init();
        this.HPBar.transform.localPosition = new Vector3(0f, 3.25f, 0f);
    }
}
