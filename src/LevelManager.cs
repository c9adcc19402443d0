/*
 * Scene singleton that is found on first access through instance, which then has init create a
 * private monster list. Clearing the static reference on quit makes the next access search the
 * scene again.
 */
using System.Collections.Generic;
using UnityEngine;

public class LevelManager : MonoBehaviour
{
    static LevelManager self;
    static public LevelManager instance
    {
        get
        {
            if (null == self)
            {
                self = FindObjectOfType(typeof(LevelManager)) as LevelManager;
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
        leftMonsters = new List<IMonster>();
    }
    List<IMonster> leftMonsters;

}
