/*
 * Forwards a MakeHappy call to the FlowerTeleport_Action_JS on the parent transform, which opens
 * the flower only while that parent's startState is Close.
 */
using System;

[System.Serializable]
public class FlowerTeleport_TriggerOpen_JS : UnityEngine.MonoBehaviour
{
	private FlowerTeleport_Action_JS parentScript;
	
	public FlowerTeleport_TriggerOpen_JS()
	{
	}
	
	public virtual void  Awake()
	{
		parentScript = (FlowerTeleport_Action_JS)transform.parent.GetComponent(typeof(FlowerTeleport_Action_JS));
	}
	
	public virtual void  MakeHappy()
	{
		if (parentScript.startState == StartState.Close)
		{
			parentScript.OpenFlower();
		}
	}
	
	public virtual void  Main()
	{
	}
}
