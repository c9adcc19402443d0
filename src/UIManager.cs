/*
 * Keeps one instance of each dialog prefab, created on first use and reused for every later show.
 * Each show method loads its prefab from Resources the first time, then activates it, calls its
 * show hook, parents it under the given transform and zeroes its local position, so callers that
 * want another position must set it after the call. The world and controller selectors slide in
 * and out along x with LeanTween, and the read-only flags report which boxes are up.
 */
using UnityEngine;
using System;

public class UIManager {
	/// <summary>
	/// Cached instances: a field stays null until its show method first runs, and a second show on
	/// the same box replaces the text and callbacks of the first.
	/// </summary>
	private static Dialog dialog;
	private static Dialog upgradeSkillDialog;
	private static Dialog dialogAlert;
	private static Dialog configDialog;
	private static Dialog profileDialog;
	private static Dialog continueDialog;
	private static Dialog selectWorldDialog;
	private static Dialog selectControllerDialog;
	private static Dialog rankDialog;
	/// <summary>
	/// Ease shared by every slide of the two selectors.
	/// </summary>
	private static LeanTweenType tweanType = LeanTweenType.easeOutQuint;
	/// <summary>
	/// Two-button box from UI/MessageBox; onYes and onNo may be null.
	/// </summary>
	public static Dialog showDialog(Transform parent, string title, string text, Action onYes, Action onNo) {
		if(dialog == null) {
			GameObject obj = UnityEngine.Object.Instantiate(Resources.Load("UI/MessageBox", typeof(GameObject))) as GameObject;
			dialog = obj.GetComponent<Dialog>();
		}
		dialog.gameObject.SetActive(true);
		// Text and callbacks are set before the show hook runs.
		dialog.set(title, text, onYes, onNo);
		dialog.show();
		// Setting the parent keeps the world position, so the local position is reset afterwards
		// to center the box in the parent.
		dialog.transform.parent = parent;
		dialog.transform.localPosition = Vector3.zero;
		return dialog;
	}

	public static Dialog showUpgradeSkillDialog(Transform parent, string title, string text, Action onYes, Action onNo) {
		if(upgradeSkillDialog == null) {
			GameObject obj = UnityEngine.Object.Instantiate(Resources.Load("UI/UpgradeSkillBox", typeof(GameObject))) as GameObject;
			upgradeSkillDialog = obj.GetComponent<Dialog>();
		}
		upgradeSkillDialog.gameObject.SetActive(true);
		upgradeSkillDialog.set(title, text, onYes, onNo);
		upgradeSkillDialog.show();
		upgradeSkillDialog.transform.parent = parent;
		upgradeSkillDialog.transform.localPosition = Vector3.zero;
		return upgradeSkillDialog;
	}

	/// <summary>
	/// One-button alert from UI/MessageBoxAlert; onOk becomes the yes callback and the no callback
	/// is always null.
	/// </summary>
	public static Dialog showDialog(Transform parent, string title, string text, Action onOk = null) {
		if(dialogAlert == null) {
			GameObject obj = UnityEngine.Object.Instantiate(Resources.Load("UI/MessageBoxAlert", typeof(GameObject))) as GameObject;
			dialogAlert = obj.GetComponent<Dialog>();
		}
		dialogAlert.gameObject.SetActive(true);
		dialogAlert.set(title, text, onOk, null);
		dialogAlert.show();
		dialogAlert.transform.parent = parent;
		dialogAlert.transform.localPosition = Vector3.zero;
		return dialogAlert;
	}

	/// <summary>
	/// Boxes from here down get no title, body or callbacks, and only the parameterless show hook
	/// runs, so data such as ContinueDialog's callback has to come through its own show(callback).
	/// </summary>
	public static Dialog showConfig(Transform parent) {
		if(configDialog == null) {
			GameObject obj = UnityEngine.Object.Instantiate(Resources.Load("UI/ConfigBox", typeof(GameObject))) as GameObject;
			configDialog = obj.GetComponent<Dialog>();
		}
		configDialog.gameObject.SetActive(true);
		configDialog.show();
		configDialog.transform.parent = parent;
		configDialog.transform.localPosition = Vector3.zero;
		return configDialog;
	}

	public static Dialog showProfile(Transform parent) {
		if(profileDialog == null) {
			GameObject obj = UnityEngine.Object.Instantiate(Resources.Load("UI/NicknameBox", typeof(GameObject))) as GameObject;
			profileDialog = obj.GetComponent<Dialog>();
		}
		profileDialog.gameObject.SetActive(true);
		profileDialog.show();
		profileDialog.transform.parent = parent;
		profileDialog.transform.localPosition = Vector3.zero;
		return profileDialog;
	}

	public static Dialog showContinue(Transform parent) {
		if(continueDialog == null) {
			GameObject obj = UnityEngine.Object.Instantiate(Resources.Load("UI/ContinueBox", typeof(GameObject))) as GameObject;
			continueDialog = obj.GetComponent<Dialog>();
		}
		continueDialog.gameObject.SetActive(true);
		continueDialog.show();
		continueDialog.transform.parent = parent;
		continueDialog.transform.localPosition = Vector3.zero;
		return continueDialog;
	}

	public static Dialog showSelectWorld(Transform parent, bool isTwean = false) {
		if(selectWorldDialog == null) {
			GameObject obj = UnityEngine.Object.Instantiate(Resources.Load("UI/SelectWorld", typeof(GameObject))) as GameObject;
			selectWorldDialog = obj.GetComponent<Dialog>();
		}
		selectWorldDialog.gameObject.SetActive(true);
		selectWorldDialog.show();
		selectWorldDialog.transform.parent = parent;
		selectWorldDialog.transform.localPosition = Vector3.zero;

		// Slide-in: cancels any running tween on the box, starts it 30 units to the right at z -1,
		// and moves x to 0 over 0.75 seconds.
		if(isTwean) {
			LeanTween.cancel(selectWorldDialog.gameObject);
			selectWorldDialog.transform.localPosition = new Vector3(30, 0, -1);
			LeanTween.moveLocalX(selectWorldDialog.gameObject, 0, 0.75f).setEase(tweanType);
		}
		return selectWorldDialog;
	}
	
	/// <summary>
	/// With a tween, the box slides back out to x 30 and is deactivated when the tween ends;
	/// without one, it is deactivated at once. Does nothing if the box was never created.
	/// </summary>
	public static void hideSlectWorld(bool isTwean = false) {
		if(selectWorldDialog != null) {
			if(isTwean) {
				LeanTween.cancel(selectWorldDialog.gameObject);
				LeanTween.moveLocalX(selectWorldDialog.gameObject, 30, 0.75f).setEase(tweanType).setOnComplete(disableSelectWorld);
			}
			else {
				disableSelectWorld();
			}
		}
	}

	private static void disableSelectWorld() {
		selectWorldDialog.gameObject.SetActive(false);
	}

	public static Dialog showSelectController(Transform parent, bool isTwean = false) {
		if(selectControllerDialog == null) {
			GameObject obj = UnityEngine.Object.Instantiate(Resources.Load("UI/SelectController", typeof(GameObject))) as GameObject;
			selectControllerDialog = obj.GetComponent<Dialog>();
		}
		selectControllerDialog.gameObject.SetActive(true);
		selectControllerDialog.show();
		selectControllerDialog.transform.parent = parent;
		selectControllerDialog.transform.localPosition = Vector3.zero;

		// The controller slides in from the right while the world selector slides left to x -30
		// and is deactivated at the end, so the world selector must already exist when tweening.
		if(isTwean) {
			LeanTween.cancel(selectControllerDialog.gameObject);
			selectControllerDialog.transform.localPosition = new Vector3(30, 0, -1);
			LeanTween.moveLocalX(selectControllerDialog.gameObject, 0, 0.75f).setEase(tweanType);

			LeanTween.cancel(selectWorldDialog.gameObject);
			LeanTween.moveLocalX(selectWorldDialog.gameObject, -30, 0.75f).setEase(tweanType).setOnComplete(disableSelectWorld);
		}
		return selectControllerDialog;
	}
	
	public static void hideSlectContoller(bool isTwean = false) {
		if(selectControllerDialog != null) {
			if(isTwean) {
				LeanTween.cancel(selectControllerDialog.gameObject);
				LeanTween.moveLocalX(selectControllerDialog.gameObject, 30, 0.75f).setEase(tweanType).setOnComplete(disableSelectContoller);
				// Reactivates the world selector and slides it back from where it stopped,
				// normally -30, to 0.
				if(selectWorldDialog != null) {
					selectWorldDialog.gameObject.SetActive(true);
					LeanTween.cancel(selectWorldDialog.gameObject);
					LeanTween.moveLocalX(selectWorldDialog.gameObject, 0, 0.75f).setEase(tweanType);
				}
			}
			else {
				disableSelectContoller();
			}
		}
	}

	private static void disableSelectContoller() {
		selectControllerDialog.gameObject.SetActive(false);
	}

	public static Dialog showRankDialog(Transform parent) {
		if(rankDialog == null) {
			GameObject obj = UnityEngine.Object.Instantiate(Resources.Load("UI/RankDialog", typeof(GameObject))) as GameObject;
			rankDialog = obj.GetComponent<Dialog>();
		}
		rankDialog.gameObject.SetActive(true);
		rankDialog.show();
		rankDialog.transform.parent = parent;
		rankDialog.transform.localPosition = Vector3.zero;
		return rankDialog;
	}

	/// <summary>
	/// True while any of the config, alert, profile, continue or two-button box is active; the
	/// skill, rank and selector boxes are not counted.
	/// </summary>
	public static bool IsShownMessageBox {
		get {
			if((configDialog != null && configDialog.gameObject.activeInHierarchy) ||
			   (dialogAlert != null && dialogAlert.gameObject.activeInHierarchy) ||
			   (profileDialog != null && profileDialog.gameObject.activeInHierarchy) ||
			   (continueDialog != null && continueDialog.gameObject.activeInHierarchy) ||
			   (dialog != null && dialog.gameObject.activeInHierarchy)) return true;
			return false;
		}
	}

	public static bool IsShownSelectContoller {
		get {
			if(selectControllerDialog != null) {
				// An x at or below 15, the midpoint of the 30-unit slide, counts as shown: while
				// sliding in, x 20 reads false and x 10 reads true.
				return selectControllerDialog.gameObject.activeInHierarchy && selectControllerDialog.transform.localPosition.x <= 15;
			}
			return false;
		}
	}

	public static bool IsShownSelectWorld {
		get {
			if(selectWorldDialog != null) {
				// Same test; while sliding left to -30, the world selector still reads as shown
				// until it is deactivated.
				return selectWorldDialog.gameObject.activeInHierarchy && selectWorldDialog.transform.localPosition.x <= 15;
			}
			return false;
		}
	}

	/// <summary>
	/// Deactivates the five boxes counted by IsShownMessageBox plus the controller selector, at
	/// once and with no tween.
	/// </summary>
	public static void HideAllMessageBox() {
		if(configDialog != null) {
			configDialog.gameObject.SetActive(false);
		}
		if(dialogAlert != null) {
			dialogAlert.gameObject.SetActive(false);
		}
		if(profileDialog != null) {
			profileDialog.gameObject.SetActive(false);
		}
		if(continueDialog != null) {
			continueDialog.gameObject.SetActive(false);
		}
		if(selectControllerDialog != null) {
			selectControllerDialog.gameObject.SetActive(false);
		}
		if(dialog != null) {
			dialog.gameObject.SetActive(false);
		}
	}
}
