/*
 * A JoystickCircle that adds aim assist on the first frame of a press. It converts AngleZ to a
 * weapon angle and, if the weapon's ray hits no monster, box-casts from the gun's point over
 * layers 0 and 10. On a hit it turns AngleZ and firstAngleZ toward the hit point. It also stores
 * in revisionPos the world offset between the knob at that angle and its current place, which the
 * base Update adds to later touch positions.
 */
using UnityEngine;

public class JoystickCircleSemi : JoystickCircle {

	void Start () {
		
	}
	
	protected override void Update () {
		
		base.Update();

		if(isFirstDown) {
			float angle = AngleZ;
			if(-80f <= angle && angle < 90f) {
				angle--;
				angle += 90;
				angle = angle * -1f + 180f;
			}
			else {
				angle = -angle - 180f - 1f;
				angle -= 90;
			}

			Player player = GameMap.Player;
			GameObject hitMonster = player.Weapon.shotRayCast(angle);
			if(hitMonster == null) {
				Vector3 muzzlePos = player.weaponParent.transform.GetChild(0).GetComponent<Gun>().point.transform.position;
				RaycastHit2D hit2d = Physics2D.BoxCast(muzzlePos, new Vector2(20f, 1.1f), AngleZ, MathUtil.angleToPosition(angle, 100f), 100f, (1 << 0) | (1 << 10));
				if(hit2d.collider != null) {
					angle = MathUtil.toAngle(player.weaponParent.transform.position, hit2d.point);
					AngleZ = angle;

					firstAngleZ = AngleZ;

					if(-80f <= angle && angle < 90f) {
						angle--;
						angle += 90;
						angle = angle * -1f + 180f;
					}
					else {
						angle = -angle - 180f - 1f;
						angle -= 90;
					}

					Vector2 pos = MathUtil.angleToPosition(angle, 2.5f);

					Vector3 defualpPos = new Vector3(joystick.transform.localPosition.x, joystick.transform.localPosition.y, joystick.transform.localPosition.z);
					joystick.transform.localPosition = pos;

					Vector2 revisionPos = new Vector2(joystick.transform.position.x, joystick.transform.position.y);

					joystick.transform.localPosition = defualpPos;

					this.revisionPos = revisionPos - new Vector2(joystick.transform.position.x, joystick.transform.position.y);
				}
			}
		}
	}
}
