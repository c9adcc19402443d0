/*
 * Double-jump hint made of two sprites and two text labels. showDoubleJump activates all four at
 * full alpha and keeps each one's own RGB. hideDoubleJump fades them from 1 to 0 over 1 s after a
 * delay that defaults to 0.1 s.
 */
using UnityEngine;

public class UITutorial : MonoBehaviour {
    public tk2dSprite sprite1;
    public tk2dSprite sprite2;

    public tk2dTextMesh text1;
    public tk2dTextMesh text2;

    public void showDoubleJump(){
        sprite1.gameObject.SetActive(true);
        sprite2.gameObject.SetActive(true);
        text1.gameObject.SetActive(true);
        text2.gameObject.SetActive(true);

        sprite1.color = new Color(sprite1.color.r, sprite1.color.g, sprite1.color.b, 1);
        sprite2.color = new Color(sprite2.color.r, sprite2.color.g, sprite2.color.b, 1);
        text1.color = new Color(text1.color.r, text1.color.g, text1.color.b, 1);
        text2.color = new Color(text2.color.r, text2.color.g, text2.color.b, 1);
    }

    public void hideDoubleJump(float delay = 0.1f){
        LeanTween.value(gameObject, onHideDoubleJump, 1, 0, 1).setDelay(delay);
    }
    
    void onHideDoubleJump(float value){
        sprite1.color = new Color(sprite1.color.r, sprite1.color.g, sprite1.color.b, value);
        sprite2.color = new Color(sprite2.color.r, sprite2.color.g, sprite2.color.b, value);
        text1.color = new Color(text1.color.r, text1.color.g, text1.color.b, value);
        text2.color = new Color(text2.color.r, text2.color.g, text2.color.b, value);

        // The four objects are deactivated only when the value is exactly 0; any other value just
        // sets the alpha and leaves them active.
        if(value == 0){
            sprite1.gameObject.SetActive(false);
            sprite2.gameObject.SetActive(false);
            text1.gameObject.SetActive(false);
            text2.gameObject.SetActive(false);
        }
    }
}
