/*
 * At start, fills itself with one shop tile for each weapon or skill entry, laid out in rows of
 * five.
 */
using UnityEngine;

public class ItemList : MonoBehaviour {
	public enum Type {
		Weapon,
		Skill,
	}

	public Type type;

	void Start() {
		showList();
	}

	void Update() {
	
	}

	private void showList() {
		Item.status[] list;
		GameObject prefab;
		if(type == Type.Weapon) {
			list = Item.WeaponList;
			prefab = Resources.Load("UI/Item", typeof(GameObject)) as GameObject;
		}
		else {
			list = Item.SkillList;
			prefab = Resources.Load("UI/Skill", typeof(GameObject)) as GameObject;
		}

		for(int i = 0; i < list.Length; i++) {
			GameObject obj = Instantiate(prefab) as GameObject;
			obj.transform.parent = transform;
			// Column i%5 gives x from -10 to 10 in steps of 5, and each row i/5 drops 5.5; for
			// example, i=7 lands at (0, -8.5).
			float x = i % 5 * 5 - 10;
			float y = i / 5 * -5.5f - 3f;
			obj.transform.localPosition = new Vector3(x, y, 0);
			obj.GetComponent<ShopWeapon>().setType(list[i].type);
		}
	}
}
