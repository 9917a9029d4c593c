/*
 * Activates the assigned teleportTrigger object whenever a collider whose object carries the
 * player tag enters this trigger.
 */
using System;

[System.Serializable]
public class FlowerTeleport_SideExit_JS : UnityEngine.MonoBehaviour
{
	public UnityEngine.GameObject teleportTrigger;
	
	public FlowerTeleport_SideExit_JS()
	{
	}
	
	public virtual void  OnTriggerEnter(UnityEngine.Collider col)
	{
		if (col.gameObject.tag == Tags.player)
		{
			teleportTrigger.SetActive(true);
		}
	}
	
	public virtual void  Main()
	{
	}
}
