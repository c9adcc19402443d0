/*
 * While the joystick is held, sets LookAt to 90 minus AngleZ and fires each frame.
 */
using UnityEngine;

public class LookAtJoystick : MonoBehaviour 
{
	public JoystickCircle joystick;
	
	void Start () {
	
	}
	
	void Update () 
	{
		if(joystick.IsDown) {
			GameMap.Player.LookAt = -joystick.AngleZ + 90f;
			GameMap.Player.shot(0f, 0f);
		}
	}
}
