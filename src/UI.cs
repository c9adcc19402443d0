/*
 * Keeps the UI's global state in static flags and reaches the instance through a static self. It
 * switches between the main and game screens by activating their roots. Update maps Escape to the
 * topmost open element. In the main scene it closes message boxes, then controller or world
 * selection, then the ranking, and otherwise asks to exit. In the game it closes message boxes,
 * leaves game over for main, closes shop or pause, and otherwise pauses. The pause box, shop box
 * and rank dialog are each created on first use and reused.
 */
using UnityEngine;

public class UI : MonoBehaviour {
	public enum Scene
	{
		Main,
		Game,
	}
	public static int JoystickType{ get; set; }
	public static bool IsShownRankUI{get; set;}
	public static bool IsShownConfigUI{get; set;}
	public static bool IsShownShopUI{get; set;}
	public static bool IsShownPauseUI{ get; set; }
	public static bool IsShownGameOver{ get; set; } 
	public static Scene CurrentScene{ get; set; }
	public static bool IsRankWithMain{get; set;}
	
	public static UI self;
	private GameObject shopDialog;
	private GameObject pauseDialog;
	private UIRankDialog rankDialog;
	
	public UIRevival revival;
	public UIGameOver gameover;
	public UIMissionComplete missionComplete;
	public UIGameScene gameScene;
	public UIMainScene mainScene;
	public UITutorial tutorial;
	
	
	public GameObject goldInfo;
	
	public static UIGameScene GameScene
	{
		get
		{
			return self.gameScene;
		}
	}
	
	private void Start()
	{
		// Only the first UI to start becomes self, and every static helper needs this to have run.
		if(self == null)
			self = this;
		
		// 처음 UI는 메인화면
		CurrentScene = Scene.Main;
	}
	
	void Update()
	{
		// 뒤로가기 버튼
		// 현재 화면이 어디에 나와있는지 확인해서 그에 맞는 처리
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			if(CurrentScene == Scene.Main)
			{
				// 박스 열려있으면
				if(UIManager.IsShownMessageBox)
				{
					UIManager.HideAllMessageBox();
				}
				// 조이스틱 타입 창이면 조작안하고 그냥 닫기
				else if(UIManager.IsShownSelectContoller)
				{
					// Closes the controller picker, passing whether the game was started as
					// newgame.
					UIManager.hideSlectContoller(GameMap.instance.gameStartType.Equals("newgame"));
				}
				else if(UIManager.IsShownSelectWorld)
				{
					UIManager.hideSlectWorld();
					// Leaving world selection brings the main scene back and hides the gold
					// display.
					mainScene.show();
					hideGoldInfo();
				}
				// 다른 창이 나와있으면
				else if(IsShownRankUI)
				{
					hideAllDialog();
				}
				// 아무것도 안나와있으면 팝업으로 게임 종료
				else
				{
					UIManager.showDialog(transform, "EXIT", "Are you sure you want to exit?",onExitGame,onExitCancel);
				}
			}
			// 게임에서는
			else if(CurrentScene == Scene.Game)
			{
				// 박스 열려있으면
				if(UIManager.IsShownMessageBox)
				{
					UIManager.HideAllMessageBox();
				}
				else if(IsShownGameOver) // 게임오버 UI가 나와있으면
				{
					showMainScene();
				}
				// 다른 창이 나와있으면
				else if(IsShownShopUI || IsShownPauseUI)
				{
					hideAllDialog();
				}
				else // 아무것도 안나와있으면 팝업으로 정지창 띄우기
				{
					showPauseDialog();
				}
			}
		}
	}
	
	private void onExitGame()
	{
		Application.Quit();
	}
	
	private void onExitCancel()
	{
		
	}
	
	
	/// <summary>
	/// 게임씬 표시
	/// </summary>
	public static void showGameScene()
	{
		self.gameScene.gameObject.SetActive(true);
		self.gameScene.ShowUI();
		self.mainScene.gameObject.SetActive(false);
		
		CurrentScene = Scene.Game;
		hideGoldInfo();
		// Asks the Android bridge to load an interstitial ad when play starts;
		// showMainSceneWithRank later asks to show it.
		Android.action(Android.Action.AD_InterstitalLoad);
	}
	
	/// <summary>
	/// 메인씬 표시
	/// </summary>
	public static void showMainSceneWithRank()
	{
		IsRankWithMain = false;
		showMainScene();
		// The ranking slides in at x 0 on top of the freshly shown main scene.
		self.showRank(0);
		Android.action(Android.Action.AD_InterstitalShow);
	}
	public static void showMainScene()
	{
		self.gameScene.gameObject.SetActive(false);
		self.mainScene.gameObject.SetActive(true);
		
		// Hides the map, and the stops below end both music tracks, so going to main ends gameplay
		// audio.
		GameMap.hide();
		
		self.mainScene.show();
		
		CurrentScene = Scene.Main;
		hideTutorial();
		AudioManager.instance.bossMusic.Stop();
		AudioManager.instance.music.Stop();
	}
	
	public static void showControllerScene()
	{
		
	}
	
	/// <summary>
	/// 정지화면 표시
	/// </summary>
	public void showPauseDialog()
	{
		// Pauses before the box appears; hideAllDialog clears the pause.
		GameMap.IsPause = true;
		if(pauseDialog == null)
		{
			// Loaded once and kept. Later calls reactivate the same instance and re-parent it at
			// the UI origin.
			pauseDialog = Instantiate(Resources.Load("UI/PauseBox", typeof(GameObject))) as GameObject;
		}
		
		pauseDialog.SetActive(true);
		pauseDialog.transform.parent = transform;
		pauseDialog.transform.localPosition = Vector3.zero;
		IsShownPauseUI = true;
	}
	
	
	/// <summary>
	/// 상점 랭킹 표시
	/// </summary>
	private void showShopDialog()
	{
		// The shop does not open while the game over screen is up.
		if(IsShownGameOver)
			return;
		GameMap.IsPause = true;
		if(shopDialog == null)
			shopDialog = Instantiate(Resources.Load("UI/ShopDialog", typeof(GameObject))) as GameObject;
		
		shopDialog.SetActive(true);
		shopDialog.transform.parent = transform;
		shopDialog.transform.localPosition = Vector3.zero;
		IsShownShopUI = true;
		
		Android.action(Android.Action.AD_Show);
	}
	
	/// <summary>
	/// 화면 닫기
	/// </summary>
	private void hideAllDialog()
	{
		// Each box closes through its own component's onClose. The ranking is hidden and play
		// unpaused even when nothing was open.
		if(pauseDialog != null)
			pauseDialog.GetComponent<UIPause>().onClose();
		
		if(shopDialog != null)
			shopDialog.GetComponent<ShopDialog>().onClose();
		
		self.hideRank();
		Android.action(Android.Action.AD_Hide);
		
		GameMap.IsPause = false;
	}
	
	
	public void showRank(int x = 0, bool showWorldList = true)
	{
		mainScene.hide();
		if(rankDialog == null)
			rankDialog = UIManager.showRankDialog(transform).GetComponent<UIRankDialog>();
		
		rankDialog.worldList.gameObject.SetActive(showWorldList);
		rankDialog.transform.parent = transform;
		rankDialog.gameObject.SetActive(true);
		rankDialog.transform.localPosition = new Vector3(x,-17,5);
		IsShownRankUI = true;
		
		// 1주차 표기
		rankDialog.showWeekly();
		
		// Starts 17 units below and tweens to y 0 over 0.75 s with an overshooting ease; the
		// cancel stops any tween still running from an earlier call.
		LeanTween.cancel(rankDialog.gameObject);
		LeanTween.moveLocalY(rankDialog.gameObject, 0, 0.75f).setEase(LeanTweenType.easeOutBack);
		
		Android.action(Android.Action.AD_Show);
	}
	
	public void refreshRank()
	{
		rankDialog.showWeekly();
	}
	
	public void hideRank()
	{
		if(rankDialog != null)
			rankDialog.gameObject.SetActive(false);
		IsShownRankUI = false;
		
		// Closing the ranking always shows the main scene again, undoing the hide in showRank.
		mainScene.show();
	}
	
	public static void hideGameOver()
	{
		self.gameover.gameObject.SetActive(false);
		IsShownGameOver = false;
	}
	
	public static void showGameOver()
	{
		// The flag is set before showing, so the back button and the shop see game over. The
		// screen stays on the game over, with its retry button and the ranking, until the player
		// leaves it (retry, the ranking's close, or back, which runs showMainScene).
		IsShownGameOver = true;
		self.gameover.show(null);
	}
	
	
	
	public static void showGoldInfo() { self.goldInfo.SetActive(true);}
	public static void hideGoldInfo() { self.goldInfo.SetActive(false);}
	
	public static void hideMissionComplete() { self.missionComplete.gameObject.SetActive(false);}
	public static void showMissionComplete() 
	{ 
		self.missionComplete.gameObject.SetActive(true);
		// Once mission complete finishes, it calls showMainSceneWithRank.
		self.missionComplete.show(showMainSceneWithRank);
	}
	
	public static void showRevival()
	{
		self.revival.show();
	}
	
	
	
	/// <summary>
	/// Activates the tutorial before returning it; showMainScene hides it through hideTutorial.
	/// </summary>
	public static UITutorial getTutorial() { self.tutorial.gameObject.SetActive(true); return self.tutorial;}
	public static void hideTutorial() { self.tutorial.gameObject.SetActive(false);}
}
