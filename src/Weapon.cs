/*
 * Holds a gun's shared state: fire timing, the encoded attack table, spread, a pool of reusable
 * shot effects, and ammunition counts kept as underscore-wrapped strings. FixedUpdate grows
 * afterShotTime and resetShotTime zeroes it; IsShotable compares it with shotTime and also needs
 * ammunition left. reset restores saved ammunition from PlayerData, and each CurBullet write saves
 * it back, keyed by Type.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Weapon : MonoBehaviour, IWeapon
{
    #region privates
    
    // 총 기본 스펙 변수들

    protected float shotTime; // 실 발사가 가능한 시간. 총의 딜레이.
    protected int[] encAtks; // 기본 총의 공격력. 예를 들어 MP5 = 20
    protected int atk;
    protected float rebound; // 반동.
    protected float intersection;
    
    // 발사 관련

    protected float afterShotTime;

    public GameObject effectObject;
    public List<EffectPool> effectPool = new List<EffectPool>();
    #endregion

    /// <summary>
    /// Counts fixed-step time, so shot readiness advances with physics steps rather than rendered
    /// frames.
    /// </summary>
    void FixedUpdate()
    {
        this.afterShotTime += Time.fixedDeltaTime;
    }

    public virtual void reset()
    {
        if (PlayerData.getWeaponStatus((int)this.Type) != null)
        {
            this.CurBullet = int.Parse(PlayerData.getWeaponStatus((int)this.Type));
            // A saved negative count falls back to a full magazine, so MaxBullet must be set
            // before this runs.
            if (CurBullet < 0) CurBullet = this.MaxBullet;
        }
        else
        {
            this.CurBullet = this.MaxBullet;
        }
        this.resetShotTime();
    }

    protected virtual void resetShotTime()
    {
        this.afterShotTime = 0;
    }
    
    /// <summary>
    /// Returns the first entry not in use, reactivated and marked used; otherwise it adds a fresh
    /// copy of effectObject, already marked used by EffectPool's default.
    /// </summary>
    protected EffectPool obtainEffect()
    {
        for (int i = 0; i < effectPool.Count; i++)
        {
            if (!effectPool[i].isUsing)
            {
                effectPool[i].effect.SetActive(true);
                effectPool[i].isUsing = true;
                return effectPool[i];
            }
        }
        EffectPool pool = new EffectPool();
        pool.effect = Instantiate(this.effectObject) as GameObject;

        effectPool.Add(pool);
        return pool;
    }

    /// <summary>
    /// This frees and hides every entry holding effect.
    /// </summary>
    protected void releaseEffect(GameObject effect)
    {
        for (int i = 0; i < effectPool.Count; i++)
        {
            if (effectPool[i].effect == effect)
            {
                effectPool[i].isUsing = false;
                effect.gameObject.SetActive(false);
            }
        }
    }

    virtual public float shot(float x, float y)
    {
        return 0;
    }

    virtual public GameObject shotRayCast(float angle)
    {
        return null;
    }

    virtual public IEnumerator shotAnimation(GameObject effect)
    {
        yield return null;
    }

    public bool IsShotable
    {
        get
        {
            // Both must hold: afterShotTime strictly above shotTime, and at least one round left.
            return afterShotTime > shotTime && this.CurBullet > 0;
        }
        set
        {
            
        }
    }

    #region IWeapon

    // 기본 정의

    public float X
    {
        get
        {
            return transform.position.x;
        }
        set
        {

        }
    }

    public float Y
    {
        get
        {
            return transform.position.y;
        }
        set
        {

        }
    }

    public Item.Type Type
    {
        get;
        set;
    }

    public Item.status Status
    {
        get;
        set;
    }

    // 최대 총알 Obfuscated

    private string maxBullet = "0";
    public int MaxBullet
    {
        get
        {
            return int.Parse(maxBullet.Replace("_", ""));
        }
        set
        {
            maxBullet = "__" + value + "__";
        }
    }

    private string curBullet = "0";
    /// <summary>
    /// The setter also saves the value to PlayerData under Type, which reset reads back.
    /// </summary>
    public int CurBullet
    {
        get
        {
            return int.Parse(curBullet.Replace("_", ""));
        }
        set
        {
            curBullet = "__" + value + "__";
            PlayerData.setWeaponStatus((int)this.Type, value.ToString());
        }
    }
    

    virtual protected float calShotRebound()
    {
        // Spread is centred on zero: if AimSkill gives 2, the angle is drawn between -1 and 1; a
        // non-positive result gives no spread.
        float reb = PlayerData.AbilityDef.AimSkill(rebound);
        if (reb <= 0) return 0;

        return MathUtil.random(-reb/2, reb/2);
    }

    public float lookAtDir
    {
        get;
        set;
    }

    #endregion

    public class EffectPool
    {
        public GameObject effect;
        /// <summary>
        /// Defaults to true so an entry counts as taken from the moment obtainEffect creates it.
        /// </summary>
        public bool isUsing = true;
    }
}
