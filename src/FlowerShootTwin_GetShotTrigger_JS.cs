/*
 * Forwards hits to the parent flower's GotShot and sends a touching player back to a checkpoint;
 * the parent must carry FlowerShootTwin_Action_JS.
 */
using UnityEngine;

public class FlowerShootTwin_GetShotTrigger_JS : MonoBehaviour 
{
	private FlowerShootTwin_Action_JS	parentScript;
	
	
	void Awake()
	{
		parentScript = transform.parent.GetComponent("FlowerShootTwin_Action_JS") as FlowerShootTwin_Action_JS; 
	}
	
	public void GetShot () 
	{
		parentScript.GotShot();
	}
	
	void OnTriggerEnter(Collider col)
	{
		if (col.tag == Tags.player) (col.GetComponent("PlayerMovement_JS") as PlayerMovement_JS).CallBackToCheckpoint();
	}
}
