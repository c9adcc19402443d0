/*
 * Lets the player pick joystick type 1 or 2 before starting. Each choice highlights its preview,
 * dims the other and reveals the start button, which Awake hides until a choice is made. Start
 * closes this dialog and calls GameMap.GameStart.
 */
using UnityEngine;

public class UIControlType : Dialog {
	public UIControlTypeA typeA;
	public UIControlTypeB typeB;
	
	public GameObject StartButton;
	void Awake () {
		typeA.hide();
		typeB.hide();
		StartButton.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void onClickTypeA()
	{
		UI.JoystickType = 1;
		typeB.hide(); 
		typeA.show(); 
		StartButton.SetActive(true);
		AudioManager.instance.button.Play();
	}
	void onClickTypeB()
	{
		UI.JoystickType = 2;
		typeA.hide(); 
		typeB.show(); 
		StartButton.SetActive(true);
		AudioManager.instance.button.Play();
	}
	void onClickStart()
	{
		gameObject.SetActive(false);	
		GameMap.GameStart();
		AudioManager.instance.button.Play();
	}
}
