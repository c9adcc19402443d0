using UnityEngine;

public class UIBullets : MonoBehaviour {

	public tk2dTextMesh bulletText;
	
	private Player player;
	private float time = 0.05f;
	
	// Use this for initialization
	void Start () {
		player = GameMap.Player;
	}
	
	// Update is called once per frame
	void Update () {
		time += Time.deltaTime;
		if(0.1f <= time)
		{
			
			// The label reads the equipped weapon's current and max ammo, for example 12/30.
			bulletText.text = player.Weapon.CurBullet.ToString() + "/" + player.Weapon.MaxBullet.ToString();
		}
	}
}
