/*
 * When a helicopter-tagged collider enters this trigger, its ChopperMovement_JS horizontalForce
 * becomes newSpeed.
 */
using UnityEngine;

[System.Serializable]
public class ChopperSpeedChange_JS : MonoBehaviour {

	public float newSpeed;

	new public void OnTriggerEnter ( Collider col ) {
		if(col.tag == Tags.helicopter) { ((ChopperMovement_JS)col.GetComponent(typeof(ChopperMovement_JS))).horizontalForce = newSpeed; }
	}
}
