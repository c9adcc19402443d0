/*
 * Every 0.05 seconds rewrites the label as current over max HP, e.g. "35 / 100"; time starts at
 * 0.05, so the first frame already fills it.
 */
using UnityEngine;

public class UIHP : MonoBehaviour
{
	public tk2dTextMesh	text;
	private int	lastMaxHP = 0;

	private float	time	= 0.05f;

	// Update is called once per frame
	void Update ()
	{
		time += Time.deltaTime;
		if(0.05f <= time)
		{
			lastMaxHP = PlayerData.MaxHP;
	
			text.text	= GameMap.Player.HP + " / " + lastMaxHP;
	
			time = 0;
		}
	}
}
