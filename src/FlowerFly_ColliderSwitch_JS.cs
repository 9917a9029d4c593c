/*
 * While the player is inside this trigger, collisions between objectCollider and the player's
 * collider are ignored; leaving restores them.
 */
using UnityEngine;

[System.Serializable]
public class FlowerFly_ColliderSwitch_JS : MonoBehaviour {

	public Collider objectCollider;

	public void OnTriggerEnter (Collider col) {
		if(col.tag == Tags.player) {
			Physics.IgnoreCollision(objectCollider, col.transform.collider, true);
		}
	}

	public void OnTriggerExit (Collider col) {
		if(col.tag == Tags.player) {
			Physics.IgnoreCollision(objectCollider, col.transform.collider, false);
		}
	}
}
