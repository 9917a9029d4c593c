/*
 * Lets the player land on a mushroom's head. When a player-tagged collider enters this sphere
 * trigger, the sphere is disabled so that later entries are ignored, and the parent's
 * MadMushroom_Controller_JS JumpOn coroutine starts with the player's object.
 */
using System;

[System.Serializable]
public class MadMush_JumpOn_JS : UnityEngine.MonoBehaviour
{
	private UnityEngine.Transform trans;
	
	private UnityEngine.Transform transParent;
	
	private UnityEngine.SphereCollider headCollider;
	
	public MadMush_JumpOn_JS()
	{
	}
	
	public virtual void  Awake()
	{
		trans = transform;
		transParent = trans.parent;
		headCollider = (UnityEngine.SphereCollider)trans.GetComponent(typeof(UnityEngine.SphereCollider));
	}
	
	public virtual void  OnTriggerEnter(UnityEngine.Collider col)
	{
		if (col.gameObject.tag == Tags.player)
		{
			headCollider.enabled = false;
			StartCoroutine_Auto(((MadMushroom_Controller_JS)transParent.GetComponent(typeof(MadMushroom_Controller_JS))).JumpOn(col.gameObject));
		}
	}
	
	public virtual void  Main()
	{
	}
}
