/*
 * Fires a spin-up gun. shot() switches an engine flag on, but only fires once the engine has been
 * on for SHOT_READY_TIME. Update switches the engine off when no shot has been requested for
 * STOPED_READY_TIME. Until spin-up completes, shot plays the ready sound once and returns 0. Once
 * ready, each allowed shot casts one ray, damages the first monster hit and draws a pooled tracer.
 */
using UnityEngine;

public class MINIGUN : Gun
{
 
    private const float SHOT_READY_TIME = 0.6f;
    private const float STOPED_READY_TIME = 0.2f;
    /// <summary>
    /// Seconds the engine has been on; it grows only in Update while IsOnEngine is true.
    /// </summary>
    private float shotReadyTime;
    private bool isPlayedReadyAduio = false;

    public AudioSource shotAudio;
    public AudioSource shotReadyAudio;
    public AudioSource shotFinishedAudio;
    
    /// <summary>
    /// Seconds since the last shot request; shot zeroes it and Update grows it.
    /// </summary>
    private float stopedShotTime;

    /// <summary>
    /// Engine flag kept as text wrapped in underscores; read and write it only through IsOnEngine.
    /// </summary>
    private string isOnEngine = "_false_";

    private void Awake()
    {
        Type = Item.Type.W_MINIGUN;
        this.Status = Item.getItem(Type);
        this.reset();
    }

    new protected void Update()
    {
        base.Update();

        stopedShotTime += Time.deltaTime;

        // Example: with requests every frame from t=0, shot returns 0 until shotReadyTime reaches
        // 0.6s; after that, the fire rate is limited by IsShotable.
        if (IsOnEngine)
        {
            this.shotReadyTime += Time.deltaTime;
        }

        // A 0.2s gap in shot requests stops the engine and clears both timers and the ready-sound
        // flag, so the next burst spins up again from zero.
        if (IsOnEngine && stopedShotTime >= STOPED_READY_TIME)
        {
            IsOnEngine = false;
            this.shotReadyTime = 0;
            this.stopedShotTime = 0;
            this.isPlayedReadyAduio = false;

            this.shotFinishedAudio.Play();
        }
    }

    override public void reset()
    {
        if (this.encAtks == null)
        {
            this.encAtks = new int[this.Status.maxLevel];
            this.encAtks[0] = SimpleEnc.encInt(70);
            this.encAtks[1] = SimpleEnc.encInt(90);
            this.encAtks[2] = SimpleEnc.encInt(110);
            this.encAtks[3] = SimpleEnc.encInt(135);
            this.encAtks[4] = SimpleEnc.encInt(160);
        }

        this.shotTime = 0.045f;
        this.reloadTime = 2;

        this.rebound = 10;

        this.MaxBullet = 100;
        this.reloadTime = 2.25f;

        base.reset();
    }

    public override float shot(float x, float y)
    {
        // Zeroed before any check, so even requests that don't fire keep the engine running.
        this.stopedShotTime = 0;

        if (!IsOnEngine)
        {
            IsOnEngine = true;
        }

        if (shotReadyTime < SHOT_READY_TIME)
        {
            if(!isPlayedReadyAduio)
            {
                this.shotReadyAudio.Play();
                isPlayedReadyAduio = true;
            }
            return 0;
        }

        // Spin-up is checked before IsShotable, so the ready sound plays even with an empty
        // magazine.
        if (!this.IsShotable) return 0;

        this.resetShotTime();

        // 각도 계산
        float rebound = this.calShotRebound();

        // 기본 각도 세팅. Local position은 오차를 없애주기 위함.
        Vector3 angle = new Vector3(
            point.transform.localPosition.x,
            point.transform.localPosition.y,
            0);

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
                monster.damaged(raycast.collider, SimpleEnc.decInt(this.encAtks[this.Status.ItemLevel-1]), 0.1f);

                ParticleSystem blood = ParticlePool.obtain("Blood");
                blood.transform.position = raycast.point;
                blood.Play();
            }
        }

        pool.effect.transform.localPosition = Vector3.zero;
        pool.effect.GetComponent<tk2dSlicedSprite>().dimensions = new Vector2(50 * length, 2);
        pool.effect.transform.parent = null;

        this.StartCoroutine(
            shotAnimation(pool.effect));

        // 총구 화염 처리
        airEffect.SetFrame(0);
        airEffect.Play();

        this.shotAudio.time = 0;
        this.shotAudio.Play();

        // 탄약 감소 처리
        this.reduceBullet();

        return STOPED_READY_TIME;
    }

    public bool IsOnEngine
    {
        get
        {
            // The setter stores "_True_" or "_False_"; stripping the underscores leaves text that
            // bool.Parse accepts, as does the initial "_false_".
            return bool.Parse(this.isOnEngine.Replace("_", ""));
        }
        set
        {
            isOnEngine = "_" + value + "_";
        }
    }
}
