using UnityEngine;


public class BlackBirdKing : BlackBird
{
    public override void AwakePoolItem()
    {
        this.type = MonsterEnum.Type.Fly;
        this.kind = MonsterEnum.Kind.BlackBirdKing;
        this.speed = 3.5f;
        this.atk = 30;
        this.atkSpeed = 1f;
        this.atkRange = 10f;
        this.gold = 28;
        this.hp = 1500f;
        this.exp = 110;
        this.def = 15;
        // This override replaces BlackBird's, so it repeats the handler unhook and the dive reset itself.
        this.animation.state.Complete -= new Spine.AnimationState.CompleteDelegate(this.onCompleteAttackReady);
        this.attacking = false;
    }
}
