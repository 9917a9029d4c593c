/*
 * Drives a dust particle trail from the Animator's DustTrailCrv curve: the system is stopped at
 * Start, and Play is called on every frame the curve is at or above 0.4.
 */
using System;

[System.Serializable]
public class MadMush_DustTrail : UnityEngine.MonoBehaviour
{
	
	public UnityEngine.ParticleSystem dustTrail;
	
	private UnityEngine.Transform trans;
	
	private UnityEngine.Animator anim;
	
	private float dustCrv;
	
	public MadMush_DustTrail()
	{
	}
	
	public virtual void  Awake()
	{
		trans = transform;
		anim = (UnityEngine.Animator)trans.GetComponent(typeof(UnityEngine.Animator));
	}
	
	public virtual void  Start()
	{
		dustTrail.Stop();
	}
	
	public virtual void  Update()
	{
		dustCrv = anim.GetFloat("DustTrailCrv");
		
		if (!(dustCrv < 0.4f))
		{
			EmitTrail();
		}
	}
	
	public virtual void  EmitTrail()
	{
		dustTrail.Play();
	}
	
	public virtual void  Main()
	{
	}
}
