/*
 * Ranking dialog with a weekly and a total tab for one world at a time. showWeekly and showTotal
 * mark their tab, record it in loading and build the cache key from the app name and LoadingWorld.
 * They then either render a cached reply at once or show the spinner and ask the leaderboard,
 * which later calls showWeeklyRank or showTotalRank. Those handlers ignore a reply unless its tab
 * is still loading, then turn the list's result code into the list or an error message.
 */
using UnityEngine;

public class UIRankDialog : Dialog
{
	/// <summary>
	/// World whose ranking is shown; its number is appended to the app name with "_" to form the
	/// cache and request key, e.g. world 3 gives "&lt;app&gt;_3".
	/// </summary>
	public static int	LoadingWorld = 0;
	public static string LoadingAppName = string.Empty;

	public GameObject 		userlistScroll;
	public GameObject		error;
	public GameObject		retryError;
	public tk2dTextMesh		errorText;
	public UIRankUserList	userlist;

	public tk2dSlicedSprite	weekSprite;
	public tk2dSlicedSprite	totalSprite;
	public tk2dSlicedSprite	profileSprite;

	public tk2dTextMesh		weekText;
	public tk2dTextMesh		totalText;
	public tk2dTextMesh		profileText;

	public GameObject		progress;
	public GameObject		resetWeekly;
	public tk2dTextMesh		resetWeeklyText;

	public GameObject		nickNameObject;

	public UIRankWorldList	worldList;

	/// <summary>
	/// Tab whose reply is awaited; a late reply for the other tab finds a different value here and
	/// is ignored.
	/// </summary>
	private Leaderboard.Type loading;
	
	void Awake()
	{
		progress.SetActive(true);
		nickNameObject.SetActive(false);
	}

	void Update()
	{
	}

	public void showWeeklyRank(string json)
	{
		if(loading == Leaderboard.Type.Weekly)
		{
			progress.SetActive(false);
			userlistScroll.SetActive(true);
			
			// On 0 the list and reset time are shown, -4 gives the network error, and any code not
			// listed, e.g. -3, reads "ERROR ( -3 )" with the list hidden.
			int res = userlist.setWeeklyRankFromJson(json);
			if( res == 0 ) { // success
				userlist.showWeeklyRank();
				showResetsInTime();
				
				nickNameObject.SetActive(true);
			} else if( res == -1 ) { // google id 가 없어서 발생하는 오류 
				showError("Can't find ^cFA0Fgoogle account\n^cFFFFPlease register google account\non your device.");
				Android.action(Android.Action.GET_Account, null);
			} else if( res == -2 ) { // init data가 없어서 생성해야되는경우
				showError("We can't find your score");
				retryError.SetActive(false);
				userlistScroll.SetActive(false);
			} else if( res == -4 ) {
				showErrorNetwork();
			} else {
				userlistScroll.SetActive(false);
				showError(res);
			}
		}
	}

	private void showTotalRank(string json)
	{
		if(loading == Leaderboard.Type.Total)
		{
			progress.SetActive(false);
			userlistScroll.SetActive(true);

			// Same code mapping as the weekly handler, except that success shows no reset time.
			int res = userlist.setTotalRankFromJson(json);
			if( res == 0 ) { // success
				userlist.showTotalRank();
				nickNameObject.SetActive(true);
			} else if( res == -1 ) { // google id 가 없어서 발생하는 오류 
				showError("Can't find ^cFA0Fgoogle account\n^cFFFFPlease register google account\non your device.");
				Android.action(Android.Action.GET_Account, null);
			} else if( res == -2 ) { // init data가 없어서 생성해야되는경우
				showError("We can't find your score");
				retryError.SetActive(false);
				userlistScroll.SetActive(false);
			} else if( res == -4 ) {
				showErrorNetwork();
			} else {
				userlistScroll.SetActive(false);
				showError(res);
			}
		}
	}

	private void showError(int errorNO)
	{
		error.SetActive(true);
		retryError.SetActive(true);
		
		errorText.text	= "ERROR ( " + errorNO.ToString() + " )";
	}

	private void showError(string str)
	{
		error.SetActive(true);
		retryError.SetActive(true);
		
		errorText.text	= str;
	}

	public void showErrorNetwork()
	{
		error.SetActive(true);
		retryError.SetActive(true);
		errorText.text	= "network error\nplease check the network";
		// Also hides the spinner, since the wait for a reply is over.
		progress.SetActive(false);
	}

	/// <summary>
	/// Reloads whichever tab was last requested, going through the cache check again.
	/// </summary>
	void onClickErrorRetry()
	{
		error.SetActive(false);

		// Weekly is the enum's default value, so this branch also takes the weekly tab before
		// any tab was chosen.
		if(loading == Leaderboard.Type.Weekly) {
			showWeekly();
		} else if(loading == Leaderboard.Type.Total) {
			showTotal();
		}

		AudioManager.instance.button.Play();
	}

	void onClickWeekly()
	{
		nickNameObject.SetActive(false);

		AudioManager.instance.button.Play();
		showWeekly();	
	}

	void onClickTotal()
	{
		nickNameObject.SetActive(false);
		
		AudioManager.instance.button.Play();
		showTotal();
	}

	void onClickProfile()
	{
		// Opens the nickname dialog beside this one at z -2, filled with the current nick; when it
		// closes, onCloseProfile stores the returned nick and reloads the weekly tab.
		var dialog		= UIManager.showProfile(transform.parent);
		
		dialog.transform.localPosition = new Vector3(dialog.transform.localPosition.x, dialog.transform.localPosition.y, -2);
		
		dialog.GetComponent<UINicknameDialog>().DefaultNick = userlist.MyNick;
		dialog.GetComponent<UINicknameDialog>().callback	= onCloseProfile;
	}

	private void onCloseProfile(string value)
	{
		userlist.MyNick = value;

		showWeekly();
	}
	
	void onClickClose()
	{
		onClose();
	}
	
	public void onClose()
	{
		// UIMainScene.onClickRank sets IsRankWithMain before opening; with it set the main screen
		// animates back in, otherwise the main scene and world selection are shown, and the flag
		// is cleared either way.
		gameObject.SetActive(false);
		
		UI.IsShownRankUI	= false;
		if(!UI.IsRankWithMain)
		{
			UI.showMainScene();
			UI.self.mainScene.showWorldSelect();
		}
		else
		{
			UI.self.mainScene.show();
		}
		UI.IsRankWithMain	= false;
		
		Android.action(Android.Action.AD_Hide, null);
	}

	public void showWeekly()
	{
		error.SetActive(false);
		
		weekSprite.color	= new Color(weekSprite.color.r, weekSprite.color.g, weekSprite.color.b, 1);
		weekText.color		= new Color(weekText.color.r, weekText.color.g, weekText.color.b, 1);
		
		totalSprite.color	= new Color(totalSprite.color.r, totalSprite.color.g, totalSprite.color.b, 0.5f);
		totalText.color		= new Color(totalText.color.r, totalText.color.g, totalText.color.b, 0.5f);
		
		loading	= Leaderboard.Type.Weekly;
		
		LoadingAppName = Leaderboard.APP + "_" + LoadingWorld;

		if(Application.internetReachability != NetworkReachability.NotReachable)
		{
			// A cached reply goes through the same handler at once, with no request and no
			// spinner.
			if(Leaderboard.HasCache(LoadingAppName, Leaderboard.Type.Weekly))
			{
				showWeeklyRank(Leaderboard.GetCache(LoadingAppName, Leaderboard.Type.Weekly));
			}
			else
			{
				userlistScroll.SetActive(false);
				progress.SetActive(true);
				
				// Sends PlayerData.GetScore(LoadingWorld) along with the request for the weekly
				// ranking.
				Leaderboard.setget(LoadingAppName, Leaderboard.ID, PlayerData.GetScore(LoadingWorld), showWeeklyRank);
			}

			// Runs before any reply arrives, so the label uses the reset time the user list
			// already holds; a successful showWeeklyRank refreshes it.
			showResetsInTime();
		}
		else
		{
			showErrorNetwork();
		}

		if(worldList.gameObject.activeInHierarchy)
		{
			worldList.hightlight(LoadingWorld);
		}
	}

	public void showTotal()
	{
		error.SetActive(false);
		
		weekSprite.color	= new Color(weekSprite.color.r, weekSprite.color.g, weekSprite.color.b, 0.5f);
		totalSprite.color	= new Color(totalSprite.color.r, totalSprite.color.g, totalSprite.color.b, 1);
		
		weekText.color		= new Color(weekText.color.r, weekText.color.g, weekText.color.b, 0.5f);
		totalText.color		= new Color(totalText.color.r, totalText.color.g, totalText.color.b, 1);
		
		loading	= Leaderboard.Type.Total;
		
		LoadingAppName = Leaderboard.APP + "_" + LoadingWorld;

		if(Application.internetReachability != NetworkReachability.NotReachable)
		{
			if(Leaderboard.HasCache(LoadingAppName, Leaderboard.Type.Total))
			{
				showTotalRank(Leaderboard.GetCache(LoadingAppName, Leaderboard.Type.Total));
			}
			else
			{
				userlistScroll.SetActive(false);
				progress.SetActive(true);
			
				// Unlike the weekly request, this one sends no score, and the weekly reset label
				// below is hidden for this tab.
				Leaderboard.getRank(LoadingAppName, Leaderboard.ID, showTotalRank);
			}
		}
		else
		{
			showErrorNetwork();
		}

		resetWeekly.SetActive(false);
	}

	private void showResetsInTime()
	{
        // Picks the largest unit: 3 days 5 hours reads "Resets in 3 days", 0 days 5 hours "Resets
        // in 5 hours", 0 days 1 hour "Resets in 1 hour"; under an hour the previous text stays,
        // but the label is still shown.
        System.TimeSpan timeSpan = userlist.getLeftResetTime();

		if(timeSpan.Days >= 2)
			resetWeeklyText.text = "Resets in " + timeSpan.Days + " days";
		else if(timeSpan.Days == 1)
			resetWeeklyText.text = "Resets in " + timeSpan.Days + " day";
		else if(timeSpan.Hours >= 2)
			resetWeeklyText.text = "Resets in " + timeSpan.Hours + " hours";
		else if(timeSpan.Hours == 1)
			resetWeeklyText.text = "Resets in " + timeSpan.Hours + " hour";

		resetWeekly.SetActive(true);
	}
}
