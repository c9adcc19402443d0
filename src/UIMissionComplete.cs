/*
 * Replaces the game-over sequence with a mission-complete tally. show does not call the base show:
 * it hides the score, bonus and total rows (y -1.5, alpha 0), fills their texts from PlayerData,
 * plays this object's sound and starts coShowScore. The coroutine brings the rows in half a second
 * apart, each sliding to its own y while fading in. It then waits 2.5 seconds and invokes the
 * stored callback.
 */
using UnityEngine;
using System.Collections;

public class UIMissionComplete : UIGameOver
{
	public tk2dTextMesh	scoreLabe;
	public tk2dTextMesh	bonusLabel;
	public tk2dTextMesh	totalLabel;
	public tk2dTextMesh	score;
	public tk2dTextMesh	heartCount;
	public tk2dTextMesh	total;

	public tk2dSprite	heartSprite;

	public GameObject	scoreParent;
	public GameObject	bonusParent;
	public GameObject	totalParent;

	/// <summary>
	/// Completion action used by coShowScore; this is its own field, separate from the private one
	/// in UIGameOver.
	/// </summary>
	private System.Action callback;

	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	public override void show(System.Action onCompleteShow)
	{
		scoreParent.transform.localPosition 		= new Vector3(0, -1.5f, 0);
		bonusParent.transform.localPosition 		= new Vector3(0, -1.5f, 0);
		totalParent.transform.localPosition 		= new Vector3(0, -1.5f, 0);
		scoreLabe.color = new Color(scoreLabe.color.r, scoreLabe.color.g, scoreLabe.color.b, 0);
		score.color = new Color(score.color.r, score.color.g, score.color.b, 0);
		bonusLabel.color = new Color(scoreLabe.color.r, scoreLabe.color.g, scoreLabe.color.b, 0);
		heartCount.color = new Color(heartCount.color.r, heartCount.color.g, heartCount.color.b, 0);
		heartSprite.color = new Color(heartSprite.color.r, heartSprite.color.g, heartSprite.color.b, 0);
		totalLabel.color = new Color(totalLabel.color.r, totalLabel.color.g, totalLabel.color.b, 0);
		total.color = new Color(total.color.r, total.color.g, total.color.b, 0);
		

		// The score row excludes the 100000-per-heart bonus: with Score 350000 and 2 hearts the
		// rows read 150000, x 2 and 350000.
		score.text		= (PlayerData.Score - (PlayerData.Heart * 100000)).ToString();

		heartCount.text	= "x " + PlayerData.Heart.ToString();

		total.text		= PlayerData.Score.ToString();

		callback = onCompleteShow;

		audio.Play();
		
		showScore();
	}

	public void showScore()
	{
		StartCoroutine(coShowScore());
	}

	IEnumerator coShowScore()
	{
		// score
		LeanTween.moveLocalY(scoreParent, -0.5f, 0.5f).setEase(LeanTweenType.easeOutQuart);
		LeanTween.value(gameObject, onShowScoreAlpha, 0, 1, 0.5f).setEase(LeanTweenType.easeOutQuart);

		yield return new WaitForSeconds(0.5f);

		// bonus
		LeanTween.moveLocalY(bonusParent, -2.5f, 0.5f).setEase(LeanTweenType.easeOutQuart);
		LeanTween.value(gameObject, onShowBonusAlpha, 0, 1, 0.5f).setEase(LeanTweenType.easeOutQuart);

		yield return new WaitForSeconds(0.5f);

		// total
		LeanTween.moveLocalY(totalParent, -4.5f, 0.5f).setEase(LeanTweenType.easeOutQuart);
		LeanTween.value(gameObject, onShowTotalAlpha, 0, 1, 0.5f).setEase(LeanTweenType.easeOutQuart);
		// Timeline from show: score row at 0 s, bonus at 0.5 s, total at 1.0 s, callback at 3.5 s.
		yield return new WaitForSeconds(2.5f);

		// Invoked without a null check, so show must be given a non-null action.
		callback();
	}

	void onShowScoreAlpha(float value)
	{
		scoreLabe.color	= new Color(scoreLabe.color.r, scoreLabe.color.g, scoreLabe.color.b, value);
		score.color		= new Color(score.color.r, score.color.g, score.color.b, value);
	}

	void onShowBonusAlpha(float value)
	{
		bonusLabel.color	= new Color(scoreLabe.color.r, scoreLabe.color.g, scoreLabe.color.b, value);
		heartCount.color	= new Color(heartCount.color.r, heartCount.color.g, heartCount.color.b, value);
		heartSprite.color	= new Color(heartSprite.color.r, heartSprite.color.g, heartSprite.color.b, value);
	}

	void onShowTotalAlpha(float value)
	{
		totalLabel.color= new Color(totalLabel.color.r, totalLabel.color.g, totalLabel.color.b, value);
		total.color		= new Color(total.color.r, total.color.g, total.color.b, value);
	}
}
