/*
 * Starts the parent end flower's closing sequence the first time the player enters; on a start
 * flower the trigger object is switched off in Start.
 */
using UnityEngine;

public class FlowerStartEnd_TriggerClose_JS : MonoBehaviour 
{
	private FlowerStartEnd_Action_JS	parentScript;
	private bool						triggerActivated;	
	
	
	void Awake ()
	{
		parentScript = transform.parent.GetComponent("FlowerStartEnd_Action_JS") as FlowerStartEnd_Action_JS; 
	}
	
	void Start ()
	{
		if (parentScript.flowerType == FlowerType.StartLevel)
			gameObject.SetActive(false);
	}
	
	void OnTriggerEnter(Collider col)
	{
		if (col.tag == Tags.player && !triggerActivated)
		{
			triggerActivated = true;
			StartCoroutine(parentScript.EndFlowerClose());
		} 
	}
}
