/*
 * MakeHappy starts the parent flower's OpenFlower coroutine, hosted on this component rather than
 * on the parent.
 */
using UnityEngine;

public class FlowerStartEnd_TriggerOpen_JS : MonoBehaviour 
{
	private FlowerStartEnd_Action_JS	parentScript;
	
	
	void Awake ()
	{
		parentScript = transform.parent.GetComponent("FlowerStartEnd_Action_JS") as FlowerStartEnd_Action_JS;
	}
		
	public void MakeHappy ()
	{
		StartCoroutine(parentScript.OpenFlower());
	}
}
