using UnityEngine;

public class FlowerShootTwin_SwallowTrigger_JS : MonoBehaviour
{
	
	private FlowerShootTwin_Action_JS		transParent;
	
	void Awake () 
	{
		transParent = transform.parent.GetComponent("FlowerShootTwin_Action_JS") as FlowerShootTwin_Action_JS;
	}
	
	void OnTriggerEnter(Collider col)
	{
		if (col.tag == Tags.twinFlowerBall)
		{
			// The ball reference is replaced after the coroutine starts; ReceiveBall reads it only
			// after its 0.35 second wait.
			StartCoroutine(transParent.ReceiveBall());
			transParent.ballClone = col.transform;
		}
	}
}
