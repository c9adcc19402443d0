/*
 * Keeps one player's progress in a lazily created singleton and moves it to and from storage. Most
 * numeric fields are held only in their SimpleEnc.encInt form and pass through decInt and encInt
 * on every read and write; a few are held as underscore-wrapped strings or as an index into a word
 * table. The nested AbilityDef holds skill upgrade levels and turns each one into a gameplay
 * multiplier scaled by a string cap. save and load copy everything through UserData, both mapping
 * Item levels back onto AbilityDef. _convert_, loadOld and saveOld move the same fields through an
 * AES-encrypted ES2 file.
 */
using UnityEngine;
using Facebook.MiniJSON;
using System.Collections.Generic;

public class PlayerData
{
	/// <summary>
	/// Skill upgrade levels; each static *Skill method reads the singleton through
	/// PlayerData.Ability, not this instance.
	/// </summary>
	public class AbilityDef
	{
		/// <summary>
		/// Each level starts as an encoded zero, so a default int 0 is not a valid stored value
		/// here.
		/// </summary>
		private int hp = SimpleEnc.encInt (0);
		private int aim = SimpleEnc.encInt (0);
		private int def = SimpleEnc.encInt (0);
		private int speed = SimpleEnc.encInt (0);
		private int reloadSpeed = SimpleEnc.encInt (0);
		private int bonusGold = SimpleEnc.encInt (0);
		private int bonusExp = SimpleEnc.encInt (0);
		private int heal = SimpleEnc.encInt (0);
		private int power = SimpleEnc.encInt (0);
		private int headPower = SimpleEnc.encInt (0);
		private int headBonusGold = SimpleEnc.encInt (0);
		private int headBonusExp = SimpleEnc.encInt (0);

		/// <summary>
		/// Caps as underscore-wrapped strings parsed by PlayerData.toInt, e.g. "_20_" gives 20; the
		/// *Skill methods divide by them.
		/// </summary>
		public static string MaxHP = "_20_";
		public static string MaxAim = "_5_";
		public static string MaxDef = "_10_";
		public static string MaxSpeed = "_10_";
		public static string MaxReloadSpeed = "_5_";
		public static string MaxBonusGold = "_10_";
		public static string MaxBonusExp = "_10_";
		public static string MaxHeal = "_10_";
		public static string MaxPower ="_10_";
		public static string MaxHeadPower ="_10_";
		public static string MaxHeadBonusGold = "_10_";
		public static string MaxHeadBonusExp ="_10_";
		#region Method

		public int HP {
			get{ return SimpleEnc.decInt(hp); }
			set{ hp = SimpleEnc.encInt(value); }
		}

		/// <summary>
		/// Linear in the HP level: level 0 gives 100, level 2 gives 100 + 2*75 = 250.
		/// </summary>
		public static int HPSkill()
		{
			return 100+PlayerData.Ability.HP*75;
		}

		public void onUpgradeHP()
		{
			HP ++;
			// Runs after the increment, so MaxHP reflects the new level.
			PlayerData.MaxHP = PlayerData.AbilityDef.HPSkill();
		}

		public int Aim
		{
			get{ return SimpleEnc.decInt(aim); }
			set{ aim = SimpleEnc.encInt(value); }
		}

		/// <summary>
		/// Lowers rebound by up to 2 at the cap and never below 0: Aim 5 of 5 with rebound 3 gives
		/// 1, and rebound 1 gives 0.
		/// </summary>
		public static float AimSkill(float rebound)
		{
			float aimPower = (float)PlayerData.Ability.Aim / (float)PlayerData.toInt(MaxAim);
			float bulletRebound = rebound - 2 * aimPower;
			if(bulletRebound < 0)
				bulletRebound = 0;

			return bulletRebound;
		}

		public void onUpgradeAim()
		{
			Aim ++;
		}

		public int Def
		{
			get{ return SimpleEnc.decInt(def); }
			set{ def = SimpleEnc.encInt(value); }
		}


		/// <summary>
		/// Damage factor running from 1.0 at level 0 down to 0.5 at the cap, e.g. Def 10 of 10
		/// gives 0.5. Levels past the cap go lower.
		/// </summary>
		public static float DefSkill()
		{
			float myDef = (float)PlayerData.Ability.Def / (float)PlayerData.toInt(MaxDef);
			return 1.0f - 0.5f*myDef;
		}

		public void onUpgradeDef()
		{
			Def ++;
		}

		public int Speed
		{
			get{ return SimpleEnc.decInt(speed); }
			set{ speed = SimpleEnc.encInt(value); }
		}

		/// <summary>
		/// 1.0 at level 0 rising to 1.5 at the cap; BonusGold, BonusExp, HeadBonusGold and
		/// HeadBonusExp use the same shape.
		/// </summary>
		public static float SpeedSkill()
		{
			float mySpeed = (float)PlayerData.Ability.Speed / (float)PlayerData.toInt(MaxSpeed);
			return 1.0f+0.5f*mySpeed;
		}

		public void onUpgradeSpeed()
		{
			Speed ++;
		}

		public int ReloadSpeed
		{
			get{ return SimpleEnc.decInt(reloadSpeed); }
			set{ reloadSpeed = SimpleEnc.encInt(value); }
		}

		public static float ReloadSkill(float reloadTime)
		{
			float myReloadSpeed = (float)PlayerData.Ability.ReloadSpeed / (float)PlayerData.toInt(MaxReloadSpeed);

			// Clamp keeps the reduction at most half, so reloadTime 2 with level 5 of 5 gives 1
			// and higher levels give the same.
			if(myReloadSpeed > 1) myReloadSpeed = 1;
			return reloadTime - myReloadSpeed*reloadTime/2;
		}

		public void onUpgradeReloadSpeed()
		{
			ReloadSpeed ++;
		}

		public int BonusGold
		{
			get{ return SimpleEnc.decInt(bonusGold); }
			set{ bonusGold = SimpleEnc.encInt(value); }
		}

		public static float BonusGoldSkill()
		{
			float myBonusGold = (float)PlayerData.Ability.BonusGold / (float)PlayerData.toInt(MaxBonusGold);
			return 1.0f+0.5f*myBonusGold;
		}

		public void onUpgradeGold()
		{
			BonusGold ++;
		}

		public int BonusExp
		{
			get{ return SimpleEnc.decInt(bonusExp); }
			set{ bonusExp = SimpleEnc.encInt(value); }
		}

		public static float BonusExpSkill()
		{
			float myBonusExp= (float)PlayerData.Ability.BonusExp / (float)PlayerData.toInt(MaxBonusExp);
			return 1.0f+0.5f*myBonusExp;
		}

		public void onUpgradeExp()
		{
			BonusExp ++;
		}

		public int Heal
		{
			get{ return SimpleEnc.decInt(heal); }
			set{ heal = SimpleEnc.encInt(value); }
		}

		public static float HealSkill()
		{
			// Result runs from this base up to 1.5 times it at the cap.
			float baseAmountOfheal = 0.0055555557f;
			float myHeal = (float)PlayerData.Ability.Heal / (float)PlayerData.toInt(MaxHeal);
			return baseAmountOfheal + baseAmountOfheal*(0.5f*myHeal);
		}

		public void onUpgradeHeal()
		{
			Heal ++;
		}
		
		public int Power
		{
			get{ return SimpleEnc.decInt(power); }
			set{ power = SimpleEnc.encInt(value); }
		}

		/// <summary>
		/// Gains only a quarter per full cap: 1.0 at level 0, 1.25 at the cap; HeadPowerSkill is
		/// the same.
		/// </summary>
		public static float PowerSkill()
		{
			float myPower= (float)PlayerData.Ability.Power / (float)PlayerData.toInt(MaxPower);
			return 1.0f+0.25f*myPower;
		}

		public void onUpgradePower()
		{
			Power ++;
		}

		public int HeadPower
		{
			get{ return SimpleEnc.decInt(headPower); }
			set{ headPower = SimpleEnc.encInt(value); }
		}
		
		public static float HeadPowerSkill()
		{
			float myPower= (float)PlayerData.Ability.HeadPower / (float)PlayerData.toInt(MaxHeadPower);
			return 1.0f+0.25f*myPower;
		}
		
		public void onUpgradeHeadPower()
		{
			HeadPower ++;
		}

		public int HeadBonusGold
		{
			get{ return SimpleEnc.decInt(headBonusGold); }
			set{ headBonusGold = SimpleEnc.encInt(value); }
		}
		
		public static float HeadBonusGoldSkill()
		{
			float myHeadBonusGold= (float)PlayerData.Ability.HeadBonusGold / (float)PlayerData.toInt(MaxHeadBonusGold);
			return 1.0f+0.5f*myHeadBonusGold;
		}
		
		public void onUpgradeHeadBonusGold()
		{
			HeadBonusGold ++;
		}
		public int HeadBonusExp
		{
			get{ return SimpleEnc.decInt(headBonusExp); }
			set{ headBonusExp = SimpleEnc.encInt(value); }
		}
		
		public static float HeadBonusExpSkill()
		{
			float myHeadBonusExp= (float)PlayerData.Ability.HeadBonusExp / (float)PlayerData.toInt(MaxHeadBonusExp);
			return 1.0f+0.5f*myHeadBonusExp;
		}
		
		public void onUpgradeHeadBonusExp()
		{
			HeadBonusExp ++;
		}

		/// <summary>
		/// Zeroes levels only; MaxHP is not recomputed here.
		/// </summary>
		public void reset()
		{
			HP = 0;
			Aim = 0;
			Def = 0;
			Speed = 0;
			ReloadSpeed = 0;
			BonusGold = 0;
			BonusExp = 0;
			Heal = 0;
			Power = 0;
			
			HeadPower = 0;
			HeadBonusGold = 0;
			HeadBonusExp = 0;
		}
		#endregion
	}
	/// <summary>
	/// Created on first instance() call; SkillPoint and ScoreCRC read it directly, so instance()
	/// must have run before them.
	/// </summary>
	private static PlayerData self;
	/// <summary>
	/// Heart is stored as the entry at the heart count's index, so counts 0 to 10 are the only
	/// storable values.
	/// </summary>
	private static string[] alphaNumber = new string[]
	{"_ze_ro_",
	 "_on_e_",
	 "_tw_o_",
	 "_thr_ee_",
	 "_fo_ur_",
	 "_fi_ve_",
	 "_si_x_",
	 "_se_ven_",
	 "_ei_ght_",
	 "_ni_ne_",
	 "_t_en_"
	};

	/// <summary>
	/// Parsed by MaxEXP on each call; addEXP is the per-level step.
	/// </summary>
	private static string baseEXP = "200";
	private static float addEXP = 100.0f;

	private string Weapon; 
	public AbilityDef ability = new AbilityDef();

	private int gold = SimpleEnc.encInt(0);
	private int level = SimpleEnc.encInt(1);	
	private int exp = SimpleEnc.encInt(0);
	private int maxHP = SimpleEnc.encInt(100);
	private int score = SimpleEnc.encInt(0);
	private int waveScore = SimpleEnc.encInt(0);
	/// <summary>
	/// Static and raw, so unset entries hold plain 0, which GetScore treats as zero without
	/// decoding.
	/// </summary>
	public static int[] Scores = new int[Define.Worlds.Length];
	private int maxWave = SimpleEnc.encInt(0);
	/// <summary>
	/// Stored as "_n_" text and parsed by stripping underscores.
	/// </summary>
	private string scoreCRC = "_0_";
	private string skillPoint = "_0_";
	private string heartCount = alphaNumber[0];

	/// <summary>
	/// Keyed by (int)Item.Type; reset fills it with "-1" for every weapon in Item.WeaponList.
	/// </summary>
	private Dictionary<int, string> weaponStatus = new Dictionary<int, string> ();

	/// <summary>
	/// Like Scores, an unset world is raw 0; GetMaxWave returns 0 for it.
	/// </summary>
	private int[] maxWaves = new int[Define.Worlds.Length];

	/// <summary>
	/// Filled from storage by load or loadOld; IsValidPublicData compares it with the current
	/// leaderboard ID.
	/// </summary>
	public static string publicDataID = string.Empty;
	/// <summary>
	/// Weapon that reset equips and that save writes when no map or player is loaded.
	/// </summary>
	public static Item.Type publicDataWeaopn = Item.Type.W_USP;

	public static PlayerData instance()
	{
		if(PlayerData.self == null)
		{
			self = new PlayerData();
		}

		return self;
	}
	
	/// <summary>
	/// Needs GameMap.Player to exist, since it ends by equipping publicDataWeaopn. Guarantees the
	/// W_USP item is at least level 1 before that.
	/// </summary>
	public static void reset()
	{		
		if(Item.getItem(Item.Type.W_USP).ItemLevel <= 0)
			Item.getItem(Item.Type.W_USP).ItemLevel = 1;

		Heart = 3;
		Score = 0;
		ScoreCRC = 0;
		for(int i=0; i<Define.Worlds.Length; ++i)
		{
			SetScore(i, 0);
		}

		for(int i=0; i<Item.WeaponList.Length; ++i)
		{
			setWeaponStatus((int)Item.WeaponList[i].type, "-1");
		}

		GameMap.Player.eqiupWeapon(PlayerData.publicDataWeaopn);
	}

	public static AbilityDef Ability
	{ 
		get { return instance().ability; }
	}

	public static int Heart
	{
		// Linear search for the stored word; a string matching no entry reads as 0.
		get { 
			int size = alphaNumber.Length;
			string value = instance().heartCount;
			for(int i=0; i< size; ++i)
			{
				if(value.Equals(alphaNumber[i]))
				{
				return i;
				}
			}
			return 0;
		}
		set { 
			// Throws IndexOutOfRangeException for values outside 0 to 10.
			instance().heartCount = alphaNumber[value];		
		}
	}
	
	public static int Gold
	{
		get { return SimpleEnc.decInt(PlayerData.instance().gold); }
		set { PlayerData.instance().gold = SimpleEnc.encInt(value); }		
	}
	
	public static int Level
	{
		get { return SimpleEnc.decInt(PlayerData.instance().level); }
		set { PlayerData.instance().level = SimpleEnc.encInt(value); }		
	}

	public static int Exp
	{
		get { return SimpleEnc.decInt(PlayerData.instance().exp); }
		// Rolls over at most one level per assignment: at level 1 (MaxEXP 200) setting 250 leaves
		// 50 and Level 2. A value of two or more thresholds stays above MaxEXP.
		set { 
			int maxExp = MaxEXP;

			if(value >= maxExp)
			{
				value -= maxExp;
				Level ++;
			}

			PlayerData.instance().exp = SimpleEnc.encInt(value); 
		}		
	}

	public static int MaxEXP
	{
		// Grows with Level: level 1 gives 200; level 2 gives 200 + 100*(1/5) + 100 = 320; level 3
		// gives 320 + 40 + 100 = 460. The int cast truncates each step.
		get { 
			int expCount = int.Parse(baseEXP);
			int lv = Level;
			for(int i=1; i<lv; ++i)
			{
				expCount = (int)(expCount + addEXP*((float)i/5.0f)+addEXP);
			}

			return expCount;
		}
	}

	public static int MaxHP
	{
		get { return SimpleEnc.decInt(PlayerData.instance().maxHP); }
		set { PlayerData.instance().maxHP = SimpleEnc.encInt(value); }		
	}

	
	public static int SkillPoint
	{
		get { 
			// The stored string looks like "_5_"; removing underscores leaves the digits for
			// int.Parse.
			return int.Parse(PlayerData.self.skillPoint.Replace("_",string.Empty));
		}
		set { PlayerData.self.skillPoint = "_"+value+"_";}		
	}

	public static void SetScore(int world, int score)
	{
		Scores[world] = SimpleEnc.encInt(score);
	}

	public static int GetScore(int world)
	{
		// Raw 0 means never set, so it skips decoding.
		if(Scores[world] == 0)
		{
			return 0;
		}
		return SimpleEnc.decInt(Scores[world]);
	}

	public static int Score
	{
		get { 
			return SimpleEnc.decInt(PlayerData.instance().score); 
			}
		set { 
			PlayerData.instance().score = SimpleEnc.encInt(value); 
		}		
	}
	
	public static int ScoreCRC
	{
		get { return int.Parse(PlayerData.self.scoreCRC.Replace("_",string.Empty)); }
		set { PlayerData.self.scoreCRC = "_"+value+"_";}		
	}	
	
	public static int WaveScore
	{
		get { return SimpleEnc.decInt(PlayerData.instance().waveScore); }
		set { PlayerData.instance().waveScore = SimpleEnc.encInt(value); }		
	}

	public static int GetMaxWave(int world)
	{
		if(instance().maxWaves[world] == 0)
		{
			return 0;
		}
		return SimpleEnc.decInt(instance().maxWaves[world]);
	}
	public static void SetMaxWave(int world, int wave)
	{
		instance().maxWaves[world] = SimpleEnc.encInt(wave);
	}

	public static int MaxWave
	{
		get { return SimpleEnc.decInt(PlayerData.instance().maxWave); }
		set { PlayerData.instance().maxWave = SimpleEnc.encInt(value); }		
	}
	
	/// <summary>
	/// Returns null for a weapon index never set, which callers must handle.
	/// </summary>
	public static string getWeaponStatus(int idx)
	{
		if(PlayerData.instance().weaponStatus.ContainsKey(idx))
		{
			return PlayerData.instance().weaponStatus[idx];
		}
		else
		{
			return null;
		}
	}

	/// <summary>
	/// Adds or overwrites, so repeated calls with one index keep only the last value.
	/// </summary>
	public static void setWeaponStatus(int idx, string val)
	{
		if(!PlayerData.instance().weaponStatus.ContainsKey(idx))
		{
			PlayerData.instance().weaponStatus.Add(idx,val);
		}
		else
		{
			PlayerData.instance().weaponStatus[idx] = val;
		}
	}

	/// <summary>
	/// Strips every underscore before parsing, so "_10_" gives 10; a string with other non-digit
	/// text throws FormatException.
	/// </summary>
	public static int toInt(string arg)
	{
		return int.Parse(arg.Replace("_",string.Empty));
	}

	public static void update()
	{
		PlayerData.save();
	}

	/// <summary>
	/// Shared keys (id, gold, maxwave_N) go through SetShare*, the rest under the "gunner" private
	/// group. DB.save() is called only after every value is set.
	/// </summary>
	public static void save()
	{
		#region Public Data
		UserData.SetShareStr("id", Leaderboard.ID);
		UserData.SetShareInt("gold", Gold);

		// With no map or player loaded, the weapon last read from a save (the one the next run
		// equips) is stored as the equipped weapon.
		if(GameMap.instance != null 
		   && GameMap.Player != null)
			UserData.SetPrivateStr("gunner", "weapon", GameMap.Player.Weapon.Type.ToString());
		else
			UserData.SetPrivateStr("gunner", "weapon", publicDataWeaopn.ToString());
		
		// Exp is saved as the value left after rollover, so reloading it under the saved Level
		// restores the same state.
		UserData.SetPrivateInt("gunner", "heart", Heart);
		UserData.SetPrivateInt("gunner", "level", Level);		
		UserData.SetPrivateInt("gunner", "exp", Exp);

		UserData.SetPrivateInt("gunner", "skillpoint", SkillPoint);

		UserData.SetPrivateInt("gunner", "score", WaveScore);		
		UserData.SetPrivateInt("gunner", "scorecrc", ScoreCRC);		

		// Continue data is written only while a map exists, as world*1000 + wave: world 2 wave 15
		// gives 2015.
		if(GameMap.instance != null)
		{
			UserData.SetPrivateInt("gunner", "continue", (GameMap.World*1000)+GameMap.Wave);
		}
		
		for(int i=0; i<Item.WeaponList.Length; ++i)
		{	
			UserData.SetPrivateInt("gunner", Item.WeaponList[i].type.ToString(), Item.WeaponList[i].ItemLevel);
		}
		
		for(int i=0; i<Item.SkillList.Length; ++i)
		{
			UserData.SetPrivateInt("gunner", Item.SkillList[i].type.ToString(), Item.SkillList[i].ItemLevel);
		}

		for(int i=0; i<Define.Worlds.Length; ++i)
		{	
			UserData.SetShareInt("maxwave_" + i, GetMaxWave(i));
		}
		#endregion

		DB.save();
	}
	
	/// <summary>
	/// Order matters: Level is set before Exp because the Exp setter compares against MaxEXP, which
	/// depends on Level.
	/// </summary>
	public static void load()
	{
		publicDataID = UserData.GetShareStr("id");
		Gold = UserData.GetShareInt("gold");

		Heart = UserData.GetPrivateInt("gunner", "heart");
		Level = UserData.GetPrivateInt("gunner", "level");		
		Exp = UserData.GetPrivateInt("gunner", "exp");
		SkillPoint = UserData.GetPrivateInt("gunner", "skillpoint");
		// Both the running score and wave score start from the one stored "score" value.
		WaveScore = Score = UserData.GetPrivateInt("gunner", "score");
		ScoreCRC = UserData.GetPrivateInt("gunner", "scorecrc");
		
		// Enum.Parse throws if the stored name is not an Item.Type member.
		if(UserData.GetPrivateStr("gunner", "weapon") != null)
			publicDataWeaopn = (Item.Type)System.Enum.Parse(typeof(Item.Type),  UserData.GetPrivateStr("gunner", "weapon"));
		
		for(int i=0; i<Item.WeaponList.Length; ++i)
		{

			Item.status w = Item.getItem(Item.WeaponList[i].type);
			if(w != null)
			{
				w.ItemLevel = UserData.GetPrivateInt("gunner", Item.WeaponList[i].type.ToString());
			}

		}
		
		for(int i=0; i<Item.SkillList.Length; ++i)
		{
			Item.status w = Item.getItem(Item.SkillList[i].type);
			if(w != null)
			{
				w.ItemLevel = UserData.GetPrivateInt("gunner", Item.SkillList[i].type.ToString());
			}
		}

		for(int i=0; i<Define.Worlds.Length; ++i)
		{		
			SetMaxWave(i, UserData.GetShareInt("maxwave_" + i));
		}

		#region Ability
		// The ability levels mirror the skill items' ItemLevel values just loaded, so Item levels
		// must be read first.
		instance().ability.Aim = Item.getItem(Item.Type.S_AIM).ItemLevel;
		instance().ability.BonusExp = Item.getItem(Item.Type.S_BONUS_EXP).ItemLevel;
		instance().ability.BonusGold = Item.getItem(Item.Type.S_BONUS_GOLD).ItemLevel;
		instance().ability.Def = Item.getItem(Item.Type.S_DEF).ItemLevel;
		instance().ability.Heal = Item.getItem(Item.Type.S_RECOVERY).ItemLevel;
		instance().ability.HP = Item.getItem(Item.Type.S_HP).ItemLevel;
		instance().ability.ReloadSpeed = Item.getItem(Item.Type.S_RELOAD_SPEED).ItemLevel;
		instance().ability.Speed = Item.getItem(Item.Type.S_SPD).ItemLevel;
		instance().ability.Power = Item.getItem(Item.Type.S_POWER).ItemLevel;

		instance().ability.HeadPower = Item.getItem(Item.Type.S_HEAD_POWER).ItemLevel;
		instance().ability.HeadBonusExp = Item.getItem(Item.Type.S_HEAD_BONUS_EXP).ItemLevel;
		instance().ability.HeadBonusGold = Item.getItem(Item.Type.S_HEAD_BONUS_GOLD).ItemLevel;
		#endregion
		
	}
	
	/// <summary>
	/// Any positive packed value counts; 0, written by removeContinueData, means none.
	/// </summary>
	public static bool hasContinueData()
	{
		int data = UserData.GetPrivateInt("gunner", "continue");
		if(data <= 0)
			return false;
		return true;
	}
	
	/// <summary>
	/// Integer division of the packed value, e.g. 2015 gives world 2; ContinueWave's modulo gives
	/// 15. Waves of 1000 or more do not unpack correctly.
	/// </summary>
	public static int ContinueWorld()
	{
		int data = UserData.GetPrivateInt("gunner", "continue");
		return data/1000;
	}
	
	public static int ContinueWave()
	{
		int data = UserData.GetPrivateInt("gunner", "continue");
		return data%1000;
	}
	
	/// <summary>
	/// Runs only when public_data.dat exists. The file is deleted only after IsValidPublicData
	/// passes and save has run, so rejected data stays on disk.
	/// </summary>
	public static void _convert_()	
	{
		if(IsExistPublicData())
		{
			loadOld();

			if(IsValidPublicData())
			{					
				if(GameMap.Wave > 1)
				{
					// Continue data is always filed under world 1 here, with maxwave_1 set to
					// match.
					UserData.SetPrivateInt("gunner", "continue", 1000+GameMap.Wave);
					UserData.SetShareInt("maxwave_1", MaxWave);
					SetMaxWave(1, MaxWave);
				}				
				save();

				ES2.Delete("public_data.dat");
			}
		}
	}
	
	/// <summary>
	/// Builds newline-separated key=value lines ending with "maxwave=1:N", the format loadOld
	/// parses. Needs GameMap.Player to exist.
	/// </summary>
	public static void saveOld()
	{		
		string packet = string.Empty;		
		
		packet += "id="+Leaderboard.ID+"\n";
		publicDataID = Leaderboard.ID;
		packet += "heart="+Heart+"\n";
		packet += "gold="+Gold+"\n";
		packet += "level="+Level+"\n";
		packet += "exp="+Exp+"\n";			
		
		packet += "skillpoint="+SkillPoint+"\n";
		packet += "score="+Score+"\n";
		packet += "scorecrc="+ScoreCRC+"\n";		
		
		packet += "weapon="+GameMap.Player.Weapon.Type.ToString()+"\n";
		publicDataWeaopn = GameMap.Player.Weapon.Type;			
		for(int i=0; i<Item.WeaponList.Length; ++i)
		{
			packet += Item.WeaponList[i].type.ToString() +"="+Item.WeaponList[i].ItemLevel+"\n";
		}
		//----------------------------------------------skill
		for(int i=0; i<Item.SkillList.Length; ++i)
		{
			packet += Item.SkillList[i].type.ToString() +"="+Item.SkillList[i].ItemLevel+"\n";
		}
				
		packet += "wave="+GameMap.Wave+"\n";
		// Records the larger of the current wave and the stored MaxWave, prefixed by world 1 and a
		// colon.
		packet += "maxwave=1:"+Mathf.Max(GameMap.Wave, MaxWave);
		
		string cryptEncode = AES.Encrypt(packet);			
		ES2.Save(cryptEncode, "public_data.dat" + "?tag=pubd");
	}
	
	public static void loadOld()
	{
		if(IsExistPublicData())
		{
			string cryptDecode = ES2.Load<string>("public_data.dat" +"?tag=pubd");
			
			string packet = AES.Decrypt(cryptDecode);
			
			string[] items = packet.Split('\n');
			
			for(int i=0; i<items.Length ;i ++)
			{	
				string[] item = items[i].Split('=');
				
				// Skips keys of one character or less, such as the empty trailing piece after a
				// split.
				if(item[0].Length <= 1) continue;
				if(item[0].Equals("id"))
				{
					publicDataID = item[1];
				}
				else if(item[0].Equals("heart"))
				{
					Heart = int.Parse(item[1]);
				}
				else if(item[0].Equals("gold"))
				{
					Gold = int.Parse(item[1]);
				}
				else if(item[0].Equals("level"))
				{
					Level = int.Parse(item[1]);
				}
				else if(item[0].Equals("exp"))
				{
					Exp = int.Parse(item[1]);
				}	
				else if(item[0].Equals("skillpoint"))
				{
					SkillPoint = int.Parse(item[1]);
				}
				else if(item[0].Equals("score"))
				{
					WaveScore = Score = int.Parse(item[1]);
				}
				else if(item[0].Equals("scorecrc"))
				{
					ScoreCRC = int.Parse(item[1]);
				}
				else if(item[0].Equals("weapon"))
				{										
					publicDataWeaopn = (Item.Type)System.Enum.Parse(typeof(Item.Type), item[1]);					
				}
				else if(item[0].Equals("wave"))
				{
					GameMap.Wave = int.Parse(item[1]);
				}
				else if(item[0].Equals("maxwave"))
				{
					// Takes only the part after the colon, so the world prefix is ignored.
					MaxWave = int.Parse(item[1].Split(':')[1]);
				}
				else if(item[0][0] == 'W' && item[0][1] == '_')
				{
					Item.status w = Item.getItem((Item.Type)System.Enum.Parse(typeof(Item.Type), item[0]));
					if(w != null)
					{
						w.ItemLevel = int.Parse(item[1]);
					}
				}			
				else if(item[0][0] == 'S' && item[0][1] == '_')
				{				
					Item.status w = Item.getItem((Item.Type)System.Enum.Parse(typeof(Item.Type), item[0]));
					if(w != null)
					{
						w.ItemLevel = int.Parse(item[1]);
					}
				}
				Debug.Log(item[0] +" , "+item[1]);
			}
			
			
			#region Ability
			instance().ability.Aim = Item.getItem(Item.Type.S_AIM).ItemLevel;
			instance().ability.BonusExp = Item.getItem(Item.Type.S_BONUS_EXP).ItemLevel;
			instance().ability.BonusGold = Item.getItem(Item.Type.S_BONUS_GOLD).ItemLevel;
			instance().ability.Def = Item.getItem(Item.Type.S_DEF).ItemLevel;
			instance().ability.HP = Item.getItem(Item.Type.S_HP).ItemLevel;
			instance().ability.ReloadSpeed = Item.getItem(Item.Type.S_RELOAD_SPEED).ItemLevel;
			instance().ability.Speed = Item.getItem(Item.Type.S_SPD).ItemLevel;
			#endregion
		}
		
	}
	
	/// <summary>
	/// Clears the packed continue value to 0, resets the wave to 1 and saves at once; needs
	/// GameMap.instance to be non-null.
	/// </summary>
	public static void removeContinueData() {
		UserData.SetPrivateInt("gunner", "continue", 0);
		GameMap.Wave = 1;
		GameMap.instance.gameStartType = "newgame";
		save();
	}
	
	/// <summary>
	/// Accepts the stored ID only when it is non-empty and equals Leaderboard.ID, or when the
	/// current ID equals the fixed literal, whatever the stored ID.
	/// </summary>
	public static bool IsValidPublicData() {
		if((publicDataID != null && !publicDataID.Equals(string.Empty) &&
		    publicDataID.Equals(Leaderboard.ID)) ||
		   Leaderboard.ID.Equals("sampleplayer01"))
		{
			return true;
		}
		return false;
	}
	
	public static bool IsExistPublicData()
	{
		return ES2.Exists("public_data.dat");
	}
	
}
