/*
 * Scrollable list of all worlds, used to pick which world's ranking to view. Each item is bound to
 * its world index and enabled only if its world number matches the current selection. A click
 * stores the selection, sets UIRankDialog.LoadingWorld, refreshes the ranking and plays a sound.
 */
using UnityEngine;
using System.Collections;

public class UIRankWorldList : UIDynamicList {

	void Start () {
        base.Start();
        SetItemCount(Define.Worlds.Length);
	}

    protected override void CustomizeListObject(Transform contentRoot, int itemId) {
        base.CustomizeListObject(contentRoot, itemId);

        UIRankWorld item = contentRoot.GetComponent<UIRankWorld>();
        
        item.set(itemId);

        if(curSelWorld == item.WorldNumber){
            item.Enable = true;
        }else{
            item.Enable = false;
        }
    }

    protected override void onClickList(tk2dUIItem item){
        base.onClickList(item);

        hightlight(item.GetComponent<UIRankWorld>().WorldNumber);
        UIRankDialog.LoadingWorld = curSelWorld;
        UI.self.refreshRank();
        AudioManager.instance.button.Play();
    }

    /// <summary>
    /// Holds a world number, not an item index; it is 0 until hightlight runs.
    /// </summary>
    int curSelWorld;
    public void hightlight(int world){
        curSelWorld = world;
        StartCoroutine(coHighlight(world));
    }

    /// <summary>
    /// Waits one frame, then re-customizes every child of the scroll area. ItemIndex maps each
    /// child back to its world, so each item updates its enabled state for the new selection.
    /// </summary>
    IEnumerator coHighlight(int world) {
        yield return null;
        UIRankDialog.LoadingWorld = curSelWorld;

        int count = scrollableArea.transform.childCount;
        for(int i = 0; i < count; ++i){
            int index = scrollableArea.transform.GetChild(i).GetComponent<UIRankWorld>().ItemIndex;
            CustomizeListObject(scrollableArea.transform.GetChild(i), index);
        }
    }
}
