/*
 * Base for message boxes: set stores the title, body and optional yes/no callbacks, and each
 * button runs its callback before closing through the overridable onClickClose.
 */
using UnityEngine;
using System;

public class Dialog : MonoBehaviour {
	public tk2dTextMesh title;
	public tk2dTextMesh text;
	protected System.Action callbackYes;
	protected System.Action callbackNo;

	protected virtual void onClickClose(GameObject obj) {
		gameObject.SetActive(false);
	}

	private void onClickYes() {
		if(callbackYes != null) callbackYes();
		onClickClose(gameObject);
	}

	private void onClickNo() {
		if(callbackNo != null) callbackNo();
		onClickClose(gameObject);
	}

	/// <summary>
	/// Hook for subclasses; UIManager calls it each time a box is shown.
	/// </summary>
	public virtual void show() {}
	public virtual void set(string title, string text, Action onYes, Action onNo) {
		this.callbackYes = onYes;
		this.callbackNo = onNo;

		this.title.text = title;
		this.text.text = text;
	}
}
