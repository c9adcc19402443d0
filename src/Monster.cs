/*
 * Shared base for pooled monsters. AwakePoolItem sets a kind's stats, and StartPoolItem by default
 * calls init, which registers with GameMap, resets hp and timers, attaches an HP bar and shadow,
 * and links each head, body and armor collider to this monster. Each frame, Update advances the
 * attack and contact timers and either attacks when the player is within atkRange or walks toward
 * it. FixedUpdate applies gravity, ground snapping and decaying horizontal velocity. damaged
 * applies skill, headshot and defense multipliers, updates hp and score, and on death grants
 * experience and calls die.
 */
using System;
using UnityEngine;


[RequireComponent(typeof(MonsterLookAtPlayer))]
public class Monster : MonoBehaviour, IMonster, IPoolItem
{
    /// <summary>
    /// Cap on downward speed in units per second; FixedUpdate clamps velocityY to it.
    /// </summary>
    private const float MAX_VELOCITY_Y = -23f;

    /// <summary>
    /// Knockback distance for this kind; inside damaged, the parameter of the same name hides it.
    /// </summary>
    public float nockbackValue = 0.1f;

    /// <summary>
    /// Vertical speed in units per second, integrated in FixedUpdate; negative is down.
    /// </summary>
    [HideInInspector]
    public float velocityY;

    /// <summary>
    /// Horizontal push that FixedUpdate decays toward zero.
    /// </summary>
    [HideInInspector]
    public float velocityX;

    public SkeletonAnimation animation;

    /// <summary>
    /// Hits on these count as headshots; the EnableHeadCollider getter reads element 0, so the
    /// array must not be empty when it is read.
    /// </summary>
    public Collider2D[] headCollider;

    public Collider2D[] bodyCollider;

    public Collider2D[] armmorCollider;

    protected MonsterEnum.Kind kind;

    protected MonsterEnum.Type type;

    public int level;

    /// <summary>
    /// Maximum hp after bonus status; curHP counts down from it.
    /// </summary>
    public float hp;

    public int atk;

    /// <summary>
    /// Seconds between attacks: Update waits until atkTime reaches this, so a larger value means
    /// fewer attacks.
    /// </summary>
    public float atkSpeed;

    /// <summary>
    /// Distance to the player at which Update attacks instead of moving, measured between positions
    /// in 3D.
    /// </summary>
    public float atkRange;

    public float speed;

    public int gold;

    public int exp;

    /// <summary>
    /// Percent damage reduction used by damagedWithDef.
    /// </summary>
    public int def;

    protected float curHP;

    protected float dst;

    protected HPBar HPBar;

    protected Shadow shadow;

    /// <summary>
    /// Seconds since the last attack; reset by attack and init.
    /// </summary>
    protected float atkTime;

    /// <summary>
    /// Seconds since the last contact damage, compared with atkBodySpeed.
    /// </summary>
    protected float atkBodyTime;

    protected bool attackInProgress;

    protected float atkBodySpeed = 1f;

    /// <summary>
    /// Backing string for IsLockMove.
    /// </summary>
    private string isLockMoveEnc;

    /// <summary>
    /// Backing value for Score, held through SimpleEnc.
    /// </summary>
    private float scoreEnc;

    public virtual void AwakePoolItem()
    {
    }

    public virtual void StartPoolItem()
    {
        this.init();
    }

    protected void init()
    {
        // Events are cleared here and again at the end, after the walk animation reset.
        if (this.animation != null)
            this.animation.state.RemoveAllEvents();
        GameMap.registMonster(this);
        // DefaultStatus has every rate at 1, so stats stay the same apart from hp losing any
        // fraction.
        this.applyBonusStatus(MonsterEnum.DefaultStatus);
        this.curHP = this.hp;
        // Detaching and scaling to one before parenting gives the bar unit world scale whatever
        // the monster's scale, since reparenting keeps world scale.
        GameObject hpBarObject = ObjectPool.Obtain("HPBar");
        hpBarObject.transform.parent = null;
        hpBarObject.transform.localScale = Vector3.one;
        hpBarObject.transform.parent = this.transform;
        hpBarObject.transform.localPosition = new Vector3(0f, 0f, 0f);
        this.HPBar = hpBarObject.GetComponent<HPBar>();
        this.HPBar.set(this.hp, this.curHP);
        // The shadow is obtained once per instance and reused on later spawns.
        if (this.shadow == null)
            this.shadow = ObjectPool.Obtain("Shadow").GetComponent<Shadow>();
        this.shadow.transform.parent = this.transform;
        this.shadow.transform.localPosition = new Vector3(0f, 0f, 0f);
        this.shadow.transform.localScale = Vector2.one * 1f;
        this.shadow.GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, 1f);
        if (this.animation != null)
        {
            this.animation.AnimationName = "walk";
            this.animation.loop = true;
            this.animation.Reset();
        }
        this.UseGravity = true;
        this.IsLockMove = false;
        this.EnableCollider = true;
        // Each collider gets a MonsterOnCollisionPlayer, added only if missing, that points back
        // at this monster so trigger hits reach it.
        for (int index = 0; index < this.headCollider.Length; ++index)
        {
            if (this.headCollider[index].GetComponent<MonsterOnCollisionPlayer>() == null)
                this.headCollider[index].gameObject.AddComponent<MonsterOnCollisionPlayer>();
            this.headCollider[index].GetComponent<MonsterOnCollisionPlayer>().monster = this;
        }
        for (int index = 0; index < this.bodyCollider.Length; ++index)
        {
            if (this.bodyCollider[index].GetComponent<MonsterOnCollisionPlayer>() == null)
                this.bodyCollider[index].gameObject.AddComponent<MonsterOnCollisionPlayer>();
            this.bodyCollider[index].GetComponent<MonsterOnCollisionPlayer>().monster = this;
        }
        for (int index = 0; index < this.armmorCollider.Length; ++index)
        {
            if (this.armmorCollider[index].GetComponent<MonsterOnCollisionPlayer>() == null)
                this.armmorCollider[index].gameObject.AddComponent<MonsterOnCollisionPlayer>();
            this.armmorCollider[index].GetComponent<MonsterOnCollisionPlayer>().monster = this;
        }
        this.atkTime = 0f;
        this.atkBodyTime = 0f;
        this.Score = 0f;
        if (this.animation != null)
            this.animation.state.RemoveAllEvents();
    }

    public void release()
    {
        ObjectPool.Release(this.HPBar.gameObject);
        ObjectPool.Release(this.gameObject);
    }

    protected virtual void Update()
    {
        if (GameMap.IsPause)
            return;
        this.atkTime += Time.deltaTime;
        this.atkBodyTime += Time.deltaTime;
        // When the player is in range but the cooldown is still running, the monster neither
        // attacks nor moves.
        if (Vector3.Distance(this.transform.position, GameMap.Player.transform.position) <= this.atkRange && this.curHP > 0f)
        {
            if (this.atkTime < this.atkSpeed || this.attackInProgress)
                return;
            this.attack();
        }
        else
        {
            // Disabled colliders or a movement lock stop walking.
            if (!this.EnableCollider || this.IsLockMove)
                return;
            this.move();
        }
    }

    private void FixedUpdate()
    {
        if (GameMap.IsPause)
            return;
        float x = this.transform.position.x;
        float y = this.transform.position.y;
        float z = this.transform.position.z;
        if (this.UseGravity)
        {
            this.IsGround = false;
            // Gravity of 50 units/s²: with a 0.02 s step, velocityY drops by 1 per step and
            // reaches the -23 cap after 23 steps.
            this.velocityY -= Time.fixedDeltaTime * 50f;
            if (this.velocityY <= MAX_VELOCITY_Y)
                this.velocityY = MAX_VELOCITY_Y;
            // Ground is checked only while falling or at rest: a ray 0.1 units down on layer 11,
            // with y snapped to the ground object's pivot. IsGround holds only for a step that finds it.
            if (this.velocityY <= 0f)
            {
                RaycastHit2D raycastHit2D = Physics2D.Raycast(this.transform.position, -Vector2.up, 0.1f, 1 << 11);
                if (raycastHit2D.collider != null && raycastHit2D.transform.gameObject.layer == 11)
                {
                    this.IsGround = true;
                    this.velocityY = 0f;
                    y = raycastHit2D.transform.position.y;
                }
            }
        }
        if (this.velocityX != 0f)
        {
            if (this.velocityX > 0f)
            {
                // Each step removes fixedDeltaTime of the current speed, so 10 becomes 9.8 at a
                // 0.02 s step; the clamps stop it from changing sign.
                this.velocityX -= Time.fixedDeltaTime * Mathf.Abs(this.velocityX);
                if (this.velocityX <= 0f)
                    this.velocityX = 0.0f;
            }
            else
            {
                this.velocityX += Time.fixedDeltaTime * Mathf.Abs(this.velocityX);
                if (this.velocityX >= 0f)
                    this.velocityX = 0.0f;
            }
            // Displacement is velocityX times 5 per second on the ground and times 10 in the air.
            x = this.IsGround ? x + this.velocityX * Time.deltaTime * 5f : x + this.velocityX * Time.deltaTime * 10f;
        }
        // Vertical motion is added after the ground snap, so a grounded monster with velocityY 0
        // stays at the ground's y.
        this.transform.position = new Vector3(x, y + this.velocityY * Time.fixedDeltaTime, z);
    }

    public virtual void move()
    {
        // Steps speed units per second along x toward the player's side; y and z are left to
        // FixedUpdate.
        int direction = GameMap.Player.transform.position.x < this.transform.position.x ? -1 : 1;
        this.transform.localPosition = new Vector3(this.transform.localPosition.x + this.speed * direction * Time.deltaTime, this.transform.localPosition.y, this.transform.localPosition.z);
    }

    public virtual float damaged(Collider2D collider, float value, float nockbackValue = 0.1f)
    {
        // An already-dead monster hands the whole value back as overflow.
        if (this.curHP <= 0f)
            return value;
        bool headShot = this.isHeadShot(collider);
        value *= PlayerData.AbilityDef.PowerSkill();
        if (headShot)
            value *= PlayerData.AbilityDef.HeadPowerSkill();
        // Example: a value of 100 after multipliers against def 20 gives 80 damage.
        float damage = this.damagedWithDef(value);
        // overflow is the damage beyond the remaining hp and is returned to the caller: curHP 50
        // and damage 80 give overflow 30.
        float overflow = damage;
        if (overflow > this.curHP)
            overflow -= this.curHP;
        else
            overflow = 0.0f;
        this.curHP -= damage;
        this.HPBar.set(this.hp, this.curHP);
        // Score gains only the damage that landed on hp, 50 in that example; a headshot then
        // multiplies it by 1.25.
        this.Score += damage - overflow;
        if (headShot)
            this.Score *= 1.25f;
        this.nockback(nockbackValue);
        if (this.curHP <= 0f)
        {
            GameMap.deadMonster(this);
            // Level is read before and after granting exp to detect a level-up.
            int playerLevelBefore = PlayerData.Level;
            if (headShot)
                PlayerData.Exp += (int)(this.exp * PlayerData.AbilityDef.BonusExpSkill() * PlayerData.AbilityDef.HeadBonusExpSkill());
            else
                PlayerData.Exp += (int)(this.exp * PlayerData.AbilityDef.BonusExpSkill());
            if (playerLevelBefore < PlayerData.Level)
                GameMap.Player.levelUP();
            if (headShot)
            {
                GameObject blood = ObjectPool.Obtain("BloodLarge");
                // Parenting to the hit collider and then to the map places the effect at that
                // collider and keeps it in the world after this monster is released.
                blood.transform.parent = collider.transform;
                blood.transform.localPosition = Vector3.zero;
                blood.transform.parent = GameMap.instance.transform;
                // A headshot kill adds a tenth of max hp after the 1.25 multiplier.
                this.Score += this.hp / 10f;
            }
            this.die(collider, value);
        }
        // Runs on every hit that gets this far, kill or not; Score is then cleared so each hit is
        // counted once.
        this.addScore();
        this.Score = 0.0f;
        return overflow;
    }

    protected virtual void nockback(float value)
    {
        // Pushes by value units along +x when the y rotation is 0 and along -x otherwise, moving
        // the transform directly rather than setting velocityX.
        int direction = this.transform.localEulerAngles.y == 0f ? 1 : -1;
        this.transform.localPosition = new Vector3(this.transform.localPosition.x + value * direction, this.transform.localPosition.y, this.transform.localPosition.z);
    }

    private void addScore()
    {
        // Rounds the hit's score, shows it 0.5 above the HP bar, and adds it to PlayerData.Score,
        // ScoreCRC and the world's saved score.
        int points = Mathf.RoundToInt(this.Score);
        GameObject scorePlus = ObjectPool.Obtain("ScorePlus");
        scorePlus.transform.position = new Vector3(this.HPBar.transform.position.x, this.HPBar.transform.position.y + 0.5f, this.HPBar.transform.position.z);
        scorePlus.GetComponent<UIScorePlus>().show(points);
        PlayerData.Score += points;
        PlayerData.ScoreCRC += points;
        PlayerData.SetScore(GameMap.World, PlayerData.Score);
    }

    public virtual void die(Collider2D collider, float value)
    {
        // Returns the HP bar and the monster to the pool, as release does; overrides add their own
        // steps around it.
        ObjectPool.Release(this.HPBar.gameObject);
        ObjectPool.Release(this.gameObject);
    }

    protected void dropGold(float bonus)
    {
        // Breaks the amount into coins greedily from 100 down to 1: 17 gives Gold10, Gold5, Gold1
        // and Gold1. A total below 1 drops nothing.
        int remaining = (int)(this.gold * bonus * PlayerData.AbilityDef.BonusGoldSkill());
        while (1 <= remaining)
        {
            Gold coin = null;
            if (remaining >= 100)
            {
                coin = ObjectPool.Obtain("Gold100").GetComponent<Gold>();
                remaining -= 100;
            }
            else if (remaining >= 50)
            {
                coin = ObjectPool.Obtain("Gold50").GetComponent<Gold>();
                remaining -= 50;
            }
            else if (remaining >= 10)
            {
                coin = ObjectPool.Obtain("Gold10").GetComponent<Gold>();
                remaining -= 10;
            }
            else if (remaining >= 5)
            {
                coin = ObjectPool.Obtain("Gold5").GetComponent<Gold>();
                remaining -= 5;
            }
            else
            {
                coin = ObjectPool.Obtain("Gold1").GetComponent<Gold>();
                remaining--;
            }
            // Parented to this monster to take its position, then moved under the map so the coins
            // stay when the monster is pooled.
            coin.transform.parent = this.transform;
            coin.transform.localPosition = Vector3.zero;
            coin.transform.parent = GameMap.instance.transform;
        }
    }

    public virtual void OnTriggerEnter2DEX(Collider2D other, string arg = null)
    {
        // Contact damage happens at most once per atkBodySpeed seconds; arg is ignored here.
        if (!other.tag.Equals("Player") || this.atkBodyTime < this.atkBodySpeed)
            return;
        GameMap.Player.damaged(this.atk);
        this.atkBodyTime = 0.0f;
    }

    public virtual void attack()
    {
        // Only restarts the cooldown; subclasses add animation and hit logic.
        this.atkTime = 0.0f;
    }

    public bool UseGravity { get; set; }

    public bool EnableCollider
    {
        // Reads the first body collider; the setter toggles the head, body and armor groups
        // together.
        get
        {
            return this.EnableBodyCollider;
        }
        set
        {
            this.EnableHeadCollider = value;
            this.EnableBodyCollider = value;
            this.EnableArmmorCollider = value;
        }
    }

    public bool EnableHeadCollider
    {
        get
        {
            return this.headCollider[0].enabled;
        }
        set
        {
            foreach (Collider2D collider2D in this.headCollider)
                collider2D.enabled = value;
        }
    }

    public bool EnableBodyCollider
    {
        get
        {
            return this.bodyCollider[0].enabled;
        }
        set
        {
            foreach (Collider2D collider2D in this.bodyCollider)
                collider2D.enabled = value;
        }
    }

    public bool EnableArmmorCollider
    {
        get
        {
            return this.armmorCollider[0].enabled;
        }
        set
        {
            foreach (Collider2D collider2D in this.armmorCollider)
                collider2D.enabled = value;
        }
    }

    public virtual bool isHeadShot(Collider2D collider)
    {
        return this.isInTheseColliers(collider, this.headCollider);
    }

    public virtual bool isArmorShot(Collider2D collider)
    {
        return this.isInTheseColliers(collider, this.armmorCollider);
    }

    private bool isInTheseColliers(Collider2D collider, Collider2D[] list)
    {
        // Compares by reference against each entry; an empty list never matches.
        foreach (Collider2D collider2D in list)
        {
            if (collider == collider2D)
                return true;
        }
        return false;
    }

    public bool IsGround { get; set; }

    public bool IsLockMove
    {
        get
        {
            // Stored as the bool's text wrapped in underscores, such as "_True_"; the getter
            // strips the underscores and parses, and reads false while unset or empty.
            return this.isLockMoveEnc != null && !this.isLockMoveEnc.Equals(string.Empty) && bool.Parse(this.isLockMoveEnc.Replace("_", string.Empty));
        }
        set
        {
            this.isLockMoveEnc = "_" + value + "_";
        }
    }

    private float Score
    {
        get
        {
            // Stored only through SimpleEnc.encUFloat and read back through decUFloat.
            return SimpleEnc.decUFloat(this.scoreEnc);
        }
        set
        {
            this.scoreEnc = SimpleEnc.encUFloat(value);
        }
    }

    public MonsterEnum.StatusRate BonusStatus
    {
        get
        {
            return null;
        }
        set
        {
            // Assigning applies the rates through applyBonusStatus; the getter returns null.
            this.applyBonusStatus(value);
        }
    }

    protected virtual void applyBonusStatus(MonsterEnum.StatusRate bonusStatus)
    {
        // A null argument leaves the stats as they are.
        if (bonusStatus == null)
            return;

        // Scaled results are truncated: hp 950 at rate 1.5 gives 1425, and atk 25 at rate 1.3
        // gives 32. curHP is refilled to the new hp, and rates compound if applied again.
        this.curHP = this.hp = (int)(this.hp * bonusStatus.hp);
        this.atk = (int)(this.atk * bonusStatus.atk);
        // atkSpeed is the cooldown, so a rate above 1 means slower attacks.
        this.atkSpeed = bonusStatus.atkSpeed * this.atkSpeed;
        this.exp = (int)(this.exp * bonusStatus.exp);
        this.def = (int)(this.def * bonusStatus.def);
        this.gold = (int)(this.gold * bonusStatus.gold);
        this.speed = bonusStatus.speed * this.speed;
    }

    public virtual float damagedWithDef(float damage)
    {
        // def is a percentage: def 20 keeps 80% of the damage, and def 100 leaves none.
        return damage * (1f - this.def / 100f);
    }
}
