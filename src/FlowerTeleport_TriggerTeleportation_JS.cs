/*
 * When a player-tagged collider enters this trigger, it runs the parent FlowerTeleport_Action_JS's
 * Teleport coroutine on the player's transform. The coroutine is started from this component, so
 * it stops if this object is disabled or destroyed.
 */
using System;

[System.Serializable]
public class FlowerTeleport_TriggerTeleportation_JS : UnityEngine.MonoBehaviour
{
	private UnityEngine.Transform trans;
	
	private FlowerTeleport_Action_JS parentScript;
	
	public FlowerTeleport_TriggerTeleportation_JS()
	{
	}
	
	public virtual void  Awake()
	{
		trans = transform;
		parentScript = (FlowerTeleport_Action_JS)trans.parent.GetComponent(typeof(FlowerTeleport_Action_JS));
	}
	
	public virtual void  OnTriggerEnter(UnityEngine.Collider col)
	{
		if (col.gameObject.tag == Tags.player)
		{
			StartCoroutine_Auto(parentScript.Teleport(col.transform));
		}
	}
	
	public virtual void  Main()
	{
	}
}
