/*
 * Animates the type A control preview. Start loops attack along a ping-pong spline, and on each
 * tween update onShow turns gun toward it. hide dims background and text to half alpha, and show
 * clears the background and makes the text opaque.
 */
using UnityEngine;

public class UIControlTypeA : MonoBehaviour {
	
	public GameObject gun;
	public GameObject attack;
	
	public tk2dSlicedSprite background;
	public tk2dTextMesh text;
	
	// Use this for initialization
	void Start () {
		
		LeanTween.moveSplineLocal(attack, new Vector3[]{
			new Vector3(0,0,0),
			new Vector3(-1,0,0),
			new Vector3(-1,1,0),
			new Vector3(0,1.2f,0),
			new Vector3(1,1,0),
			new Vector3(1,0,0),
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
	}
	
	void onShow(Vector3 pos)
	{
		float angle = MathUtil.toAngle(Vector3.zero, attack.transform.localPosition);
		angle = -angle-90;
		float y = 0;
		// Angles at or below -90 flip the gun 180 degrees about y and mirror the z angle: if
		// toAngle gives 30, angle is -120, so y becomes 180 and z becomes -60.
		if(angle <= -90)
		{
			y = 180;
			angle = -angle-180;
		}
		
		gun.transform.localEulerAngles = new Vector3(0,y, angle);
	}
}
