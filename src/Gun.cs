using UnityEngine;
using System.Collections;

/// <summary>
/// Base for every gun. It fires one hitscan tracer per shot and reloads on its own once the
/// magazine is empty, showing the player's reload bar meanwhile.
/// </summary>
public class Gun : Weapon
{
    /// <summary>
    /// The muzzle. Rays and tracers start here.
    /// </summary>
    public GameObject point;
    /// <summary>
    /// Muzzle flash, replayed from frame 0 on every shot.
    /// </summary>
    public tk2dSpriteAnimator airEffect;

    /// <summary>
    /// Base reload time in seconds, shortened by the reload skill when a reload begins.
    /// </summary>
    protected float reloadTime;

    // 재장전 관련

    private bool isReloading = false;
    private float reloadElapsed;
    private float reloadTotal;
    private ReloadBar reloadBar;

    /// <summary>
    /// Not virtual: each gun hides it with its own Update that calls this one first.
    /// </summary>
    protected void Update()
    {
        if (GameMap.IsPause) return;

        if (!isReloading)
        {
            // An empty magazine starts a reload; the gun cannot fire until it ends.
            if (this.CurBullet <= 0)
            {
                beginReload();
            }
            return;
        }

        reloadElapsed += Time.deltaTime;

        if (reloadElapsed >= reloadTotal)
        {
            endReload();
        }
        else
        {
            reloadBar.gameObject.SetActive(true);
            reloadBar.set(reloadElapsed, reloadTotal);
        }
    }

    private void beginReload()
    {
        isReloading = true;
        reloadElapsed = 0;
        // With the reload skill maxed the time is halved, e.g. 2 s becomes 1 s.
        reloadTotal = PlayerData.AbilityDef.ReloadSkill(this.reloadTime);

        AudioManager.instance.reloadStart.Play();

        reloadBar = GameMap.Player.ReloadBar;
        reloadBar.gameObject.SetActive(true);
        reloadBar.set(0, reloadTotal);
    }

    private void endReload()
    {
        isReloading = false;
        reloadBar.gameObject.SetActive(false);

        this.CurBullet = this.MaxBullet;
        AudioManager.instance.reloadComplete.Play();
    }

    /// <summary>
    /// A gun removed or hidden in the middle of a reload hides the bar it was filling. The
    /// magazine stays empty, so the reload starts over when the gun is back.
    /// </summary>
    void OnDisable()
    {
        if (isReloading)
        {
            reloadBar.gameObject.SetActive(false);
        }
        isReloading = false;
    }

    protected void reduceBullet()
    {
        this.CurBullet = this.CurBullet - 1;
    }

    /// <summary>
    /// Fires one tracer. Returns 0 when the gun is not ready or is empty, and 1 (the recoil force)
    /// when it fired.
    /// </summary>
    override public float shot(float x, float y)
    {
        if (!this.IsShotable) return 0;
        this.resetShotTime();

        // 각도 계산
        float rebound = this.calShotRebound();

        // 다음 총알 세팅

        EffectPool pool = this.obtainEffect();

        pool.effect.transform.parent = point.transform;
        pool.effect.transform.localPosition = Vector3.zero;
        pool.effect.transform.localPosition += MathUtil.angleToPosition(rebound, 500);
        pool.effect.transform.localEulerAngles = new Vector3(0, 0, rebound);

        float length = 100;

        // 레이
        Vector3 dir = (pool.effect.transform.position + MathUtil.angleToPosition(rebound, 0.1f)) - point.transform.position;
        RaycastHit2D raycast = Physics2D.Raycast(point.transform.position, dir, 100, 1 << 10 | 1 << 0);

        Debug.DrawRay(point.transform.position, dir, Color.red);

        if (raycast.collider != null)
        {
            length = Vector3.Distance(point.transform.position, raycast.point);
            IMonster monster = raycast.transform.parent == null ? null : raycast.transform.parent.GetComponent(typeof(IMonster)) as IMonster;
            if (monster != null)
            {
                // ItemLevel is 1-based; level 1 reads the first entry.
                monster.damaged(raycast.collider, SimpleEnc.decInt(this.encAtks[this.Status.ItemLevel-1]), 0.1f);

                ParticleSystem blood = ParticlePool.obtain("Blood");
                blood.transform.position = raycast.point;
                blood.Play();
            }
        }

        // The tracer ends at the hit, 50 wide per unit of distance, and is left where it was fired.
        pool.effect.transform.localPosition = Vector3.zero;
        pool.effect.GetComponent<tk2dSlicedSprite>().dimensions = new Vector2(50 * length, 2);
        pool.effect.transform.parent = null;

        this.lookAtDir = dir.x;

        // 총구 화염 처리
        airEffect.SetFrame(0);
        airEffect.Play();

        this.audio.time = 0;
        this.audio.Play();

        // 탄약 감소 처리
        this.reduceBullet();

        this.StartCoroutine(
            shotAnimation(pool.effect));

        return 1;
    }

    /// <summary>
    /// The monster a ray from the muzzle at angle (degrees from +x) would hit within 100 units, or
    /// null when it would hit nothing or something that is not a monster.
    /// </summary>
    override public GameObject shotRayCast(float angle)
    {
        Vector2 dir = MathUtil.angleToPosition(angle, 1);
        RaycastHit2D raycast = Physics2D.Raycast(point.transform.position, dir, 100, 1 << 10 | 1 << 0);

        if (raycast.collider == null) return null;

        Transform parent = raycast.transform.parent;
        IMonster monster = parent == null ? null : parent.GetComponent(typeof(IMonster)) as IMonster;
        if (monster == null) return null;

        return parent.gameObject;
    }

    /// <summary>
    /// The tracer stays visible for 0.05 s, then goes back to the effect pool.
    /// </summary>
    override public IEnumerator shotAnimation(GameObject effect)
    {
        yield return new WaitForSeconds(0.05f);
        this.releaseEffect(effect);
    }
}
