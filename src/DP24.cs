using UnityEngine;

/// <summary>
/// shot is not overridden, so Gun's firing and return value apply to this gun.
/// </summary>
public class DP24 : Gun
{
    private void Awake()
    {
        Type = Item.Type.W_DP24;
        this.Status = Item.getItem(Type);

        this.reset();
    }
    
    override public void reset()
    {
        if (this.encAtks == null)
        {
            // Damage per upgrade level, indexed by ItemLevel-1.
            this.encAtks = new int[this.Status.maxLevel];
            this.encAtks[0] = SimpleEnc.encInt(150);
            this.encAtks[1] = SimpleEnc.encInt(185);
            this.encAtks[2] = SimpleEnc.encInt(225);
            this.encAtks[3] = SimpleEnc.encInt(270);
            this.encAtks[4] = SimpleEnc.encInt(320);
        }

        this.shotTime = 0.06f;
        this.rebound = 1.5f; // 약간의 랜덤

        // A 60-round drum.
        this.MaxBullet = 60;
        this.reloadTime = 2.5f;

        base.reset();
    }
}
