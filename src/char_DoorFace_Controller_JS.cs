/*
 * Runs a door face that, once made happy, waits openPause seconds, then opens, plays its audio and
 * 0.1 s later deactivates the blocking collider object. Update copies both flags into the animator
 * each frame.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class char_DoorFace_Controller_JS : MonoBehaviour
{
	public bool isHappy;

	public bool isOpen;

	public float openPause;

	public GameObject stopCollider;

	private Transform trans;

	private Animator anim;

	private float curTime;

	private bool startCounter;

	public char_DoorFace_Controller_JS()
	{

	}

	public virtual void Awake()
	{
		this.trans = base.transform;
		this.anim = (Animator)trans.GetComponent(typeof(Animator));
	}

	public virtual void Start()
	{
		this.startCounter = false;
	}

	public virtual void Update()
	{
		this.anim.SetBool("IsHappy", isHappy);
		this.anim.SetBool("Open", isOpen);
		if (startCounter)
		{
			this.curTime = Time.time;
			if (!(curTime <= openPause))
			{
				StartCoroutine(OpenDoor());
			}
		}
	}

	public virtual void MakeHappy()
	{
		this.isHappy = true;
		// Turns the relative delay into an absolute deadline. With openPause 2 at Time.time 10,
		// the door opens once Time.time passes 12.
		this.openPause += Time.time;
		this.startCounter = true;
	}

	public virtual IEnumerator OpenDoor()
	{
		// Cleared first so that Update does not start OpenDoor again on later frames.
		this.startCounter = false;
		this.isOpen = true;
		this.audio.Play();
		yield return new WaitForSeconds(0.1f);
		this.stopCollider.SetActive(false);
	}

	public virtual void Main()
	{

	}
}
