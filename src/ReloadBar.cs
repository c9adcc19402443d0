/*
 * Reload bar whose width is 60 units times curTime/time, reset to no rotation each frame.
 */
using UnityEngine;

public class ReloadBar : MonoBehaviour {
	private static int MAX_SIZE = 60;
	public tk2dSlicedSprite sprite;

	public void set(float curTime, float time) {
		float per = curTime / time;
		sprite.dimensions = new Vector2(MAX_SIZE * per, sprite.dimensions.y);
	}

	void Update() {
		if(transform.eulerAngles.y != 0) {
			transform.eulerAngles = Vector3.zero;
		}
	}
}
