/*
 * Startup splash. Awake fades the logo in over 0.5 s while it initialises FB and creates the
 * banner and interstitial ads. Start requests the device account and opens DB. When the fade ends,
 * the Main scene loads, Leaderboard.ID is taken from Android.Account, old public player data is
 * converted if present and PlayerData loads.
 */
using UnityEngine;
using Facebook;

public class UISplash : MonoBehaviour {
    public tk2dSprite logo;

     void Awake(){
        logo.color = new Color(1, 1, 1, 0);
        LeanTween.value(gameObject, onUpdateValue, 0, 1, 0.5f).setEase(LeanTweenType.easeOutQuart).setOnComplete(onCompleteValue);

        FB.Init( onCompleteFBInit, "YOUR_FACEBOOK_APP_ID", true, true, true, false, true );

        Android.action(Android.Action.AD_Create, Android.BannerID);
        Android.action(Android.Action.AD_InterstitalCreate, Android.InterstitalID);
    }

    /// <summary>
    /// Runs once FB has initialised and reports the app install.
    /// </summary>
    void onCompleteFBInit(){
        FB.PublishInstall(null);
    }

    void Start(){
        Android.action(Android.Action.GET_Account, null);
        DB.open();
    }

    void Update(){
    }

    void onUpdateValue(float value){
        logo.color = new Color(1, 1, 1, value);
    }

    void onCompleteValue(){
        Application.LoadLevel("Main");
        Leaderboard.ID = string.Empty;
        Leaderboard.ID = Android.Account;

        if(PlayerData.IsExistPublicData()){
            PlayerData._convert_();
        }
        PlayerData.load();
    }
}
