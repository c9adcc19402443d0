/*
 * Wave banner. show sets the "WAVE n / last" text, cancels running tweens, then over 1.5 s scales
 * the text from 2 down to 1 and fades both text colors out. When the scale tween ends, onComplete
 * calls the caller's callback and deactivates the banner.
 */
using UnityEngine;

public class UIWave : MonoBehaviour {
    private const float ANI_TIME = 1.5F;

    public tk2dTextMesh text;
    System.Action callback;

    public void show(int wave, System.Action onCompleteShow){
        callback = onCompleteShow;
        text.text = "WAVE   ^cF80F" + wave.ToString() + " / " + GameMap.LastWave;

        LeanTween.cancel(text.gameObject);
        LeanTween.cancel(gameObject);

        text.transform.localScale = Vector2.one * 2;
        LeanTween.scale(text.gameObject, Vector3.one, ANI_TIME).setEase(LeanTweenType.easeOutCubic).setOnComplete(onComplete);
        LeanTween.value(gameObject, onValueUpdate, 1, 0, ANI_TIME).setEase(LeanTweenType.easeOutQuad);
    }

    void onValueUpdate(float v){
        text.color = new Color(1, 1, 1, v);
        text.color2 = new Color(0.5F, 0.5F, 0.5F, v);
    }

    void onComplete(){
        if(callback != null){
            callback();
        }
        LeanTween.cancel(text.gameObject);
        LeanTween.cancel(gameObject);
        gameObject.SetActive(false);
    }
}
