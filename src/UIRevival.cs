/*
 * Plays the revival pop-up. show puts the heart and text back at their start positions at full
 * opacity, cancels running tweens and moves both up to local y 2 over 1.5 s. Update fades both in
 * a straight line over the same 1.5 s; at 0.75 s the alpha is 0.5.
 */
using UnityEngine;

public class UIRevival : MonoBehaviour
{
    public tk2dSprite heart;
    public tk2dTextMesh text;
    private bool isShow;
    private float time;

    void Update()
    {
        if (isShow)
        {
            time += Time.deltaTime;
            heart.color = new Color(0.8627451F, 0.8627451F, 0.8627451F, 1 - (time / 1.5F));
            text.color = new Color(1, 1, 1, 1 - (time / 1.5F));

            // Fading stops once time reaches 1.5, leaving the alpha at or just below 0; the
            // objects stay active.
            if (time >= 1.5F)
            {
                isShow = false;
            }
        }
    }

    public void show(){
        heart.gameObject.SetActive(true);
        text.gameObject.SetActive(true);

        heart.gameObject.transform.localPosition = new Vector3(-1, 0, 0);
        text.gameObject.transform.localPosition = new Vector3(0.5F, 0, 0);

        heart.color = new Color(0.8627451F, 0.8627451F, 0.8627451F, 1F);
        text.color = new Color(1F, 1F, 1F, 1F);

        LeanTween.cancel(heart.gameObject);
        LeanTween.cancel(text.gameObject);

        LeanTween.moveLocalY(heart.gameObject, 2, 1.5F).setEase(LeanTweenType.easeOutQuart);
        LeanTween.moveLocalY(text.gameObject, 2, 1.5F).setEase(LeanTweenType.easeOutQuart);

        isShow = true;
        time = 0;
    }
}
