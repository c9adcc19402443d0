using UnityEngine;

/// <summary>
/// shot is not overridden, so Gun's firing and return value apply to this gun.
/// </summary>
public class AWP : Gun
{
    private void Awake()
    {
        Type = Item.Type.W_AWP;
        this.Status = Item.getItem(Type);

        this.reset();
    }
    
    override public void reset()
    {
        if (this.encAtks == null)
        {
            // Damage per upgrade level, indexed by ItemLevel-1.
            this.encAtks = new int[this.Status.maxLevel];
            this.encAtks[0] = SimpleEnc.encInt(1200);
            this.encAtks[1] = SimpleEnc.encInt(1500);
            this.encAtks[2] = SimpleEnc.encInt(1850);
            this.encAtks[3] = SimpleEnc.encInt(2250);
            this.encAtks[4] = SimpleEnc.encInt(2650);
        }

        this.shotTime = 1.0f;
        this.rebound = 0.5f; // 약간의 랜덤

        // A 10-round magazine; one slow, accurate shot a second.
        this.MaxBullet = 10;
        this.reloadTime = 3;

        base.reset();
    }
}
