using UnityEngine;

/// <summary>
/// The gun the player holds, as Player, the shop, the ammo label and the joysticks see it.
/// Weapon implements it for every gun.
/// </summary>
public interface IWeapon
{
	// 발사 가능 여부. 딜레이가 지났고 총알이 남아 있어야 한다.
	bool IsShotable { get; }

	/// <summary>
	/// Fires toward the screen point (x, y) and answers the recoil force.
	/// </summary>
	float shot(float x, float y);

	/// <summary>
	/// Casts the gun's ray at angle and answers what it hits, or null.
	/// </summary>
	GameObject shotRayCast(float angle);

	// 조준 방향. 0 이상이면 오른쪽.
	float lookAtDir { get; set; }

	int CurBullet { get; set; }
	int MaxBullet { get; }

	Item.Type Type { get; }

	/// <summary>
	/// Refills the magazine from the saved count and restarts the fire delay.
	/// </summary>
	void reset();
}
