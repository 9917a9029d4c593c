/*
 * Runs a mushroom that sleeps until woken and then acts as a bounce pad. Each player landing
 * launches the player, plays the landing effects, activates the next hidden object from
 * emitObjects in order, and may send an achievement message. isAwake controls the sleep particles,
 * the audio and the animator's Awake parameter.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class RedMush_Action_JS : MonoBehaviour
{
	public bool isAwake;

	public float jumpKick;

	public GameObject[] emitObjects;

	public AudioClip getHappySound;

	public AudioClip jumpSound;

	public ParticleSystem sleepParticles;

	private Transform trans;

	private Animator anim;

	private GameObject achievements;

	private int objectsInstantiated;

	private int objectsToInstantiate;

	public RedMush_Action_JS()
	{
		this.jumpKick = 15f;
	}

	public virtual void Awake()
	{
		this.trans = base.transform;
		this.anim = (Animator)trans.GetComponent(typeof(Animator));
		this.achievements = GameObject.Find("Achievements");
	}

	public virtual void Start()
	{
		// The count is fixed here, and every emit object starts hidden.
		this.objectsToInstantiate = emitObjects.Length;
		for (int i = 0; i < emitObjects.Length; i++)
		{
			emitObjects[i].SetActive(false);
		}
	}

	public virtual void OnEnable()
	{
		if (isAwake)
		{
			this.sleepParticles.Stop();
			this.sleepParticles.gameObject.SetActive(false);
			this.audio.Stop();
		}
		else if (!isAwake)
		{
			this.sleepParticles.gameObject.SetActive(true);
			this.sleepParticles.Play();
			this.audio.Play();
		}
	}

	public virtual void Update()
	{
		this.anim.SetBool("Awake", isAwake);
		// With timeScale below 0.9, a sleeping mushroom's audio is stopped and nothing here
		// restarts it.
		if (!(Time.timeScale >= 0.9f) && !isAwake)
		{
			this.audio.Stop();
		}
	}

	public virtual void OnTriggerEnter(Collider col)
	{
		// Counts only the player's CharacterController, and only while awake.
		if (col.gameObject.tag == Tags.player && isAwake && Boo.Lang.Runtime.RuntimeServices.EqualityOperator(UnityScript.Lang.UnityRuntimeServices.GetTypeOf(col), typeof(CharacterController)))
		{
			var rabyTrail = (PlayerParticleEmit_JS)col.gameObject.GetComponent(typeof(PlayerParticleEmit_JS));
			PlayerMovement_JS.jumpOffHeight = jumpKick;
			PlayerMovement_JS.jumpOn = true;
			if (jumpSound)
			{
				this.audio.PlayOneShot(jumpSound);
			}
			rabyTrail.EmitTrail();
			this.anim.SetTrigger("JumpOn");
			this.InstantiateObject();
			this.CallAchievements();
		}
	}

	public virtual void WakeUp()
	{
		this.isAwake = true;
		StartCoroutine(StopSleepParticles());
	}

	public virtual void InstantiateObject()
	{
		// The counter grows on every landing. The bound check stops indexing past the list, and a
		// null entry still uses up its slot.
		if (objectsInstantiated < objectsToInstantiate && emitObjects[objectsInstantiated])
		{
			this.emitObjects[objectsInstantiated].SetActive(true);
		}
		this.objectsInstantiated++;
	}

	public virtual void CallAchievements()
	{
		// Runs after InstantiateObject has incremented the counter. It fires on the second
		// landing, and only when exactly three emit objects are configured.
		if (this.objectsToInstantiate == 3 && this.objectsInstantiated == 2 && achievements) 
		{
			this.achievements.SendMessage("RedMush3JumpsAch", SendMessageOptions.DontRequireReceiver);
		}
	}

	public virtual IEnumerator StopSleepParticles()
	{
		this.sleepParticles.Stop();
		this.audio.Stop();
		this.audio.loop = false;
		yield return new WaitForSeconds(0.5f);
		this.sleepParticles.gameObject.SetActive(false);
	}

	public virtual void Main()
	{

	}
}
