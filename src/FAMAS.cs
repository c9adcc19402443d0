using UnityEngine;

/// <summary>
/// shot is not overridden, so Gun's firing and return value apply to this gun.
/// </summary>
public class FAMAS : Gun
{
    private void Awake()
    {
        Type = Item.Type.W_FAMAS;
        this.Status = Item.getItem(Type);

        this.reset();
    }
    
    override public void reset()
    {
        if (this.encAtks == null)
        {
            // Damage per upgrade level, indexed by ItemLevel-1.
            this.encAtks = new int[this.Status.maxLevel];
            this.encAtks[0] = SimpleEnc.encInt(38);
            this.encAtks[1] = SimpleEnc.encInt(50);
            this.encAtks[2] = SimpleEnc.encInt(61);
            this.encAtks[3] = SimpleEnc.encInt(72);
            this.encAtks[4] = SimpleEnc.encInt(86);
        }

        this.shotTime = 0.08f;
        this.rebound = 1.5f; // 약간의 랜덤

        // A 25-round magazine.
        this.MaxBullet = 25;
        this.reloadTime = 2;

        base.reset();
    }
}
