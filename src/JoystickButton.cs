/*
 * An on-screen button that ray-tests every touch against its own collider on layer 5 each frame.
 * It sends onDownFunction once when a touch first lands on it, and onUpFunction once when no touch
 * hits it any more, each with the new isDown value. Both messages go to target or, when target is
 * null, to the player's transform.
 */
using UnityEngine;

public class JoystickButton : MonoBehaviour {

	public GameObject target;
	public string onDownFunction;
	public string onUpFunction;

	public Camera camera;
	private bool isDown;
	private bool isUp;

	private Vector2 touchPosition;

	void Start () 
	{
		this.isDown = false;
		touchPosition = new Vector2(0, 0);
	}
	
	void Update ()
	{
		bool isHit = false;
		
		if(Input.touchCount > 0) {
			for(int i=0; i<Input.touchCount; i++) {
				Touch touch = Input.GetTouch(i);
				Vector3 worldPos = camera.ScreenToWorldPoint(touch.position);
				
				touchPosition.x = worldPos.x;
				touchPosition.y = worldPos.y;
				
				RaycastHit2D hit2D = Physics2D.Raycast(touchPosition, Vector2.zero, 10f, 1 << 5);
				if(hit2D.collider == collider2D) {
					isHit = true;
					break;
				}
			}
		}
		
		if(isHit) {
			if(isDown == false) {
				isDown = true;

				if(target != null) {
					target.SendMessage(onDownFunction, isDown);
				}
				else {
					GameMap.Player.transform.SendMessage(onDownFunction, isDown);
				}
			}
		}
		else if(isDown) {
			isDown = false;

			if(target != null) {
				target.SendMessage(onUpFunction, isDown);
			}
			else {
				GameMap.Player.transform.SendMessage(onUpFunction, isDown);
			}
		}
	}
}
