using UnityEngine;

public class MonsterLookAtPlayer : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	float calTime = 0;
	/// <summary>
	/// Facing is rechecked every 0.15 s, not every frame. Yaw 0 is used when the player is on the
	/// left, 180 otherwise, and z tilt is kept.
	/// </summary>
	void Update () {
		calTime += Time.deltaTime;
		
		if(0.15f <= calTime)
		{
			calTime = 0;
			if(GameMap.Player.transform.position.x < transform.position.x)
			{
				transform.localEulerAngles = new Vector3(0,0,transform.localEulerAngles.z);
			}
			else
			{
				transform.localEulerAngles = new Vector3(0,180,transform.localEulerAngles.z);
			}
		}
		
	}
}
