/*
 * Each physics step rotates this object to the player's LookAt, flipping it 180° on y and
 * mirroring the angle outside the range -80 to 90.
 */
using UnityEngine;

public class LookAtPlayerDirection : MonoBehaviour {

	private float rSpeed = 1f;
	
	void Start () 
	{
	}
	
	void Update () 
	{
	}
	
	void FixedUpdate () 
	{
		float angle = GameMap.Player.LookAt;
		if(-80f <= angle && angle < 90f) {
			angle--;
			transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, angle));
		}
		else {
			angle = -angle - 180f - 1;
			transform.rotation = Quaternion.Euler(new Vector3(0f, 180f, angle));
		}
	}
}
