using UnityEngine;

public class LookAtFinger : MonoBehaviour 
{
	void Start () 
	{
	
	}
	
	/// <summary>
	/// Aims at the first touch not on a listed button.
	/// </summary>
	void Update () 
	{
		if(GameMap.IsPause) {
			return;
		}
		
		bool f = false;

		Vector3 src = Vector3.zero;
		Vector3 dest = Vector3.zero;
        for (int i = 0; i < Input.touchCount; i++)
        {
			Touch touch = Input.GetTouch(i);

			Vector3 pos = Camera.main.ScreenToWorldPoint(touch.position);

			bool b = Joystick.IsCollidingButton(touch.position);
			if(b == false) {
                // Screen position of the weapon, which is also what shot receives.
                dest = Camera.main.WorldToScreenPoint(GameMap.Player.WeaponTranfrom.position);

                src = new Vector3(touch.position.x, touch.position.y, 0) - dest;
				
				f = true;
				break;
            }
        }

		if(f) {
			// Atan2 gives -180 to 180 degrees, with 0 pointing right.
			GameMap.Player.LookAt = Mathf.Atan2(src.y, src.x) * Mathf.Rad2Deg;
			GameMap.Player.shot(dest.x, dest.y);
		}
	}
}
