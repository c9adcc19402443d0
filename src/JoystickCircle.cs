/*
 * A virtual joystick on the right half of the screen that looks each frame for a right-side touch
 * hitting its collider on layer 5. While pressed, it computes Distance from the background's
 * centre and an AngleZ that turns half as far as the finger does from the first touch's angle. The
 * knob follows the finger inside colliderLength and is pinned to the rim outside it. Subclasses
 * can shift the touch point with revisionPos and read isFirstDown.
 */
using UnityEngine;

public class JoystickCircle : MonoBehaviour {

	private bool isDown;
	private Vector2 mousePos;
	
	private Vector2 defaultPos;
	private float halfScreenWidth;

	public float colliderLength = 0f;
	protected float firstAngleZ;
	protected bool isFirstDown;

	public tk2dSprite joystick;
	public tk2dSprite background;

	protected Vector2 revisionPos = Vector2.zero;

	void Start ()
	{
		halfScreenWidth = Screen.width / 2f;
	}

	protected virtual void Update ()
	{
		if(GameMap.IsPause) {
			return;
		}
		
		defaultPos = background.transform.position;

		bool hasRightTouch = false;

		bool isHit = false;

        if (Input.touchCount > 0)
        {
            for (int i = 0; i < Input.touchCount; i++)
            {
                Touch touch = Input.GetTouch(i);

                if (touch.position.x < Screen.width / 2f)
                {
                    // 좌측 스크린인 경우 무시
                    continue;
                }

				hasRightTouch = true;

                mousePos = UICamera.Camera.ScreenToWorldPoint(touch.position);
                RaycastHit2D hit2D = Physics2D.Raycast(mousePos, Vector2.zero, 10f, 1 << 5);
                if (collider2D == hit2D.collider)
                {
					if(isDown == false) {
						firstAngleZ = MathUtil.toAngle(defaultPos, mousePos);
					}

					isDown = true;
                    isHit = true;
                    break;
                }
            }
        }

		// Once pressed, the stick stays down while any right-half touch exists, even one off its
		// collider, and releases only when every right-half touch is gone.
		if(isDown && hasRightTouch == false) {
			isDown = false;
		}

		if(isDown == false || isHit == false) {
			joystick.transform.localPosition = new Vector3(0f, 0f, 0f);
		}

		if(isDown) {
			mousePos += revisionPos;
			
			Distance = Vector2.Distance(mousePos, defaultPos);

			float mAngle = MathUtil.toAngle(defaultPos, mousePos) - firstAngleZ;
			// mAngle is 0 when the finger sits exactly at firstAngleZ, as on the first frame of a
			// press; nudging firstAngleZ by 0.0001 keeps later frames from reading as first
			// frames.
			if(mAngle == 0) {
				AngleZ = firstAngleZ;
				isFirstDown = true;

				firstAngleZ -= 0.0001f;
			}
			else {
				// For example, a first touch at 30° and a finger now at 70° give mAngle 40 and
				// AngleZ about 30 + 20 = 50.
				AngleZ = firstAngleZ + mAngle / 2f;
				isFirstDown = false;
			}

			bool isOutside = colliderLength <= Distance;

			if(isOutside) { // 원 밖에 있는 경우
				Vector3 pos = MathUtil.angleToPosition(AngleZ, colliderLength);
				joystick.transform.localPosition = new Vector3(pos.y, pos.x, 0f);
			}
			else {
				joystick.transform.position = new Vector3(mousePos.x, mousePos.y, 0f);
			}
		}
		else {
			// The offset and the first-frame mark are cleared on release, so the next press starts
			// unshifted and JoystickCircleSemi aims only on a press.
			revisionPos = Vector2.zero;
			isFirstDown = false;
		}
	}

	public bool IsDown
	{
		get {
			return isDown;
		}
	}

	public float AngleZ { set; get; }
	public float Distance { set; get; }
}
