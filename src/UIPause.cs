/*
 * Pause dialog built on ConfigDialog: it shows the joystick panel for UI.JoystickType, lets the
 * player switch type, resume, close or quit to the main screen, and clears UI.IsShownPauseUI on
 * each of those exits.
 */
using UnityEngine;

public class UIPause : ConfigDialog
{
	public UIControlTypeA typeA;
	public UIControlTypeB typeB;
	
	void Start()
	{
		base.Start();
		
		typeA.hide();
		typeB.hide();
		if(UI.JoystickType == 1) typeA.show();
		else if(UI.JoystickType == 2) typeB.show();
	}

	void onClickStart()
	{
		gameObject.SetActive(false);
		UI.IsShownPauseUI = false;
		GameMap.GameStart();
		
		AudioManager.instance.button.Play();
	}
		
	void onClickTypeA()
	{
		UI.JoystickType = 1;
		typeB.hide();
		typeA.show();

		AudioManager.instance.button.Play();
	}
	
	void onClickTypeB()
	{
		UI.JoystickType = 2;
		typeA.hide();
		typeB.show();

		AudioManager.instance.button.Play();
	}

	void onClickExit()
	{
		gameObject.SetActive(false);
		UI.IsShownPauseUI = false;
		GameMap.hide();

		UI.showMainSceneWithRank();

		AudioManager.instance.music.Stop();
		AudioManager.instance.bossMusic.Stop();
		
		PlayerData.update();
	}
	
	void onClickClose()
	{
		onClose();
		GameMap.IsPause = false;
	}

	public override void onClose()
	{
		base.onClose();
		
		UI.IsShownPauseUI	= false;
		// Slides the in-game bars back in and reapplies the joystick choice, which onClickTypeA or
		// onClickTypeB may have changed.
		UI.GameScene.ShowUI();
	}
}
