/*
 * Runs a wave-based game session on one scene object. GameStart clears the map, loads the selected
 * world prefab, obtains a player and then goes to NewGame or ContinueGame, and both end in
 * levelStart. levelStart shows the wave banner and picks the music, and the banner's callback
 * gives the monster generator its point budget for the wave. Spawns are drawn from a queue of
 * pending monsters, live ones are tracked through registMonster and deadMonster, and the last
 * death of a wave starts coNextLevel. That coroutine either starts the next wave or completes the
 * world after LastWave.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class GameMap : MonoBehaviour
{
    public string gameStartType = "newgame";

    /// <summary>
    /// World, last wave, wave and live-monster count are stored only in SimpleEnc-encoded form. The
    /// properties further down decode on read and encode on write, so other code should go through
    /// those properties.
    /// </summary>
    private int encWorld = SimpleEnc.encInt(1);
    private int encLastWave = SimpleEnc.encInt(1);
    /// <summary>
    /// Wave is static, so it keeps its value across GameStart calls, and ContinueGame replays
    /// whatever wave it holds without setting it.
    /// </summary>
    static int encWave = SimpleEnc.encInt(1);
    private int encMonsterCount = SimpleEnc.encInt(0);
    static public int Wave
    {
        get { return SimpleEnc.decInt(encWave); }
        set { encWave = SimpleEnc.encInt(value); }
    }
    /// <summary>
    /// Queue of monsters still to spawn this wave: pushMonster adds to the back and popMonster
    /// takes from the front.
    /// </summary>
    List<MonsterEnum> leftMonsters;
    /// <summary>
    /// Monsters currently alive. registMonster adds to it, deadMonster removes from it, and clear
    /// releases them all and empties it.
    /// </summary>
    List<IMonster> monsters;

    public MonsterGenerator monsterGenerator;
    public UIWave uiWave;

    public Transform rightWall;
    public Transform leftWall;
    public Player player;
    public SmoothFollow2D follow2d;

    static GameMap self;
    /// <summary>
    /// Finds the scene's GameMap on first access and runs init so both lists exist. GameStart,
    /// World, LastWave and MonsterCount read self directly, so this getter must have run at least
    /// once before they are used.
    /// </summary>
    static public GameMap instance
    {
        get
        {
            if (null == self)
            {
                self = FindObjectOfType(typeof(GameMap)) as GameMap;
                if (self != null)
                {
                    self.init();
                }
            }
            return self;
        }
    }

    void OnApplicationQuit()
    {
        self = null;
    }

    void init()
    {
        leftMonsters = new List<MonsterEnum>();
        monsters = new List<IMonster>();
    }

    static public void GameStart()
    {
        // Every child of the map goes (Destroy takes effect at the end of the frame, so the children
        // keep their indices meanwhile). The player leaves the map first, so the hidden player that
        // the Obtain below reuses stays alive; registPlayer puts it back under the map.
        if (self.player != null)
        {
            self.player.transform.parent = null;
        }
        for (int i = 0, count = self.transform.childCount; i < count; ++i)
        {
            Destroy(self.transform.GetChild(i).gameObject);
        }
        System.GC.Collect();
        Leaderboard.RemoveAllCache();

        UIRankDialog.LoadingWorld = World;

        // The world prefab is created after the old children are queued for destruction, so the
        // loop above does not remove it.
        self.loadWorld(World);

        // Empties the monster lists and deactivates pooled objects, except Gold, Shadow and Player
        // ones, before the player is obtained.
        clear();
        if (Player != null)
        {
            Player.gameObject.SetActive(false);
        }
        // Reuses the first inactive pooled Player, which may be the one just deactivated, or
        // instantiates a new one; either way the player comes back active with its pool hooks run.
        ObjectPool.Obtain("Player");

        // Any gameStartType other than "continue" starts a new game.
        if (instance.gameStartType.Equals("continue"))
        {
            ContinueGame();
        }
        else
        {
            NewGame();
        }

        IsPause = false;

        // The camera target is read only after setup, so it follows whichever player is registered
        // by then.
        self.follow2d.target = Player.transform;
        SmoothFollow2D.IsFollow = true;
    }

    static public void NewGame()
    {
        UI.hideGameOver();

        instance.player.gameObject.SetActive(true);
        instance.monsterGenerator.gameObject.SetActive(true);

        UI.showGameScene();

        // The wave is set and the player data and player are reset before levelStart, which
        // snapshots the score for this wave.
        Wave = 1;
        AudioManager.instance.reloadComplete.Play();

        // The double-jump hint is shown only in world 0 to players below level 10, and the
        // tutorial is then told to hide it, passing 30.
        if (World == 0 && PlayerData.Level < 10)
        {
            UI.getTutorial().showDoubleJump();
            UI.getTutorial().hideDoubleJump(30);
        }
        UI.hideMissionComplete();
        
        PlayerData.reset();
        instance.player.reset();
        levelStart(Wave);
    }

    static public void ContinueGame()
    {
        UI.hideGameOver();

        instance.player.gameObject.SetActive(true);
        instance.monsterGenerator.gameObject.SetActive(true);

        UI.showGameScene();

        AudioManager.instance.reloadComplete.Play();
        UI.hideMissionComplete();

        // Rolls the score back to the value levelStart saved at the start of the interrupted wave,
        // so points earned during that wave are lost.
        PlayerData.Score = PlayerData.WaveScore;
        levelStart(Wave);

        // The player is reset after levelStart and then given the weapon stored in PlayerData.
        instance.player.reset();
        instance.player.eqiupWeapon(PlayerData.publicDataWeaopn);
    }

    GameObject worldObject;
    void loadWorld(int world)
    {
        if (worldObject != null)
        {
            DestroyObject(worldObject);
            worldObject = null;
        }

        // Loads the prefab by number; for example, world 2 loads "Worlds/World2". It is then
        // placed at the map's origin as a child and its World component is initialised.
        GameObject go = (GameObject)GameObject.Instantiate(Resources.Load("Worlds/World" + world, typeof(GameObject)));
        go.transform.parent = this.transform;
        go.transform.localPosition = Vector3.zero;
        go.GetComponent<World>().init();

        worldObject = go;
    }

    static public void registPlayer(Player player)
    {
        instance.player = player;
        player.transform.parent = self.transform;
    }

    static public void registMonster(IMonster monster)
    {
        // Remove before Add keeps a monster listed only once, but MonsterCount still goes up on
        // every call. The count can therefore exceed the list length, which is why deadMonster
        // accepts either one reaching zero.
        instance.monsters.Remove(monster);
        instance.monsters.Add(monster);
        MonsterCount++;
        Debug.Log(MonsterCount + "," + ((Monster)monster).transform.position);
    }

    static public void clear()
    {
        instance.monsterGenerator.clear();

        // The loop bound n is read once before any monster is released. After the loop, pooled
        // objects and both lists are reset and the live count goes back to zero.
        for (int i = 0, n = instance.monsters.Count; i < n; ++i)
        {
            ((Monster)instance.monsters[i]).release();
        }
        ObjectPool.Reset();
        instance.leftMonsters.Clear();
        instance.monsters.Clear();
        MonsterCount = 0;
    }

    static public void restart()
    {
        clear();
        instance.player.reset();
        // Lowering Wave makes coNextLevel, which increments first, replay the same wave. For
        // example, wave 7 becomes 6 here and 7 again there, after the usual two-second wait.
        Wave--;
        
        instance.StartCoroutine(instance.coNextLevel());
    }

    static public Player Player
    {
        get
        {
            return instance.player;
        }
    }

    static public void pushMonster(MonsterEnum.Kind kind, MonsterEnum.StatusRate status = null)
    {
        if (status == null)
        {
            status = MonsterEnum.DefaultStatus;
        }
        instance.leftMonsters.Add(new MonsterEnum(kind, status));
    }

    static public MonsterEnum popMonster()
    {
        MonsterEnum monsterEnum = null;
        // Returns the oldest queued monster and removes it, or returns null when the queue is
        // empty.
        if (0 < instance.leftMonsters.Count)
        {
            monsterEnum = instance.leftMonsters[0];
            instance.leftMonsters.Remove(monsterEnum);
        }

        return monsterEnum;
    }

    static public bool IsPause { get; set; }

    static public void deadMonster(Monster monster)
    {
        instance.monsters.Remove(monster);
        MonsterCount--;
        // A wave ends only when the generator has no monster points left, nothing is queued, and
        // no monster is alive by count or by list. IsWaveComplete then stops later deaths from
        // starting a second coNextLevel.
        if (instance.monsterGenerator.Info.MonsterPoint <= 0 && instance.leftMonsters.Count <= 0)
        {
            if (MonsterCount <= 0 || instance.monsters.Count <= 0)
            {
                if (IsWaveComplete == false)
                {
                    instance.StartCoroutine(instance.coNextLevel());
                }
                IsWaveComplete = true;
            }
        }
        Debug.Log(MonsterCount + "," + monster.name + "," + monster.transform.position);
    }

    IEnumerator coNextLevel()
    {
        // The wave is raised and the best wave saved before the two-second delay, and the
        // coroutine then waits out any pause.
        ++Wave;
        PlayerData.SetMaxWave(World, Mathf.Max(PlayerData.GetMaxWave(World), Wave));
        PlayerData.save();

        yield return new WaitForSeconds(2);

        while (IsPause)
        {
            yield return null;
        }

        // With LastWave 30, clearing wave 30 makes Wave 31, so the world ends with missionComplete
        // instead of starting another wave.
        if (Wave > LastWave)
        {
            PlayerData.removeContinueData();
            missionComplete();
        }
        else
        {
            // The player's position is copied before clear and written back after it, so the next
            // wave begins where the player stood.
            Vector3 savePlayerPos = new Vector3(instance.player.transform.position.x,
                instance.player.transform.position.y, instance.player.transform.position.z);

            clear();

            instance.player.transform.position = savePlayerPos;

            instance.monsterGenerator.Info.clear();
            levelStart(Wave);
        }
    }

    static public void levelStart(int wave)
    {
        Wave = wave;

        instance.uiWave.gameObject.SetActive(true);
        // The banner gets nextLevelStart as its callback, and the wave's monster points are set
        // only through that callback.
        instance.uiWave.show(wave, nextLevelStart);

        // Every fifth wave (5, 10, 15, ...) uses the boss track. Each branch starts its track only
        // when it is not already playing, so the music carries on across waves of the same kind.
        if (IsBossLevel)
        {
            if (!AudioManager.instance.bossMusic.isPlaying)
            {
                AudioManager.instance.bossMusic.Play();
            }
            AudioManager.instance.music.Stop();
        }
        else
        {
            if (!AudioManager.instance.music.isPlaying)
            {
                AudioManager.instance.music.Play();
            }
            AudioManager.instance.bossMusic.Stop();
        }

        // The skip button appears only for waves below the best wave already reached in this
        // world.
        if (wave < PlayerData.GetMaxWave(World))
        {
            UI.GameScene.skip.gameObject.SetActive(true);
            UI.GameScene.skip.show();
        }
        IsSkipMode = false;
        IsWaveComplete = false;
        // Saves the score at the start of the wave so ContinueGame can restore it.
        PlayerData.WaveScore = PlayerData.Score;
    }

    static public void nextLevelStart()
    {
        instance.monsterGenerator.Info.MonsterPoint = MonsterGenerator.waveToMonsterPoint(Wave);
    }

    static public float RightWallX
    {
        get { return instance.rightWall.transform.position.x; }
    }

    static public float LeftWallX
    {
        get { return instance.leftWall.transform.position.x; }
    }

    static public void gameOver()
    {
        UI.showGameOver();
        PlayerData.removeContinueData();
    }

    static public void missionComplete()
    {
        // Each remaining heart adds 100000, so a score of 5000 with 3 hearts becomes 305000, which
        // is then stored as the world's score.
        PlayerData.Score += PlayerData.Heart * 100000;
        PlayerData.SetScore(GameMap.World, PlayerData.Score);
        UI.showMissionComplete();
        PlayerData.removeContinueData();
    }

    static public bool IsBossLevel
    {
        get { return Wave % 5 == 0; }
    }

    public static bool IsSkipMode
    {
        get
        {
            // True only while the flag is set and the current wave is below the world's best wave,
            // so skip mode ends on its own once the player reaches new waves.
            return instance.isSkipMode && Wave < PlayerData.GetMaxWave(World);
        }
        set
        {
            instance.isSkipMode = value;
        }
    }
    private bool isSkipMode = false;

    static public bool IsWaveComplete { get; set; }

    static public int World
    {
        get { return SimpleEnc.decInt(self.encWorld); }
        set { self.encWorld = SimpleEnc.encInt(value); }
    }
    static public int LastWave
    {
        get { return SimpleEnc.decInt(self.encLastWave); }
        set { self.encLastWave = SimpleEnc.encInt(value); }
    }
    static public int MonsterCount
    {
        get { return SimpleEnc.decInt(self.encMonsterCount); }
        set { self.encMonsterCount = SimpleEnc.encInt(value); }
    }

    static public void hide()
    {
        // Stops only the boss track. ObjectPool.Clear then deactivates every pooled object except
        // those whose names contain Shadow, which includes the player.
        clear();

        instance.player.gameObject.SetActive(false);
        instance.monsterGenerator.gameObject.SetActive(false);

        AudioManager.instance.bossMusic.Stop();
        ObjectPool.Clear();
    }
}
