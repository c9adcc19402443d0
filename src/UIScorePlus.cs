/*
 * Pooled floating "+N" score label. show moves it up 1.5 units over 1 s and fades the text to zero
 * over 0.75 s. When the fade ends, the object goes back to ObjectPool, before the upward move has
 * finished.
 */
using UnityEngine;

public class UIScorePlus : MonoBehaviour, IPoolItem {
    public tk2dTextMesh text;

    public void AwakePoolItem(){
    }
    public void StartPoolItem(){
    }

    public void show(int score){
        text.text = "+ " + score;
        text.color = new Color(1, 100/255F, 100/255F, 1);
        LeanTween.cancel(gameObject);
        LeanTween.moveLocalY(gameObject, transform.localPosition.y + 1.5F, 1).setEase(LeanTweenType.easeOutQuart);
        LeanTween.value(gameObject, onValueUpdate, 1, 0, 0.75F).setOnComplete(onComplete);
    }

    void onValueUpdate(float val){
        text.color = new Color(1, 100/255F, 100/255F, val);
    }

    void onComplete(){
        ObjectPool.Release(gameObject);
    }
}
