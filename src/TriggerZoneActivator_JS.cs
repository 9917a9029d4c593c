/*
 * Each physics step enables objectsInZone if a zoneTriggerActive collider stayed in the trigger
 * since the last step, and disables them otherwise.
 */
using UnityEngine;

[System.Serializable]
public class TriggerZoneActivator_JS : MonoBehaviour {

	public bool activateZones = true;
	public GameObject[] objectsInZone;
	private bool triggerActive = true;

	public void FixedUpdate () {
		if (activateZones) {
			for (var i=0; i<objectsInZone.Length; ++i) {
				if (triggerActive) {
					if (!objectsInZone[i].activeSelf) objectsInZone[i].SetActive(true);
				} else {
					if (objectsInZone[i].activeSelf) objectsInZone[i].SetActive(false);
				}
			}
		}
		if (activateZones) {
			// Cleared every step, so the objects stay on only while OnTriggerStay keeps setting
			// the flag again.
			triggerActive = false;
		}
	}

	public void OnTriggerStay (Collider col) {
		if( activateZones && col.tag == Tags.zoneTriggerActive ) triggerActive = true;
	}
}
