/*
 * Health bar whose fill width is 60 units times the share of HP left, and which resets itself to
 * no rotation each frame.
 */
using UnityEngine;

public class HPBar : MonoBehaviour, IPoolItem {
	private static int MAX_SIZE = 60;
	public tk2dSlicedSprite sprite;

	public virtual void AwakePoolItem() {}
	public virtual void StartPoolItem() {}

	public void set(float maxHP, float curHP) {
		float per = curHP / maxHP;
		// At zero or less the fill is hidden and its width is left as it was; otherwise, for
		// example, 50 of 200 HP gives a width of 15.
		if(per <= 0) {
			sprite.gameObject.SetActive(false);
			per = 0;
		}
		else {
			if(!sprite.gameObject.activeInHierarchy) {
				sprite.gameObject.SetActive(true);
			}
			sprite.dimensions = new Vector2(MAX_SIZE * per, sprite.dimensions.y);
		}
	}

	/// <summary>
	/// Casts first so integer HP is not cut by integer division, where 50/200 would be 0.
	/// </summary>
	public void set(int maxHP, int curHP) {
		set((float)maxHP, (float)curHP);
	}

	void Update() {
		if(transform.eulerAngles.y != 0) {
			transform.eulerAngles = Vector3.zero;
		}
	}
}
