/*
 * Slides a panel vertically between two configured positions over 0.75 seconds. show snaps to
 * hiddenPosition and tweens only Y to shownPosition.y, so the shown X and Z come from
 * hiddenPosition; hide tweens Y back from wherever the panel is.
 */
using UnityEngine;

public class UIList : MonoBehaviour
{
	public Vector3	shownPosition;
	public Vector3	hiddenPosition;

	private float	tweenTime = 0.75f;

	public virtual void show(System.Action onComplete = null)
	{
		// Cancelling a running tween lets a new show or hide replace an unfinished one.
		if(LeanTween.isTweening(gameObject)) LeanTween.cancel(gameObject);

		transform.localPosition = hiddenPosition;
		if(onComplete == null) { 
			LeanTween.moveLocalY(gameObject, shownPosition.y, tweenTime).setEase(LeanTweenType.easeOutQuad);
		} else {
			LeanTween.moveLocalY(gameObject, shownPosition.y, tweenTime).setEase(LeanTweenType.easeOutQuad).setOnComplete(onComplete);
		}
	}
	
	public virtual void hide(System.Action onComplete = null)
	{
		if(LeanTween.isTweening(gameObject)) LeanTween.cancel(gameObject);

		if(onComplete == null) {
			LeanTween.moveLocalY(gameObject, hiddenPosition.y, tweenTime).setEase(LeanTweenType.easeOutQuad);
		} else {
			LeanTween.moveLocalY(gameObject, hiddenPosition.y, tweenTime).setEase(LeanTweenType.easeOutQuad).setOnComplete(onComplete);
		}
	}
}
