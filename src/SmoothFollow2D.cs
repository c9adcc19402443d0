/*
 * While the static IsFollow is set, eases the camera toward the target on each physics step.
 * Horizontal movement is clamped so the view stays between the left and right markers, and
 * vertical movement is damped around defaultY.
 */
using UnityEngine;

public class SmoothFollow2D : MonoBehaviour {
	
	public Transform target;
	public float defaultY;
	public Transform right;
	public Transform left;
	
	public float smoothTime = 0.3f;
	
	private Vector2 velocity;
	
	public static bool IsFollow = false;
	
	private float leftX;
	private float rightX;
	
	private float width;
	
	void Start()
	{
		// Twice the world x of the screen's right edge, which is the view width when the camera
		// sits at x 0 at Start.
		width = Camera.mainCamera.ScreenToWorldPoint(new Vector3(Screen.width, 0, 0)).x * 2;
	}
	void FixedUpdate () {
		if(!IsFollow)
			return;
		
		leftX = left.transform.position.x;
		rightX = right.transform.position.x;
		float destX;
		// The right bound is checked first. If half a view past the target would cross it, the
		// camera stops at rightX minus half the width, and the left bound works the same way.
		if(rightX < target.position.x + width/2)
		{
			destX = rightX - width/2;
		}else
		if(leftX > target.position.x - width/2)
		{
			destX = leftX + width/2;
		}else
		{
			destX = target.position.x;
		}
		
		float posX = Mathf.SmoothDamp(transform.position.x, destX, ref velocity.x, smoothTime);
		
		float posY;
		posY = target.position.y - defaultY;
		// Offsets of -0.5 or more above defaultY are followed at a third, so 3 gives 1; lower
		// offsets are followed in full.
		if(posY >= -0.5f)
		{
			posY = posY / 3.0f;
		}
		posY = Mathf.SmoothDamp(transform.position.y, posY, ref velocity.y, smoothTime);
		// Change the position of the camera to follow the character.
		transform.localPosition = new Vector3(posX, posY, transform.localPosition.z);
	}
}
