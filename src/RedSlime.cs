/// <summary>
/// Stats for a weaker BlueSlime variant; only AwakePoolItem is replaced, so spawning and behavior
/// come from BlueSlime.
/// </summary>
public class RedSlime : BlueSlime
{
    public override void AwakePoolItem()
    {
        this.type = MonsterEnum.Type.Walk;
        this.kind = MonsterEnum.Kind.RedSlime;
        this.speed = 2f;
        this.atk = 7;
        this.atkSpeed = 1f;
        this.atkRange = 1f;
        this.hp = 60f;
        this.gold = 4;
        this.exp = 17;
        this.def = 1;
    }
}
