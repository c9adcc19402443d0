using UnityEngine;

/// <summary>
/// shot is not overridden, so Gun's firing and return value apply to this gun.
/// </summary>
public class Bazooka : Gun
{
    private void Awake()
    {
        Type = Item.Type.W_BAZOOKA;
        this.Status = Item.getItem(Type);

        this.reset();
    }
    
    override public void reset()
    {
        if (this.encAtks == null)
        {
            // Damage per upgrade level, indexed by ItemLevel-1.
            this.encAtks = new int[this.Status.maxLevel];
            this.encAtks[0] = SimpleEnc.encInt(3000);
            this.encAtks[1] = SimpleEnc.encInt(3750);
            this.encAtks[2] = SimpleEnc.encInt(4500);
            this.encAtks[3] = SimpleEnc.encInt(5500);
            this.encAtks[4] = SimpleEnc.encInt(6500);
        }

        this.shotTime = 1.5f;
        this.rebound = 1f; // 약간의 랜덤

        // Five rockets a load.
        this.MaxBullet = 5;
        this.reloadTime = 3;

        base.reset();
    }
}
