/*
 * Shotgun variant of M3 that fills its own attack table before chaining to M3's reset. Its ready
 * sound plays on the next frame instead of after 0.5s, and firing uses M3's shot.
 */
using UnityEngine;
using System.Collections;

public class XM1014 : M3
{
    private void Awake()
    {
        Type = Item.Type.W_XM1014;
        this.Status = Item.getItem(Type);
        
        this.reset();
    }

    override public void reset()
    {
        if (this.encAtks == null)
        {
            // Filled before base.reset, so M3's null check skips M3's table and these values stay
            // in place.
            this.encAtks = new int[this.Status.maxLevel];
            this.encAtks[0] = SimpleEnc.encInt(60);
            this.encAtks[1] = SimpleEnc.encInt(80);
            this.encAtks[2] = SimpleEnc.encInt(100);
            this.encAtks[3] = SimpleEnc.encInt(120);
            this.encAtks[4] = SimpleEnc.encInt(150);
        }

        this.atk = 2;
        this.afterShotTime = this.shotTime = 0.4f;
        
        this.rebound = 2f; // 약간의 랜덤
        
        this.intersection = 11;

        this.reducePercent = 0.9f;
        this.MaxBullet = 7;
        this.reloadTime = 2;


        base.reset();
    }

    override protected IEnumerator coShotReady()
    {
        yield return null;
        this.shotReadyAduio.time = 0;
        this.shotReadyAduio.Play();
    }
}
