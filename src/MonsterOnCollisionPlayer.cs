/*
 * Forwards both trigger enter and stay events from this collider to its Monster, tagged with this
 * object's name.
 */
using UnityEngine;

public class MonsterOnCollisionPlayer : MonoBehaviour {

	public Monster monster;
	
	void OnTriggerEnter2D( Collider2D other ) {
		monster.OnTriggerEnter2DEX(other, gameObject.name);
	}
	
	void OnTriggerStay2D( Collider2D other ) {
		monster.OnTriggerEnter2DEX(other, gameObject.name);
	}
}
