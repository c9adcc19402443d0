/*
 * Configures a submachine gun with per-level attack values, fire delay, spread, magazine and
 * reload time. It fires through the base shot and returns 0.35 when IsShotable passed and 0
 * otherwise.
 */
using UnityEngine;

public class MP5 : Gun
{
    private void Awake()
    {
        Type = Item.Type.W_MP5;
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
            this.encAtks[1] = SimpleEnc.encInt(27);
            this.encAtks[2] = SimpleEnc.encInt(34);
            this.encAtks[3] = SimpleEnc.encInt(42);
            this.encAtks[4] = SimpleEnc.encInt(50);
        }

        this.atk = 2;

        this.shotTime = 0.075f;
        this.rebound = 2; // 약간의 랜덤

        this.MaxBullet = 30;
        this.reloadTime = 2;


        base.reset();
    }
    
    override public float shot(float x, float y)
    {
        if (!this.IsShotable) return 0;

        base.shot(x, y);

        return 0.35f;
    }
}
