/*
 * Acts as a pressure pad that sets the Animator's Pressed flag and plays a sound each time the
 * player enters, and clears the flag when the player leaves. The first entry opens every door in
 * tunnelDoors by starting each door's OpenDoor coroutine from this component and stops the red
 * particles. It also sends OpenTunnelDoorAhc to an object named Achievements, if one existed at
 * Awake.
 */
using System;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class FlowerTrigger_JS : UnityEngine.MonoBehaviour
{
	public TunnelDoor_JS[] tunnelDoors;
	
	public UnityEngine.ParticleSystem redParticles;
	
	private UnityEngine.Transform trans;
	
	private UnityEngine.Animator anim;
	
	/// <summary>
	/// OpenDoors sets this and nothing here clears it, so the doors open and the achievement
	/// message is sent only on the first player entry.
	/// </summary>
	private bool doorOpen;
	
	private UnityEngine.GameObject achievements;
	
	public FlowerTrigger_JS()
	{
	}
	
	public virtual void  Awake()
	{
		trans = transform;
		anim = (UnityEngine.Animator)trans.GetComponent(typeof(UnityEngine.Animator));
		achievements = UnityEngine.GameObject.Find("Achievements");
	}
	
	public virtual void  OnTriggerEnter(UnityEngine.Collider col)
	{
		if (col.gameObject.tag == Tags.player)
		{
			anim.SetBool("Pressed", true);
			audio.Play();
			if (!doorOpen)
			{
				OpenDoors();
				if (achievements != null)
				{
					achievements.SendMessage("OpenTunnelDoorAhc", UnityEngine.SendMessageOptions.DontRequireReceiver);
				}
			}
		}
	}
	
	public virtual void  OnTriggerExit(UnityEngine.Collider col)
	{
		if (col.gameObject.tag == Tags.player)
		{
			anim.SetBool("Pressed", false);
		}
	}
	
	public virtual void  OpenDoors()
	{
		doorOpen = true;
		TunnelDoor_JS door= null;
		System.Collections.IEnumerator iterator = Boo.Lang.Runtime.RuntimeServices.GetEnumerable(tunnelDoors).GetEnumerator();
		while(iterator.MoveNext())
		{
			object current = iterator.Current;
			door = ((TunnelDoor_JS)Boo.Lang.Runtime.RuntimeServices.Coerce(current, typeof(TunnelDoor_JS)));
			StartCoroutine_Auto(door.OpenDoor());
		}
		
		redParticles.Stop();
	}
	
	public virtual void  Main()
	{
	}
}
