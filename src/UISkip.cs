/*
 * Skip button that fades its sprite from 0 to full alpha over 1 s, repeated LoopCount times, then
 * hides itself. A click plays a sound, sets GameMap.IsSkipMode, cancels the fade and hides the
 * button at once.
 */
using UnityEngine;

public class UISkip : MonoBehaviour {
    public tk2dSprite skipSprite;

    int LoopCount = 3;

    public void show(){
        gameObject.SetActive(true);
        collider.enabled = true;
        LeanTween.value(gameObject, onShow, 0, 1, 1)
            .setEase(LeanTweenType.easeInOutQuart)
            .setLoopType(LeanTweenType.clamp)
            .setLoopCount(LoopCount)
            .setOnComplete(onCompleteShow);
    }

    void onShow(float value){
        skipSprite.color = new Color(1, 1, 1, value);
    }

    void onCompleteShow(){
        gameObject.SetActive(false);
    }

    void onClickSkip(tk2dUIItem item){
        AudioManager.instance.button.Play();
        GameMap.IsSkipMode = true;
        LeanTween.cancel(gameObject);
        onCompleteShow();
    }
}
