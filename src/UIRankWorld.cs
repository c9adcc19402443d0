/*
 * One world entry in the ranking world picker. set copies the world number and sprite from
 * Define.Worlds by item index, names the object after the number and makes it opaque. Enable dims
 * sprite, label and border to half alpha when false; its getter reads only the sprite alpha.
 */
using UnityEngine;

public class UIRankWorld : MonoBehaviour {
    public tk2dSprite sprite;
    public tk2dTextMesh worldNumber;
    public tk2dSlicedSprite border;

    public int WorldNumber { get; set; }
    public int ItemIndex { get; set; }

    public void set(int worldIdx) {

        ItemIndex = worldIdx;

        int number = Define.Worlds[worldIdx].number;
        sprite.spriteId = Define.Worlds[ worldIdx ].spriteID;
        gameObject.name = number.ToString();

        worldNumber.text = "WORLD  " + number;

        sprite.color = new Color(1, 1, 1, 1);

        WorldNumber = number;
    }

    public bool Enable {
        get {
            return sprite.color.a == 1;
        }
        set {
            float a = (value) ? 1 : 0.5F;
            sprite.color = new Color(1, 1, 1, a);
            worldNumber.color = new Color(1, 1, 1, a);
            border.color = new Color(1, 1, 1, a);

        }
    }
}
