/*
 * World card for world selection. set takes the world from Define.Worlds by item index, sets its
 * sprite and names the object after the world number, which UIWorldList parses on click. Unlocked
 * worlds show number and name at full color; locked worlds show the lock, the price and a grey
 * sprite.
 */
using UnityEngine;

public class UIWorld : MonoBehaviour
{
    public GameObject infoObject;
    public GameObject lockObject;

    public tk2dSprite sprite;
    public tk2dTextMesh price;
    public tk2dTextMesh worldNumber;
    public tk2dTextMesh worldName;


    void Start()
    {

    }

    void Update()
    {

    }

    public void set(int worldIdx)
    {
        int number = Define.Worlds[worldIdx].number;
        sprite.spriteId = Define.Worlds[worldIdx].spriteID;
        gameObject.name = number.ToString();

        if(UserData.IsUnlockWorld(number)){
            lockObject.SetActive(false);
            infoObject.SetActive(true);

            worldNumber.text = "WORLD  " + number;
            worldName.text = Define.Worlds[worldIdx].name;
            sprite.color = new Color(1, 1, 1, 1);
        }else{
            lockObject.SetActive(true);
            infoObject.SetActive(false);

            price.text = Define.Worlds[worldIdx].price.ToString();
            sprite.color = new Color(150/255F, 150/255F, 150/255F, 1);
        }
    }
}
