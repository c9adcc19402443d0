/*
 * Asks whether to continue from the saved world and wave or to start anew, and reports the answer
 * to the callback given to show. The box hides itself after either answer.
 */
using UnityEngine;

public class ContinueDialog : Dialog {
	public enum eContinue { Continue = 0 }	// The new-game answer (0); any other answer is a continue.
	public tk2dTextMesh continueWaveText;
	private System.Action<int> onClickCallback;

	public void show(System.Action<int> callback) {
		continueWaveText.text = "( " + PlayerData.ContinueWave() + " WAVE )";

		gameObject.SetActive(true);
		onClickCallback = callback;
	}

	private void onClickClose() {
		onClose();
	}

	private void onClose() {
		gameObject.SetActive(false);
		AudioManager.instance.button.Play();
	}

	private void onClickContinue() {
		GameMap.instance.gameStartType = "continue";
		GameMap.World = PlayerData.ContinueWorld();
		GameMap.Wave = PlayerData.ContinueWave();

		// Any value from 1 upward marks a continue; the start type, world and wave are all set
		// before the callback runs.
		onClickCallback(MathUtil.random(1, ushort.MaxValue));
		AudioManager.instance.button.Play();
		gameObject.SetActive(false);
	}

	private void onClickNewGame() {
		GameMap.instance.gameStartType = "newgame";
		onClickCallback(0);

		AudioManager.instance.button.Play();
		gameObject.SetActive(false);
	}
}
