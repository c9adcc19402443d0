/*
 * Shop tutorial shown at most once. Each second, Update checks for a USP weapon at item level 1 or
 * below and at least 30 gold. If both hold, Show pauses the game and starts a 1.3 s tween that
 * clears left/right input on every update and shows the finger during the first half. Opening the
 * shop UI hides it, and isShowed stops it from appearing again.
 */
using UnityEngine;

public class UIToturialShop : MonoBehaviour {
    public GameObject shopTutorial;
    public GameObject finger;
    float time;

    bool isShowed;
    bool isShowing;
    void Start () {
    }

    void Update () {
        if(isShowing && UI.IsShownShopUI){
            Hide();
        }

        if(isShowed){
            return;
        }

        time += Time.deltaTime;
        if(time >= 1){
            time = 0;
            if( GameMap.Player.Weapon.Type == Item.Type.W_USP && 
                    Item.getItem(Item.Type.W_USP).ItemLevel <= 1 &&
                    PlayerData.Gold >= 30 ){
                Show();
            }
        }

    }

    void Show(){
        shopTutorial.SetActive(true);
        isShowed = true;
        isShowing = true;
        GameMap.IsPause = true;
        // The tween value runs from 0 to 1, so the finger is visible while the value is 0.5 or
        // less and hidden after that.
        LeanTween.value(gameObject, onShow, 0, 1, 1.3F).setLoopType(LeanTweenType.clamp);
    }

    void onShow(float value){
        GameMap.Player.IsLeftDown = false;
        GameMap.Player.IsRightDown = false;
        if(value <= 0.5f){
            finger.SetActive(true);
        }else{
            finger.SetActive(false);
        }
    }

    void Hide(){
        shopTutorial.SetActive(false);
        isShowing = false;
        LeanTween.cancel(gameObject);
    }
}
