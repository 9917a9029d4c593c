/*
 * Enables the assigned swallow trigger when a twin-flower ball enters this trigger.
 */
using UnityEngine;

public class FlowerShootTwin_SwallowTriggerActivator_JS : MonoBehaviour
{
	public GameObject	swallowTrigger;
	
	
	void OnTriggerEnter(Collider col)
	{
		if (col.tag == Tags.twinFlowerBall && !swallowTrigger.activeSelf) swallowTrigger.SetActive(true);
	}
}
