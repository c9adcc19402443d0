/*
 * Configures a submachine gun with per-level attack values, fire delay, a wider spread, magazine
 * and reload time. It fires through the base shot.
 */
using UnityEngine;

public class UMP45 : Gun
{
    private void Awake()
    {
        Type = Item.Type.W_UMP45;
        this.Status = Item.getItem(Type);
        
        this.reset();
    }

    override public void reset()
    {
        if (this.encAtks == null)
        {
            // Five entries are written, so Status.maxLevel must be at least 5 or the assignments
            // throw.
            this.encAtks = new int[this.Status.maxLevel];
            this.encAtks[0] = SimpleEnc.encInt(35);
            this.encAtks[1] = SimpleEnc.encInt(45);
            this.encAtks[2] = SimpleEnc.encInt(55);
            this.encAtks[3] = SimpleEnc.encInt(65);
            this.encAtks[4] = SimpleEnc.encInt(80);
        }

        this.atk = 2;

        this.shotTime = 0.085f;
        this.reloadTime = 2;

        this.rebound = 3f; // 약간의 랜덤

        this.MaxBullet = 30;
        this.reloadTime = 2;

        base.reset();
    }
    
    override public float shot(float x, float y)
    {
        if (!this.IsShotable) return 0;

        // The result of base.shot is discarded; callers get 0.5 whenever IsShotable passed and 0
        // otherwise.
        base.shot(x, y);

        return 0.5f;
    }
}
