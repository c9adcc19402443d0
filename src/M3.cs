/*
 * Fires a three-pellet spread with distance falloff. Each allowed shot casts three rays capped at
 * intersection units, damages the first monster each ray hits and draws a pooled tracer per
 * pellet. Damage is full up to half the range, then drops linearly by up to reducePercent at full
 * range. After the shot, a coroutine plays the ready sound after a delay that subclasses can
 * change by overriding coShotReady.
 */
using UnityEngine;
using System.Collections;

public class M3 : Gun
{
    /// <summary>
    /// Fraction of damage removed at the full ray range; see the falloff in shot.
    /// </summary>
    protected float reducePercent = 0.8f;

    public AudioSource shotAudio;
    public AudioSource shotReadyAduio;
    
    private void Awake()
    {
        Type = Item.Type.W_M3;
        this.Status = Item.getItem(Type);
        
        this.reset();
    }

    override public void reset()
    {
        if (this.encAtks == null)
        {
            this.encAtks = new int[this.Status.maxLevel];
            this.encAtks[0] = SimpleEnc.encInt(150);
            this.encAtks[1] = SimpleEnc.encInt(180);
            this.encAtks[2] = SimpleEnc.encInt(220);
            this.encAtks[3] = SimpleEnc.encInt(260);
            this.encAtks[4] = SimpleEnc.encInt(300);
        }

        this.atk = 2;
        this.afterShotTime = this.shotTime = 1.25f;
        
        this.rebound = 2f; // 약간의 랜덤
        
        // Maximum pellet range; the damage falloff starts at half of it.
        this.intersection = 12;

        this.reducePercent = 0.8f;
        this.MaxBullet = 8;
        this.reloadTime = 2;

        base.reset();
    }

    override public float shot(float x, float y)
    {
        if (!this.IsShotable) return 0;
        this.resetShotTime();

        float rebound = this.calShotRebound();

        // 기본 각도 세팅. Local position은 오차를 없애주기 위함.
        Vector3 angle = new Vector3(
            point.transform.localPosition.x,
            point.transform.localPosition.y,
            0);

        // Three pellets, i = -1, 0, 1; each tracer is turned i * 2.5 degrees from the rebound
        // angle.
        for (int i = -1; i < 2; i++)
        {
            // 다음 총알 세팅

            EffectPool pool = this.obtainEffect();

            pool.effect.transform.parent = point.transform;
            pool.effect.transform.localPosition = Vector3.zero;
            pool.effect.transform.localPosition += MathUtil.angleToPosition(rebound, 500);
            pool.effect.transform.localEulerAngles = new Vector3(0, 0, rebound + i * 2.5f);

            float length = intersection;

            // 레이
            Vector3 dir = (pool.effect.transform.position + MathUtil.angleToPosition(rebound, 0.1f)) - point.transform.position;
            // A ray with no hit keeps length at intersection, so a missed pellet's tracer is drawn
            // at full range.
            RaycastHit2D raycast = Physics2D.Raycast(point.transform.position, dir, intersection, 1 << 10 | 1 << 0);

            Debug.DrawRay(point.transform.position, dir, Color.red);


            if (raycast.collider != null)
            {
                length = Vector3.Distance(point.transform.position, raycast.point);
                IMonster monster = raycast.transform.parent == null ? null : raycast.transform.parent.GetComponent(typeof(IMonster)) as IMonster;
                if (monster != null)
                {
                    float distance = length;
                    
                    float damage = SimpleEnc.decInt(this.encAtks[this.Status.ItemLevel-1]);
                    float half = intersection / 2;
                    // Example with intersection 12 and reducePercent 0.8: a hit at 9 gives (9-6)/6
                    // = 0.5 and a reduction of 0.4, so 150 becomes 90; at 12 it becomes 30. A
                    // result of zero or less becomes 1.
                    if (half < distance)
                    {
                        distance -= half;
                        float reduction = this.reducePercent * (distance / half);
                        damage -= damage * reduction;
                        if (damage <= 0)
                        {
                            damage = 1;
                        }
                    }
                    
                    monster.damaged(raycast.collider, damage, 0.1f);

                    ParticleSystem blood = ParticlePool.obtain("Blood");
                    blood.transform.position = raycast.point;
                    blood.Play();
                }
            }

            pool.effect.transform.localPosition = Vector3.zero;
            // Tracer width is 50 times the hit distance.
            pool.effect.GetComponent<tk2dSlicedSprite>().dimensions = new Vector2(50 * length, 2);
            pool.effect.transform.parent = null;

            this.StartCoroutine(
                shotAnimation(pool.effect));
        }

        // 총구 화염 처리
        airEffect.SetFrame(0);
        airEffect.Play();

        this.shotAudio.time = 0;
        this.shotAudio.Play();
        
        // 탄약 감소 처리
        this.reduceBullet();

        // Started as a coroutine so the ready sound plays later without holding up this call.
        this.StartCoroutine(this.coShotReady());
        return 1.5f;
    }

    /// <summary>
    /// Waits 0.5s, then restarts the ready sound from its beginning; XM1014 overrides the wait.
    /// </summary>
    protected virtual IEnumerator coShotReady()
    {
        yield return new WaitForSeconds(0.5f);
        this.shotReadyAduio.time = 0;
        this.shotReadyAduio.Play();
    }
}
