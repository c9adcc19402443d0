/*
 * Catalog of buyable weapons and upgradable skills, each kept as a status entry with type, sprite
 * index, price, upgrade prices, current level, maximum level and, for skills, an upgrade callback
 * and text. The two static lists are built once, when the class is first used. getItem returns the
 * shared entry itself, so level or price changes made through it are seen by every other caller.
 */
using System;

public class Item
{
    /// <summary>
    /// Weapon values run from 1 to 16 after the WEAPON marker 0, and skill values from 1001 to 1013
    /// after the SKILL marker 1000. Neither marker has an entry in either list.
    /// </summary>
    public enum Type
    {
        WEAPON = 0,
        W_USP = 1,
        W_UZI = 2,
        W_DESERTEAGLE = 3,
        W_MP5 = 4,
        W_M3 = 5,
        W_XM1014 = 6,
        W_UMP45 = 7,
        W_FAMAS = 8,
        W_P90 = 9,
        W_AK47 = 10,
        W_M4A1 = 11,
        W_AWP = 12,
        W_MINIGUN = 13,
        W_BAZOOKA = 14,
        W_LASER = 15,
        W_DP24 = 16,

        SKILL = 1000,
        S_HP = 1001,
        S_AIM = 1002,
        S_DEF = 1003,
        S_SPD = 1004,
        S_RELOAD_SPEED = 1005,
        S_BONUS_GOLD = 1006,
        S_BONUS_EXP = 1007,
        S_RECOVERY = 1008,
        S_POWER = 1009,
        S_DODGE = 1010,
        S_HEAD_POWER = 1011,
        S_HEAD_BONUS_GOLD = 1012,
        S_HEAD_BONUS_EXP = 1013,
		
    }

    public class status
    {
        public Type type;
        public int spriteID;

        /// <summary>
        /// Price and level are kept only in SimpleEnc-encoded form. The properties below convert on
        /// every read and write, and the constructor also goes through them.
        /// </summary>
        private int encPrice;

        /// <summary>
        /// Each weapon passes four prices here and a maxLevel of 5; skills pass null.
        /// </summary>
        public int[] upgradePrice;
        private int encItemLevel;

        public int maxLevel;

        public string name;

        /// <summary>
        /// Set only on skill entries, to the matching PlayerData.Ability upgrade handler.
        /// </summary>
        public System.Action onUpgrade;
        public string explain;

        public status(Type type, string name, int spriteID, int price, int[] upgradePrice, int itemLevel, int maxLevel, System.Action onUpgrade = null, string explain = null)
        {
            this.type = type;
            this.spriteID = spriteID;
            Price = price;
            this.upgradePrice = upgradePrice;
            ItemLevel = itemLevel;
            this.maxLevel = maxLevel;
            this.name = name;
            this.onUpgrade = onUpgrade;

            this.explain = explain;
        }

        //아이템레벨 인덱스는 0부터 시작한다.
        public int ItemLevel
        {
            get
            {
                return SimpleEnc.decInt(this.encItemLevel);
            }
            set
            {
                this.encItemLevel = SimpleEnc.encInt(value);
            }
        }

        public int Price
        {
            get { return SimpleEnc.decInt(this.encPrice); }
            set { this.encPrice = SimpleEnc.encInt(value); }
        }
    }

    /// <summary>
    /// Skills have no purchase price, start at level 0 and take their cap from
    /// PlayerData.AbilityDef. The array order differs from the enum order: S_RECOVERY is last and
    /// S_HEAD_BONUS_EXP comes before S_HEAD_BONUS_GOLD, so subtracting 1000 from a type does not
    /// give its index. S_DODGE has no entry.
    /// </summary>
    static public status[] SkillList = new status[]{
        new status(Type.S_HP, "HP", 0, 0, null, 0, PlayerData.toInt(PlayerData.AbilityDef.MaxHP), PlayerData.Ability.onUpgradeHP, "HP  +75"),
        new status(Type.S_AIM, "AIM", 3, 0, null, 0, PlayerData.toInt(PlayerData.AbilityDef.MaxAim), PlayerData.Ability.onUpgradeAim, "AIM ABILITY  +10%"),
        new status(Type.S_DEF, "DEFENSE", 1, 0, null, 0, PlayerData.toInt(PlayerData.AbilityDef.MaxDef), PlayerData.Ability.onUpgradeDef, "DEFENSE  +5%"),
        new status(Type.S_SPD, "SPEED", 2, 0, null, 0, PlayerData.toInt(PlayerData.AbilityDef.MaxSpeed), PlayerData.Ability.onUpgradeSpeed, "MOVE SPEED  +5%"),
        new status(Type.S_RELOAD_SPEED, "RELOAD SPEED", 4, 0, null, 0, PlayerData.toInt(PlayerData.AbilityDef.MaxReloadSpeed), PlayerData.Ability.onUpgradeReloadSpeed, "RELOAD SPEED  +20%"),
        new status(Type.S_BONUS_GOLD, "BONUS GOLD", 5, 0, null, 0, PlayerData.toInt(PlayerData.AbilityDef.MaxBonusGold), PlayerData.Ability.onUpgradeGold, "BONUS GOLD  +5%"),
        new status(Type.S_BONUS_EXP, "BONUS EXP", 6, 0, null, 0, PlayerData.toInt(PlayerData.AbilityDef.MaxBonusExp), PlayerData.Ability.onUpgradeExp, "BONUS EXP  +5%"),
        new status(Type.S_HEAD_BONUS_EXP, "HEADSHOT BONUS EXP", 8, 0, null, 0, PlayerData.toInt(PlayerData.AbilityDef.MaxHeadBonusExp), PlayerData.Ability.onUpgradeHeadBonusExp, "BONUS EXP  +5%\nWHEN HEADSHOT"),
        new status(Type.S_HEAD_BONUS_GOLD, "HEADSHOT BONUS GOLD", 9, 0, null, 0, PlayerData.toInt(PlayerData.AbilityDef.MaxHeadBonusGold), PlayerData.Ability.onUpgradeHeadBonusGold, "BONUS GOLD  +5%\nWHEN HEADSHOT"),
        new status(Type.S_POWER, "POWER", 10, 0, null, 0, PlayerData.toInt(PlayerData.AbilityDef.MaxPower), PlayerData.Ability.onUpgradePower, "DAMAGE  +2.5%"),
        new status(Type.S_HEAD_POWER, "HEADSHOT POWER", 11, 0, null, 0, PlayerData.toInt(PlayerData.AbilityDef.MaxHeadPower), PlayerData.Ability.onUpgradeHeadPower, "HEADSHOT DAMAGE  +2.5%"),
        new status(Type.S_RECOVERY, "RECOVERY", 7, 0, null, 0, PlayerData.toInt(PlayerData.AbilityDef.MaxHeal), PlayerData.Ability.onUpgradeHeal,"HP RECOVERY  +5%"),
    };
    /// <summary>
    /// Only the USP starts at level 1 with price 0; every other weapon starts at level 0 with a
    /// purchase price. Sprite IDs follow list order from 0 to 15.
    /// </summary>
    static public status[] WeaponList = new status[]{
        new status(Type.W_USP, "USP", 0, 0, new int[]{30, 50, 100, 200}, 1, 5),
        new status(Type.W_UZI, "UZI", 1, 350, new int[]{200, 400, 700, 1000}, 0, 5),
        new status(Type.W_DESERTEAGLE, "DESERT EAGLE", 2, 350, new int[]{200, 400, 700, 1000}, 0, 5),
        new status(Type.W_MP5, "MP5", 3, 700, new int[]{400, 700, 1000, 1500}, 0, 5),
        new status(Type.W_M3, "SHOT GUN", 4, 1200, new int[]{800, 1300, 1900, 2300}, 0, 5),
        new status(Type.W_XM1014, "AUTO SHOT GUN", 5, 1600, new int[]{1000, 1500, 2000, 2500}, 0, 5),
        new status(Type.W_UMP45, "UMP45", 6, 2500, new int[]{1000, 1500, 2000, 3000}, 0, 5),
        new status(Type.W_FAMAS, "FAMAS", 7, 3500, new int[]{1500, 2500, 3500, 4500}, 0, 5),
        new status(Type.W_P90, "P90", 8, 5000, new int[]{2000, 3500, 5500, 7000}, 0, 5),
        new status(Type.W_AK47, "AK47", 9, 8000, new int[]{3000, 5000, 7000, 9000}, 0, 5),
        new status(Type.W_M4A1, "M4A1", 10, 10000, new int[]{4000, 6500, 9000, 13000}, 0, 5),
        new status(Type.W_AWP, "AWP", 11, 15000, new int[]{6000, 10000, 14000, 18000}, 0, 5),
        new status(Type.W_MINIGUN, "MINI GUN", 12, 20000, new int[]{8000, 15000, 20000, 30000}, 0, 5),
        new status(Type.W_BAZOOKA, "BAZOOKA", 13, 30000, new int[]{12000, 18000, 25000, 40000}, 0, 5),
        new status(Type.W_LASER, "LASER", 14, 30000, new int[]{12000, 18000, 25000, 40000}, 0, 5),
        new status(Type.W_DP24, "DP24", 15, 40000, new int[]{16000, 22000, 30000, 42000}, 0, 5),
    };

    /// <summary>
    /// Linear search of the weapons first, then the skills. Returns null for a type with no entry,
    /// such as S_DODGE or either marker value.
    /// </summary>
    static public status getItem(Type type)
    {
        for (int i = 0; i < WeaponList.Length; ++i)
        {
            if (WeaponList[i].type == type)
            {
                return WeaponList[i];
            }
        }
        for (int i = 0; i < SkillList.Length; ++i)
        {
            if (SkillList[i].type == type)
            {
                return SkillList[i];
            }
        }
        return null;
    }
}
