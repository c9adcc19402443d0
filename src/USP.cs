/*
 * Configures a pistol with per-level attack values, fire delay, magazine, spread and reload time.
 * It overrides no firing method, so shots use the inherited shot unchanged.
 */
using UnityEngine;

public class USP : Gun
{
    private void Awake()
    {
        Type = Item.Type.W_USP;
        this.Status = Item.getItem(Type);

        this.reset();
    }
    
    override public void reset()
    {
        if (this.encAtks == null)
        {
            // Five entries are written, so Status.maxLevel must be at least 5.
            this.encAtks = new int[this.Status.maxLevel];
            this.encAtks[0] = SimpleEnc.encInt(20);
            this.encAtks[1] = SimpleEnc.encInt(25);
            this.encAtks[2] = SimpleEnc.encInt(30);
            this.encAtks[3] = SimpleEnc.encInt(35);
            this.encAtks[4] = SimpleEnc.encInt(40);
        }

        this.shotTime = 0.15f;
        this.MaxBullet = 12;
        this.rebound = 5f; // 약간의 랜덤

        this.reloadTime = 2;

        base.reset();
    }
}
