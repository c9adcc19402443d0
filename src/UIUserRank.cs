/*
 * One leaderboard row. setRank writes rank, name and score to the labels and stores the bound list
 * entry in Index, which the list reads to choose the next entry while scrolling. highlight
 * switches between two fixed board colors.
 */
using UnityEngine;
using System;

public class UIUserRank : MonoBehaviour {
    public tk2dTextMesh rank;
    public tk2dTextMesh userName;
    public tk2dTextMesh score;

    public tk2dSlicedSprite board;

    public int Index { get; set; }
    
    void Update () {
    }

    public void setRank(int idx, int rank, string userName, int score){
        this.rank.text = rank.ToString();
        this.userName.text = userName;
        this.score.text = score.ToString();

        Index = idx;
    }

    public void highlight(bool isOn = true){
        if(isOn){
            board.color = new Color(170/255F, 1, 128/255F, 1);
        }else{
            board.color = new Color(128/255F, 202/255F, 1, 1);
        }
    }
}
