/*
 * Shows the game-over screen and the ranking dialog together, creating each from its prefab on
 * first use and reusing it afterwards. The ranking dialog waits off screen at y 1000 until the
 * game-over screen reports its show complete, then moves to (-7, 1, 10). Meanwhile the leaderboard
 * is asked for the weekly ranking, or a network error is shown when offline.
 */
using UnityEngine;

public class UIGameOverScene : MonoBehaviour
{
	public GameObject gameoverObject;
	public GameObject rankObject;
	
	private UIGameOver gameover;
	private UIRankDialog rankDialog;

	public void show()
	{
		if(gameover == null) {
			gameover = ((GameObject)GameObject.Instantiate(gameoverObject)).GetComponent<UIGameOver>();
		}
		
		if(rankDialog == null) {
			rankDialog =  ((GameObject)GameObject.Instantiate(rankObject)).GetComponent<UIRankDialog>();
		}

		gameover.transform.parent = transform;
		gameover.gameObject.SetActive(true);
		gameover.show(onCompeleteShowGameOver);

		rankDialog.transform.parent = transform;
		rankDialog.gameObject.SetActive(true);
		rankDialog.transform.localPosition = new Vector3(0, 1000, 10);


		if(Application.internetReachability != NetworkReachability.NotReachable)
		{
			// showWeeklyRank only renders the reply while the dialog's loading tab is weekly.
			Leaderboard.setget(Leaderboard.APP, Leaderboard.ID, PlayerData.GetScore(GameMap.World),rankDialog.showWeeklyRank);
		}
		else
		{
			rankDialog.showErrorNetwork();
		}
	}

	public void onCompeleteShowGameOver()
	{
		rankDialog.transform.localPosition = new Vector3(-7, 1, 10);
	}
}
