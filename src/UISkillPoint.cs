/*
 * Updates the skill point label from PlayerData.SkillPoint roughly every 0.1 seconds.
 */
using UnityEngine;

public class UISkillPoint : MonoBehaviour {
    public tk2dTextMesh text;

    float time;
	void Update () {
		time += Time.deltaTime;
        if(0.1F < time){
            time = 0F;
            text.text = PlayerData.SkillPoint.ToString();
        }
	}
}
