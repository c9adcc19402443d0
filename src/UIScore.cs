/*
 * Updates the score label from PlayerData.Score about every 0.1 seconds instead of every frame.
 */
using UnityEngine;

public class UIScore : MonoBehaviour {
    public tk2dTextMesh text;

    float time;
	void Start () {
	}

	void Update () {
        time+= Time.deltaTime;
        if(time>=0.1F){
            time = 0;
            text.text = PlayerData.Score.ToString();
        }
	}
}
