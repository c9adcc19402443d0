/*
 * Animates the title screen and routes its buttons. show and hide run the same two 0.75-second
 * tweens in opposite directions: the title mask width between 20 and 0, rebuilt each step by
 * onMasking, and the button column between x 11 and 0. Start runs show once on load; the start
 * button leads to a continue dialog or straight to world selection, the rank button opens the
 * ranking, and the config button opens a settings dialog.
 */
using UnityEngine;
using System.Collections;

public class UIMainScene : MonoBehaviour
{
	public GameObject		title;
	public tk2dUIMask		titleMask;
	public GameObject		buttons;

	private GameObject		startButton;
	private GameObject		rankButton;
	private GameObject		configButton;

	private Dialog			configDialog;

	// Use this for initialization
	void Start ()
	{
		show();
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	public void show()
	{
		// Starting from width 20 every time gives the same animation even if a hide was
		// interrupted midway.
		titleMask.size = new Vector2(20, 20);
		titleMask.Build();
		buttons.transform.localPosition = new Vector3(11, 0, 0);

		LeanTween.cancel(gameObject);
		LeanTween.cancel(buttons);

		LeanTween.value(gameObject, onMasking, 20, 0, 0.75f).setEase(LeanTweenType.easeInOutQuint);
		LeanTween.moveLocalX(buttons, 0, 0.75f).setEase(LeanTweenType.easeInOutQuint);

		audio.Play();
	}

	public void hide()
	{
		LeanTween.cancel(gameObject);
		LeanTween.cancel(buttons);
		
		LeanTween.value(gameObject, onMasking, 0, 20, 0.75f).setEase(LeanTweenType.easeOutQuint);
		LeanTween.moveLocalX(buttons, 11, 0.75f).setEase(LeanTweenType.easeOutQuint);

		audio.Play();
	}

	void onMasking(float val)
	{
		titleMask.size = new Vector2(val, 20);
		titleMask.Build();
	}

	public void showWorldSelect()
	{
		hide();

		UIManager.showSelectWorld(transform, true);

		UI.showGoldInfo();
	}

	private void onClickContinue(int val)
	{
		if(val == (int)ContinueDialog.eContinue.Continue) {
			showWorldSelect();
		} else {
			// Continuing (any non-zero answer) opens the controller selection under the UI root; the new
			// game answer 0 equals eContinue.Continue and goes to world selection above.
			UIManager.showSelectController(UI.self.transform, false);
		}
	}

	private void onClickStart()
	{
		// The continue dialog is offered only when continue data points at a world index of 0 or
		// above and a wave of at least 2; with wave 1 the click goes straight to world selection.
		if(PlayerData.hasContinueData() && PlayerData.ContinueWorld() >= 0 && PlayerData.ContinueWave() >= 2)
		{
			var dialog = UIManager.showContinue(transform);
			dialog.GetComponent<ContinueDialog>().show(onClickContinue);
		}
		else
		{
			showWorldSelect();
		}

		AudioManager.instance.button.Play();
		
		Android.action(Android.Action.AD_Hide, null);
	}
	
	private void onClickRank()
	{
		UI.self.showRank(0, true);
		AudioManager.instance.button.Play();
		// UIRankDialog.onClose reads this flag to bring the main screen back instead of world
		// selection, then clears it.
		UI.IsRankWithMain	= true;
	}

	private void onClickConfig()
	{
		// The config dialog is created once and reused; later clicks reactivate it and bring it
		// forward at z -2.
		if(configDialog == null) {
			configDialog = UIManager.showConfig(transform);
		}
		
		configDialog.transform.localPosition = new Vector3(0, 0, -2);
		configDialog.gameObject.SetActive(true);
		
		AudioManager.instance.button.Play();
	}
	
	IEnumerator coStart()
	{
		yield return new WaitForSeconds(0.5f);
	}
}
