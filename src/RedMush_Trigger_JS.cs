/*
 * Relays a MakeHappy message to the RedMush_Action_JS on the parent object, waking it only if it
 * is still asleep; a parent is required in Awake.
 */
using System;
using UnityEngine;

[Serializable]
public class RedMush_Trigger_JS : MonoBehaviour
{
	private Transform trans;

	private RedMush_Action_JS parentScript;

	public RedMush_Trigger_JS()
	{

	}

	public virtual void Awake()
	{
		this.trans = base.transform;
		this.parentScript = (RedMush_Action_JS)trans.parent.GetComponent(typeof(RedMush_Action_JS));
	}

	public virtual void MakeHappy()
	{
		if (!parentScript.isAwake)
		{
			this.parentScript.WakeUp();
		}
	}

	public virtual void Main()
	{

	}
}
