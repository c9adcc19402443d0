using UnityEngine;

/// <summary>
/// shot is not overridden, so Gun's firing and return value apply to this gun.
/// </summary>
public class DesertEagle : Gun
{
    private void Awake()
    {
        Type = Item.Type.W_DESERTEAGLE;
        this.Status = Item.getItem(Type);

        this.reset();
    }
    
    override public void reset()
    {
        if (this.encAtks == null)
        {
            // Damage per upgrade level, indexed by ItemLevel-1.
            this.encAtks = new int[this.Status.maxLevel];
            this.encAtks[0] = SimpleEnc.encInt(80);
            this.encAtks[1] = SimpleEnc.encInt(104);
            this.encAtks[2] = SimpleEnc.encInt(130);
            this.encAtks[3] = SimpleEnc.encInt(150);
            this.encAtks[4] = SimpleEnc.encInt(180);
        }

        this.shotTime = 0.3f;
        this.rebound = 4f; // 약간의 랜덤

        // A 7-round magazine of heavy pistol rounds.
        this.MaxBullet = 7;
        this.reloadTime = 1.5f;

        base.reset();
    }
}
