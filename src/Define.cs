/*
 * Static table of the selectable worlds. Each row gives a display name, the world number, an
 * unlock price and a sprite index, in that order, because the constructor takes the number before
 * the price.
 */
using UnityEngine;

public class Define
{
    public class WorldDef
    {
        public string name;
        public int price;
        public int number;
        public int spriteID;
        public WorldDef(string name, int number, int price, int spriteID)
        {
            this.name = name;
            this.number = number;
            this.price = price;
            this.spriteID = spriteID;
        }
    }

    public static WorldDef[] Worlds = new WorldDef[]
    {
        new WorldDef("PLAIN", 0, 0, 2),
        new WorldDef("PRISON", 1, 2000, 0),
        new WorldDef("DESERT", 2, 10000, 1),
        new WorldDef("MOUNTAIN", 3, 30000, 3),
    };
}
