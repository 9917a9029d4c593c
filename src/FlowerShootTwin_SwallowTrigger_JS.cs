/*
 * Hands a twin-flower ball that enters this trigger to the parent flower.
 */
using UnityEngine;

public class FlowerShootTwin_SwallowTrigger_JS : MonoBehaviour
{
	
	private FlowerShootTwin_Action_JS		parentScript;
	
	void Awake () 
	{
		parentScript = transform.parent.GetComponent("FlowerShootTwin_Action_JS") as FlowerShootTwin_Action_JS;
	}
	
	void OnTriggerEnter(Collider col)
	{
		if (col.tag == Tags.twinFlowerBall)
		{
			// ReceiveBall waits 0.35 seconds before reading ballClone, so the assignment on the
			// next line is in place when it is used.
			StartCoroutine(parentScript.ReceiveBall());
			parentScript.ballClone = col.transform;
		}
	}
}
