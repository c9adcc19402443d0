/*
 * Keeps a static reference to the instance that ran Start, so IsCollidingButton can test a screen
 * point against UI colliders on layer 5. The test returns true when the point's 2D hit matches an
 * entry in withoutList, or when a forward 3D ray hits an entry in withoutList3D. self must be set
 * before any call.
 */
using UnityEngine;

public class Joystick : MonoBehaviour 
{
	public static Joystick self;
	public Camera camera;
	public Collider2D[] withoutList;
	public Collider[] withoutList3D;
	public static float POSITION_Y = -6.5f;

	void Start()
	{
		self = this;
	}
	
	public static bool IsCollidingButton(Vector3 screenPos)
	{
		Vector3 pos = self.camera.ScreenToWorldPoint(screenPos);
        Vector2 touch2D = new Vector2(pos.x, pos.y);
        RaycastHit2D hit2D = Physics2D.Raycast(touch2D, Vector2.zero, 10f, 1 << 5);
		
		for(int i=0, count=self.withoutList.Length; i<count; i++) {
			if(self.withoutList[i] == hit2D.collider) {
				return true;
			}
		}
		
		RaycastHit hit;
		if(Physics.Raycast(pos, Vector3.forward, out hit, 10f, 1 << 5)) {
			for(int i=0, count=self.withoutList3D.Length; i<count; i++) {
				if(self.withoutList3D[i] == hit.collider) {
					return true;
				}
			}
		}
		
        return false;
	}
}
