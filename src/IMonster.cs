using UnityEngine;

/// <summary>
/// What a weapon hits. The collider is the part that was struck (a head shot hits the head
/// collider), value is the raw attack before defence, and nockbackValue pushes the monster back;
/// 0 means no knockback. The answer is the damage actually dealt.
/// </summary>
public interface IMonster
{
	float damaged(Collider2D collider, float value, float nockbackValue = 0.1f);
}
