/*
 * Aims and fires from touch. Each unpaused frame it takes the first touch that is not over a
 * button listed in Joystick, sets LookAt to the screen-space angle in degrees from the weapon to
 * that touch, and calls shot with the weapon's screen position. A touch straight right of the
 * weapon gives 0, and one straight above gives 90.
 */
using UnityEngine;

public class LookAtFinger : MonoBehaviour 
{
	void Start () 
	{
	
	}
	
	void Update () 
	{
		if(GameMap.IsPause) {
			return;
		}
		
		bool isAiming = false;

		Vector3 aimDir = Vector3.zero;
		Vector3 weaponScreenPos = Vector3.zero;
        for (int i = 0; i < Input.touchCount; i++)
        {
			Touch touch = Input.GetTouch(i);

			Vector3 pos = Camera.main.ScreenToWorldPoint(touch.position);

			bool isOnButton = Joystick.IsCollidingButton(touch.position);
			if(isOnButton == false) {
                weaponScreenPos = Camera.main.WorldToScreenPoint(GameMap.Player.WeaponTranfrom.position);

                aimDir = new Vector3(touch.position.x, touch.position.y, 0) - weaponScreenPos;
				
				isAiming = true;
				break;
            }
        }

		if(isAiming) {
			GameMap.Player.LookAt = Mathf.Atan2(aimDir.y, aimDir.x) * Mathf.Rad2Deg;
			GameMap.Player.shot(weaponScreenPos.x, weaponScreenPos.y);
		}
	}
}
