/*
 * Fires an instant beam: each allowed shot casts one ray from the muzzle and damages the first
 * monster hit. It stretches the single reusable beam sprite to the hit distance. shot() starts a
 * fade by setting shoted and zeroing laserAlphaTime, and Update advances that timer each frame and
 * hides the beam when the fade ends.
 */
using UnityEngine;

public class Laser : Gun
{

    public GameObject laser;
    private tk2dSlicedSprite laserSprite;

    private float laserAlphaTime;
    private bool shoted = false;

    private void Awake()
    {
        Type = Item.Type.W_LASER;
        this.Status = Item.getItem(Type);
        
        laserSprite = laser.GetComponent<tk2dSlicedSprite>();
        this.reset();
    }

    new protected void Update()
    {
        base.Update();

        if (shoted)
        {
            laserAlphaTime = laserAlphaTime + Time.deltaTime;
            // The beam stays fully opaque for 0.1s, then fades over 0.05s: at 0.125s a is 0.5 and
            // alpha is 0.5; at 0.15s a reaches 1 and the beam is hidden.
            if(laserAlphaTime >= 0.1f)
            {
                float a = (laserAlphaTime - 0.1f) / 0.05f;
                laserSprite.color = new Color(1, 1, 1, 1f - a);
                if (a >= 1f)
                {
                    shoted = false;
                    laser.gameObject.SetActive(false);
                }
            }
        }
    }

    override public void reset()
    {
        if (this.encAtks == null)
        {
            // Filled only once; indices 0 to 4 are written, so Status.maxLevel must be at least 5
            // or this throws.
            this.encAtks = new int[this.Status.maxLevel];
            this.encAtks[0] = SimpleEnc.encInt(45);
            this.encAtks[1] = SimpleEnc.encInt(55);
            this.encAtks[2] = SimpleEnc.encInt(70);
            this.encAtks[3] = SimpleEnc.encInt(85);
            this.encAtks[4] = SimpleEnc.encInt(100);
        }

        this.shotTime = 0.02f;
        this.reloadTime = 2.5f;
        this.rebound = 2.5f;

        this.MaxBullet = 100;

        base.reset();
    }

    public override float shot(float x, float y)
    {
        if (!this.IsShotable) return 0;
        this.resetShotTime();

        float rebound = this.calShotRebound();

        // 기본 각도 세팅. Local position은 오차를 없애주기 위함.
        Vector3 angle = new Vector3(
            point.transform.localPosition.x,
            point.transform.localPosition.y,
            0);

        // Opacity is restored here because a shot during a running fade would otherwise start from
        // a faded beam.
        laserSprite.color = new Color(1, 1, 1, 1f);
        laser.gameObject.SetActive(true);
        laser.transform.parent = point.transform;
        laser.transform.localPosition = Vector3.zero;
        // The beam is briefly parented to the muzzle and offset by the rebound angle so its world
        // position yields the ray direction below.
        laser.transform.localPosition += MathUtil.angleToPosition(rebound, 500);
        laser.transform.localEulerAngles = new Vector3(0, 0, rebound);

        float length = 100;
        Vector3 dir = (laser.transform.position + MathUtil.angleToPosition(rebound, 0.1f)) - point.transform.position;
        // The ray reaches at most 100 units and only hits layers 0 and 10; with no hit, length
        // stays 100 and the beam is drawn at full range.
        RaycastHit2D raycast = Physics2D.Raycast(point.transform.position, dir, 100, 1 << 10 | 1 << 0);

        if (raycast.collider != null)
        {
            length = Vector3.Distance(point.transform.position, raycast.point);
            IMonster monster = raycast.transform.parent == null ? null : raycast.transform.parent.GetComponent(typeof(IMonster)) as IMonster;
            if (monster != null)
            {
                // ItemLevel is treated as 1-based: level 1 reads encAtks[0].
                monster.damaged(raycast.collider, SimpleEnc.decInt(this.encAtks[this.Status.ItemLevel-1]), 0);

                ParticleSystem blood = ParticlePool.obtain("Blood");
                blood.transform.position = raycast.point;
                blood.Play();
            }
        }

        this.lookAtDir = dir.x;
        

        laser.transform.localPosition = Vector3.zero;
        laserSprite.dimensions = new Vector2(50 * length, 16);
        // Detached so the beam stays where it was fired rather than following the muzzle while it
        // fades.
        laser.transform.parent = null;
        
        this.shoted = true;
        this.laserAlphaTime = 0;

        // 총구 화염 처리
        airEffect.SetFrame(0);
        airEffect.Play();

        this.audio.time = 0;
        this.audio.Play();

        // 탄약 감소 처리
        this.reduceBullet();

        return 0.25f;
    }
}
