/// <summary>
/// Monster type data: Kind names each monster, Type separates walkers from fliers, and StatusRate
/// holds the multipliers that Monster.applyBonusStatus applies to base stats. An instance pairs a
/// Kind with its rates.
/// </summary>
public class MonsterEnum
{
    /// <summary>
    /// Shared rates, all 1, applied by every Monster.init; changing its fields changes every later
    /// spawn.
    /// </summary>
    public static MonsterEnum.StatusRate DefaultStatus = new MonsterEnum.StatusRate();

    public MonsterEnum.Kind kind;

    public MonsterEnum.StatusRate status;

    public MonsterEnum(MonsterEnum.Kind kind, MonsterEnum.StatusRate status)
    {
        this.kind = kind;
        this.status = status;
    }

    public class StatusRate
    {
        public float level = 1f;

        public float hp = 1f;

        public float atk = 1f;

        public float atkSpeed = 1f;

        public float atkRange = 1f;

        public float speed = 1f;

        public float gold = 1f;

        public float exp = 1f;

        public float def = 1f;

        public void reset()
        {
            // Puts every rate back to 1, the neutral multiplier.
            this.level = this.hp = this.atk = this.atkSpeed = this.atkRange = this.speed = this.gold = this.exp = this.def = 1f;
        }
    }

    public enum Kind
    {
        /// <summary>
        /// Members take implicit values by position, so inserting one shifts the numbers of all
        /// members after it.
        /// </summary>
        NONE,
        Zombie,
        DarkBat,
        DeathMouth,
        CrawlZombie,
        Worm,
        SpiderZombie,
        ZombieKing,
        HammerZombie,
        BlackWorm,
        DarkMagician,
        BlackWormKing,
        DeathMouthKing,
        HammerZombieKing,
        WormKing,
        FlyingCrab,
        SawZombie,
        Snail,
        ThreeEyes,
        DeathEye,
        FlyingCrabKing,
        SawZombieKing,
        SnailKing,
        ThreeEyesKing,
        DeathEyeKing,
        BlueSlime,
        RedSlime,
        BlueSlimeKing,
        RedSlimeKing,
        SnowMan,
        BlackBird,
        AntennaEyes,
        SnowManKing,
        BlackBirdKing,
        AntennaEyesKing,
    }

    public enum Type
    {
        Walk,
        Fly,
    }
}
