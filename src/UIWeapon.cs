/*
 * Behaviour whose Start and Update are empty, so it does nothing at run time.
 */
using UnityEngine;

public class UIWeapon : MonoBehaviour {

    void Start () {
    }

	void Update () {
	}
}
