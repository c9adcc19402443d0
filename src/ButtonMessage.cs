/*
 * Turns a left mouse press and release over this object into SendMessage calls on a target. A
 * press that hits this object records its screen position and sends onDown. The next release sends
 * onClick only if the pointer stayed near that position.
 */
using UnityEngine; 

public class ButtonMessage : MonoBehaviour
{
	public enum Type {
		PhysicsRay,
		ColliderRay,
	}

	public Type type = Type.ColliderRay;

	public GameObject target;
	public string onClick;
	public string onDown;
	public AudioSource onClickSound;
	public Camera camera;
	public bool isUI;
	/// <summary>
	/// Largest press-to-release distance in screen pixels that still counts as a click: press at
	/// (100,200) and release at (110,210) are about 14.1 apart and click, but (112,212) is about 17
	/// apart and does not.
	/// </summary>
	private static int CLICK_DISTANCE = 15;

	private Vector3 touchedPosition;
	private bool isDown = false;
	private bool isUp = false;

	void Start() {
		if(camera == null) {
			camera = Camera.main;
		}

		// Runs after the main-camera fallback, so a UI button always uses the UI camera.
		if(isUI) {
			camera = UICamera.Camera;
		}
	}

	void Update()
	{
		if(Input.GetMouseButtonDown(0))
		{
			Ray ray = camera.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			if(type == Type.PhysicsRay) {
				// The mask clears bit 15, so the ray sees every layer except 15, and the first
				// thing it hits must be this object.
				if(Physics.Raycast(ray, out hit, 100, -1-(1 << 15))) {
					if(hit.collider.gameObject == gameObject) {
						onTouchDown(Input.mousePosition);
					}
				}
			}
			else if(type == Type.ColliderRay) {
				if(collider.Raycast(ray, out hit, 100)) {
					// This object's collider was hit, so cast again through the scene; a nearer
					// collider then blocks the press.
					Physics.Raycast(ray, out hit, 100);
					if(hit.collider == null || hit.collider == collider) onTouchDown(Input.mousePosition);
				}
			}
		}
		else if(Input.GetMouseButtonUp(0)){
			onTouchUp(Input.mousePosition);
		}
	}

	private void onTouchDown(Vector3 position) {
		isDown = true;
		// z is zeroed so only screen x and y count toward the click distance.
		touchedPosition = new Vector3(position.x, position.y, 0);

		if(onClickSound != null) {
			onClickSound.Play();
		}

		if(onDown != null && !onDown.Equals(string.Empty)) {
			target.SendMessage(onDown, gameObject);
		}
	}

	private void onTouchUp(Vector3 position) {
		if(isDown) {
			isDown = false;
			float distToTouch = Vector3.Distance(touchedPosition, new Vector3(position.x, position.y, 0));
			if(distToTouch <= CLICK_DISTANCE && target != null && onClick != null && !onClick.Equals(string.Empty)) {
				target.SendMessage(onClick, gameObject);
			}
		}
	}
}
