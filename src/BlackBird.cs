/*
 * A flying monster that dives at the player from above. Update waits out the attack cooldown,
 * casts a ray straight down, and starts an attack when the player is below. The attack is a
 * callback chain: the attack animation completes, the bird tweens down, flips, and tweens back to
 * the height saved at spawn. The attacking flag blocks movement and new attacks until that chain
 * ends.
 */
using Spine;
using UnityEngine;


public class BlackBird : DarkBat
{
    /// <summary>
    /// Local y captured at spawn; the return tween of each dive targets it.
    /// </summary>
    protected float originY;

    /// <summary>
    /// True from attack until onCompleteAttack finishes the dive.
    /// </summary>
    protected bool attacking;

    public override void AwakePoolItem()
    {
        this.type = MonsterEnum.Type.Fly;
        this.kind = MonsterEnum.Kind.BlackBird;
        this.speed = 4.25f;
        this.atk = 25;
        this.atkSpeed = 1f;
        this.atkRange = 10f;
        this.gold = 13;
        this.hp = 750f;
        this.exp = 75;
        this.def = 12;
        // Drops a Complete handler left by an interrupted dive, so a reused bird does not start
        // diving when its first animation completes.
        this.animation.state.Complete -= new AnimationState.CompleteDelegate(this.onCompleteAttackReady);
        this.attacking = false;
    }

    public override void StartPoolItem()
    {
        base.StartPoolItem();
        this.originY = base.transform.localPosition.y;
        base.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
        this.HPBar.transform.localPosition = new Vector3(0f, 3f, 0f);
    }

    protected override void Update()
    {
        if (GameMap.IsPause)
            return;

        this.atkTime += Time.deltaTime;
        this.atkBodyTime += Time.deltaTime;
        var startedAttack = false;
        if (this.atkTime >= this.atkSpeed && !this.attacking)
        {
            // The target test is this 20-unit ray against layer 8, not the atkRange distance that
            // Monster.Update uses.
            var rayInfo = Physics2D.Raycast(base.transform.position, -Vector2.up, 20f, 1 << 8);
            if (rayInfo.collider != null && rayInfo.collider.tag.Equals("Player") && this.curHP > 0f)
            {
                this.attack();
                startedAttack = true;
            }
        }
        // On the frame an attack begins, startedAttack keeps the bird from also moving.
        if (!startedAttack && !this.attacking && this.EnableCollider && !this.IsLockMove)
            this.move();
    }

    public override void attack()
    {
        if (this.attacking)
            return;

        this.attacking = true;
        this.animation.AnimationName = "attack";
        this.animation.loop = false;
        this.animation.Reset();
        this.animation.state.Complete += new AnimationState.CompleteDelegate(this.onCompleteAttackReady);
    }

    protected void onCompleteAttackReady(AnimationState state, int trackIndex, int loopCount)
    {
        this.animation.state.Complete -= new AnimationState.CompleteDelegate(this.onCompleteAttackReady);
        // Dives to local y -4.5 over 0.5 s, then chains into onAttackBack.
        LeanTween.moveLocalY(base.gameObject, -4.5f, 0.5f).setEase(LeanTweenType.easeOutQuad).setOnComplete(
            new System.Action(this.onAttackBack));
    }

    private void onAttackBack()
    {
        // Rotated 180 degrees about z for the climb back.
        base.transform.localEulerAngles = new Vector3(0f, 0f, -180f);
        LeanTween.moveLocalY(base.gameObject, this.originY, 0.5f).setEase(LeanTweenType.easeInOutQuad).setOnComplete(
            new System.Action(this.onCompleteAttack));
    }

    private void onCompleteAttack()
    {
        base.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
        // The cooldown restarts here, so the next dive waits a full atkSpeed after the bird is
        // back up, not after the previous dive started.
        this.attacking = false;
        this.atkTime = 0f;
        this.velocityY = 0f;
        this.animation.AnimationName = "walk";
        this.animation.loop = true;
        this.animation.Reset();
    }
}
