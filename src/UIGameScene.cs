/*
 * Slides the in-game top and bottom bars into view and shows the joystick panel for
 * UI.JoystickType: 1 shows type A, 2 shows type B, any other value shows neither.
 */
using UnityEngine;

public class UIGameScene : MonoBehaviour
{
	public GameObject	joystickTypeA;
	public GameObject	joystickTypeB;
	public GameObject	topObject;
	public GameObject	bottomObject;

	public UISkip		skip;

	// Use this for initialization
	void Awake ()
	{
		// Parks the bars outside the view (top at y 6, bottom at y -8); positions are set only
		// here, so a later ShowUI starts from where the bars already are.
		topObject.transform.localPosition	= new Vector3(0, 6, 0);
		topObject.SetActive(false);
		
		bottomObject.transform.localPosition = new Vector3(0, -8, 0);
		bottomObject.SetActive(false);
	}

	// Update is called once per frame
	void Update ()
	{
	}

	public void ShowUI()
	{
		topObject.SetActive(true);
		bottomObject.SetActive(true);
		
		joystickTypeA.SetActive(false);
		joystickTypeB.SetActive(false);
		if(UI.JoystickType == 1) joystickTypeA.SetActive(true);
		else if(UI.JoystickType == 2) joystickTypeB.SetActive(true);
		
		LeanTween.moveLocalY(topObject, 0, 0.75f).setEase(LeanTweenType.easeOutCubic);
		LeanTween.moveLocalY(bottomObject, 0, 0.75f).setEase(LeanTweenType.easeOutCubic);
	}
}
