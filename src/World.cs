/*
 * Activates this world's monster generator. It hands the generator, the left and right walls and
 * the last wave number to the shared GameMap instance and its follow2d.
 */
using UnityEngine;

public class World : MonoBehaviour
{

    public GameObject generator;
    public Transform rightWall;
    public Transform leftWall;
    public int lastWorld;

    public void init()
    {
        
        generator.gameObject.SetActive(true);

        GameMap.instance.rightWall = rightWall;
        GameMap.instance.leftWall = leftWall;

        GameMap.instance.follow2d.right = rightWall;
        GameMap.instance.follow2d.left = leftWall;

        GameMap.instance.monsterGenerator = generator.GetComponent<MonsterGenerator>();
        GameMap.LastWave = lastWorld;
    }
}
