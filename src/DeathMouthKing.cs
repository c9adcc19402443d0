/*
 * Replaces the DeathMouth stats and spawn setup for a floating boss. StartPoolItem runs
 * Monster.init, turns gravity off and starts two endless ping-pong tweens: one bobs the body and
 * one squashes the mouth sprite.
 */
using UnityEngine;

public class DeathMouthKing : DeathMouth
{
    public override void AwakePoolItem()
    {
        this.type = MonsterEnum.Type.Fly;
        this.kind = MonsterEnum.Kind.DeathMouthKing;
        this.speed = 3f;
        this.atk = 20;
        this.atkSpeed = 1f;
        this.atkRange = 1f;
        this.hp = 800f;
        this.gold = 50;
        this.exp = 150;
        this.def = 25;
        this.nockbackValue = 0.05f;
    }

    public override void StartPoolItem()
    {
        this.init();
        this.HPBar.transform.localPosition = new Vector3(0f, 2.5f, 0f);
        base.gameObject.transform.localPosition = new Vector3(0f, -3f, 0f);
        this.spriteMouth.transform.localScale = Vector3.one;
        this.UseGravity = false;
        this.velocityX = this.velocityY = 0f;
        this.EnableCollider = true;
        // Cancelling first keeps tweens from a previous spawn from stacking with the new loops.
        LeanTween.cancel(base.gameObject);
        LeanTween.cancel(this.spriteMouth);
        // Moves between local y -3 and -2, taking 1 s each way.
        LeanTween.moveLocalY(base.gameObject, -2f, 1f).setEase(LeanTweenType.easeInOutQuad).setLoopPingPong();
        LeanTween.scaleY(this.spriteMouth, 0.01f, 0.5f).setEase(LeanTweenType.easeInOutQuad).setLoopPingPong();
    }
}
