/*
 * Scales the experience bar's x to Exp / MaxEXP × 50 and re-reads MaxEXP only when Level changes;
 * 30 of 120 gives 12.5. time starts at 0.1, so the first frame draws.
 */
using UnityEngine;

public class UIExp : MonoBehaviour {
	public tk2dSprite expBar;
	int lastMaxExp = 0;
	int lastLevel = 0;
	private float time = 0.1f;
	
	// Update is called once per frame
	void Update () 
	{
		time +=Time.deltaTime;
		if(0.1f <= time)
		{
			if(lastLevel != PlayerData.Level)
			{
				lastLevel = PlayerData.Level;
				lastMaxExp = PlayerData.MaxEXP;
			}
			float scale = (float)PlayerData.Exp / (float)lastMaxExp;
			expBar.scale = new Vector3(scale * 50, expBar.scale.y, 5);
		}
	}
}
