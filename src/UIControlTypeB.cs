/*
 * Works like the type A preview but moves finger along a wider path (x up to ±4, y up to 2.2), and
 * show also activates finger. onShow aims gun at finger's position on every tween update.
 */
using UnityEngine;

public class UIControlTypeB : MonoBehaviour {

	public GameObject gun;
	public GameObject finger;
	
	public tk2dSlicedSprite background;
	public tk2dTextMesh text;
	// Use this for initialization
	void Start () {
		LeanTween.moveSplineLocal(finger, new Vector3[]{
			new Vector3(0,0,0),
			new Vector3(-4,0,0),
			new Vector3(-4,2f,0),
			new Vector3(0,2.2f,0),
			new Vector3(4,2f,0),
			new Vector3(4,0,0),
			new Vector3(0,0,0),
		}, 1.5f).	setLoopPingPong().setOnUpdate(onShow);
	}
	
	public void hide()
	{
		background.color = new Color(1,1,1,0.5f);
		text.color = new Color(1,1,1,0.5f);
	}
	
	public void show()
	{
		background.color = new Color(1,1,1,0.0f);
		text.color = new Color(1,1,1,1);
		finger.SetActive(true);
	}
	
	void onShow(Vector3 pos)
	{
		float angle = MathUtil.toAngle(Vector3.zero, finger.transform.localPosition);
		angle = -angle-90;
		float y = 0;
		// Same flip as type A: a computed angle of -100 gives y 180 and z -80.
		if(angle <= -90)
		{
			y = 180;
			angle = -angle-180;
		}
		
		gun.transform.localEulerAngles = new Vector3(0,y, angle);
	}
}
