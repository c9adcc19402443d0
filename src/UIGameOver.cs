/*
 * Plays the game-over screen as a timed LeanTween sequence. show resets the title to full alpha at
 * double scale and shrinks it to 1.25 over 1.5 seconds. A delayed call then runs showRetryButton,
 * which slides the title and retry button to x 10 and cross-fades them through onShow. Next,
 * showRank opens the ranking and requests an ad, and the callback stored by show is invoked. The
 * retry collider stays off until the fade is half done, and onClickRetry closes the screen and
 * starts a new game.
 */
using UnityEngine;

public class UIGameOver : MonoBehaviour
{
	public tk2dTextMesh	gameover;
	public tk2dTextMesh	retry;
	public tk2dSlicedSprite	board;

	public GameObject	retryObject;

	private System.Action callback;
	private UIRankDialog rankDialog;

	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	public virtual void show(System.Action onCompleteShow)
	{
		gameObject.SetActive(true);
		callback = onCompleteShow;

		retryObject.SetActive(false);

		retryObject.collider.enabled	= false;

		// Stops tweens still running on these objects so they don't overwrite the values reset
		// below.
		LeanTween.cancel(gameover.gameObject);
		LeanTween.cancel(retryObject);

		LeanTween.cancel(board.gameObject);

		gameover.color	= new Color(gameover.color.r, gameover.color.g, gameover.color.b, 1);
		gameover.color2 = new Color(gameover.color.r, gameover.color.g, gameover.color.b, 1);
		gameover.transform.localScale = Vector3.one * 2;
		gameover.transform.localPosition = Vector3.zero;
		LeanTween.scale(gameover.gameObject, Vector3.one * 1.25f, 1.5f).setEase(LeanTweenType.easeOutQuart);
		LeanTween.delayedCall(1.5f, showRetryButton);

		AudioManager.instance.gameover.Play();
	}

	private void showRetryButton()
	{
		retryObject.transform.localPosition = new Vector3(0, 0, 0);
		LeanTween.moveLocalX(gameover.gameObject, 10, 1).setEase(LeanTweenType.easeOutQuart);
		LeanTween.moveLocalX(retryObject, 10, 1).setEase(LeanTweenType.easeOutQuart);
		// Drives onShow with v from 0 to 1 over one second: at v = 0.5 the title is half
		// transparent, the retry text and board half opaque, and the retry collider switches on.
		LeanTween.value(gameObject, onShow, 0, 1, 1).setEase(LeanTweenType.easeOutQuart);
		
		retryObject.SetActive(true);
		
		showRank();

		// The show is complete once the retry button and the ranking come in.
		if(callback != null) callback();
	}

	private void showRank()
	{
		UI.self.showRank(-7, false);

		Android.action(Android.Action.AD_Show, null);
	}

	void onShow(float v)
	{
		gameover.color	= new Color(gameover.color.r, gameover.color.g, gameover.color.b, 1 - v);
		gameover.color2	= new Color(gameover.color.r, gameover.color.g, gameover.color.b, 1 - v);
		retry.color		= new Color(retry.color.r, retry.color.g, retry.color.b, v);
		board.color		= new Color(board.color.r, board.color.g, board.color.b, v);

		if(v >= 0.5f) {
			retryObject.collider.enabled = true;
		}
	}

	void onClickRetry()
	{
		gameObject.SetActive(false);
		retryObject.collider.enabled = false;

		GameMap.instance.gameStartType	= "newgame";
		GameMap.GameStart();

		UI.self.hideRank();
		Android.action(Android.Action.AD_Hide, null);
	}
}
