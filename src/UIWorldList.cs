/*
 * World selection list built from Define.Worlds, with each item bound through UIWorld.set. A click
 * reads the world number from the item's name. An unlocked world becomes GameMap.World and opens
 * controller selection. A locked one opens a confirm dialog if gold covers the price, or a notice
 * otherwise. Confirming takes the gold, unlocks, saves and rebinds the clicked card.
 */
using UnityEngine;

public class UIWorldList : UIDynamicList {
    Dialog dlg;
    int encUnlockWorld;
    Transform unlockWorld;
	// Use this for initialization
	void Start () {
        base.Start();
        SetItemCount(Define.Worlds.Length);
	}

    protected override void CustomizeListObject(Transform contentRoot, int itemId)
    {
        base.CustomizeListObject(contentRoot, itemId);

        contentRoot.GetComponent<UIWorld>().set(itemId);
    }

    protected void onClickList(GameObject item){
        unlockWorld = item.transform;
        int world = int.Parse(item.name);
        if(UserData.IsUnlockWorld(world)){
            GameMap.World = world;
            UIManager.showSelectController(UI.self.mainScene.transform, true);
        }else{
            if(PlayerData.Gold >= Define.Worlds[world].price){
                dlg = UIManager.showDialog(UI.self.transform, "UNLOCK", "are you sure want to\n^c0AFFUNLOCK ^cFB0FWORLD " + world + " ^cFFFF?", onUnlockYes);
                // The chosen world is kept encoded with SimpleEnc until onUnlockYes decodes it.
                // unlockWorld keeps the clicked card so that card can be refreshed after
                // unlocking.
                encUnlockWorld = SimpleEnc.encInt(world);
            }else{
                dlg = UIManager.showDialog(UI.self.transform, "INFOMATION", "Not enough the gold");
            }
            dlg.transform.localPosition = new Vector3(0, 0, -5);
        }


        AudioManager.instance.button.Play();
    }

    void onCompleteHide(){
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Order matters: gold is taken and the unlock recorded before the save, so both are written
    /// together. The card is refreshed last so it sees the unlocked state.
    /// </summary>
    void onUnlockYes(){
        PlayerData.Gold -= Define.Worlds[SimpleEnc.decInt(encUnlockWorld)].price;
        UserData.UnlockWorld(SimpleEnc.decInt(encUnlockWorld));
        PlayerData.save();
        dlg.gameObject.SetActive(false);
        CustomizeListObject(unlockWorld, SimpleEnc.decInt(encUnlockWorld));
    }
}
