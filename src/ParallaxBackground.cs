/*
 * Shifts each background layer against the player's x, with later entries moving less: layer 0
 * moves by x/5 and layer 1 by x/10.
 */
using UnityEngine;

public class ParallaxBackground : MonoBehaviour
{
	public GameObject[] lists;
	
	void Start ()
	{
	}
	
	void Update ()
	{
		if(GameMap.Player == null) return;
		
		Vector3 screenPoint = Camera.mainCamera.WorldToScreenPoint(GameMap.Player.transform.position);
		
		for(int i = 0; i<lists.Length;++i)
		{
			lists[i].transform.localPosition = new Vector3(-GameMap.Player.transform.position.x/(5+i*5), lists[i].transform.localPosition.y, 0);
		}
	}
}
