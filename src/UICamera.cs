using UnityEngine;

public class UICamera : MonoBehaviour {

	public static Camera Camera;
	
	// Use this for initialization
	void Awake () {
		// Stored in Awake so later calls, such as ShopWeapon's dialogs, can reach this camera.
		Camera = camera;
	}
}
