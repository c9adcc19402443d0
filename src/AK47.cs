using UnityEngine;

/// <summary>
/// shot is not overridden, so Gun's firing and return value apply to this gun.
/// </summary>
public class AK47 : Gun
{
    private void Awake()
    {
        Type = Item.Type.W_AK47;
        this.Status = Item.getItem(Type);

        this.reset();
    }
    
    override public void reset()
    {
        if (this.encAtks == null)
        {
            // Damage per upgrade level, indexed by ItemLevel-1.
            this.encAtks = new int[this.Status.maxLevel];
            this.encAtks[0] = SimpleEnc.encInt(75);
            this.encAtks[1] = SimpleEnc.encInt(90);
            this.encAtks[2] = SimpleEnc.encInt(108);
            this.encAtks[3] = SimpleEnc.encInt(128);
            this.encAtks[4] = SimpleEnc.encInt(150);
        }

        this.shotTime = 0.1f;
        this.rebound = 2.5f; // 약간의 랜덤

        // A 30-round magazine.
        this.MaxBullet = 30;
        this.reloadTime = 2;

        base.reset();
    }
}
