/*
 * Runs one flower of a linked teleport pair. startState is the live open or closed state: Update
 * applies it every frame to the animator and the closed collider, and OpenFlower opens this flower
 * while closing outputFlower. Teleport plays a timed close and shoot sequence and moves the player
 * to outputFlower's TeleportTrigger child, then opens the output flower. It passes 0 to the game
 * manager's controls and sets its playerInFlower flag until the move completes.
 */
using UnityEngine;
using System.Collections;

public class FlowerTeleport_Action_JS : MonoBehaviour
{
	public StartState 	startState;
	public FlowerTeleport_Action_JS outputFlower;
	public GameObject 	closedCollider;
	public ParticleSystem particleBurst;
	public AudioClip	openSound;
	public AudioClip	closeSound;
	public AudioClip	teleportSound;
	[HideInInspector]
	public GameObject	teleportTrigger;
	
	private Transform 	trans;
	private Animator 	anim;
	private bool 		open;
	private Transform	outputPosition;
	private GameManager_Levels_JS gameController;


	void Awake ()
	{
		trans				= transform;
		anim 				= trans.GetComponent("Animator") as Animator;
		teleportTrigger 	= trans.FindChild("TeleportTrigger").gameObject;
		gameController 		= GameObject.FindGameObjectWithTag(Tags.gameController).GetComponent("GameManager_Levels_JS") as GameManager_Levels_JS;
		// Teleport skips its whole sequence when outputFlower is unset, so outputPosition is only
		// read when it exists.
		if (outputFlower) outputPosition = outputFlower.transform.FindChild("TeleportTrigger").transform;
	}

	void Start()
	{
		if (startState == StartState.Open) teleportTrigger.SetActive(true);
		else teleportTrigger.SetActive(false);
	}

	void Update ()
	{
		switch(startState)
		{
			case StartState.Open:
				open = true;
				closedCollider.SetActive(false);
				break;
				
			case StartState.Close:
				open = false;
				closedCollider.SetActive(true);
				break;
		}
		anim.SetBool("Open", open);
	}
	
	public void OpenFlower()
	{
		// This needs outputFlower assigned, since that flower is closed unconditionally.
		if (startState == StartState.Close)
		{
			startState 		= StartState.Open;
			outputFlower.startState = StartState.Close;
			outputFlower.teleportTrigger.SetActive(false);
			outputFlower.CloseSound();
			teleportTrigger.SetActive(true);
			closedCollider.SetActive(false);
			OpenSound();
		}
	}
	
	public IEnumerator Teleport(Transform player)
	{
		if (outputFlower)
		{
			StartCoroutine(ManageControllers(0,0));
			gameController.playerInFlower = true;
			yield return new WaitForSeconds(0.1f);
			startState	= StartState.Close;
			CloseSound();
			yield return new WaitForSeconds(0.35f);
			// Timeline from the start: closed at 0.1 s, shoot animation at 0.45 s, teleport sound
			// at 0.75 s, particles from 0.95 s to 1.8 s, player moved at 2.0 s, output flower
			// opened at 2.25 s and controls restored at 2.75 s.
			anim.SetTrigger("Shoot");
			StartCoroutine(PlaySound(teleportSound, 0.3f));
			StartCoroutine(ParticleBurst());
			yield return new WaitForSeconds(1.55f);
			player.position = outputPosition.position;
			yield return new WaitForSeconds(0.25f);
			outputFlower.OpenAfterTeleport();
			StartCoroutine(ManageControllers(1, 0.5f));
			gameController.playerInFlower = false;
			teleportTrigger.SetActive(false);			
		}
	}
	
	public void OpenAfterTeleport()
	{
		if (startState == StartState.Close)
		{
			startState = StartState.Open;
			if (outputFlower)
			{
				// Unlike OpenFlower, this tolerates a missing outputFlower and only plays the
				// close sound if that flower was still open.
				if (outputFlower.startState != StartState.Close)
				{
					outputFlower.startState = StartState.Close;
					outputFlower.teleportTrigger.SetActive(false);
					outputFlower.CloseSound();
				}
			}
			closedCollider.SetActive(false);
			OpenSound();
		}
	}
	
	public IEnumerator ParticleBurst()
	{
		yield return new WaitForSeconds(0.5f);
		particleBurst.gameObject.SetActive(true);
		yield return new WaitForSeconds(0.85f);
		particleBurst.Stop();
		particleBurst.Clear();
		particleBurst.gameObject.SetActive(false);
	}

	public void OpenSound()
	{
		if (openSound) audio.PlayOneShot(openSound);
	}
	
	public void CloseSound()
	{
		if (closeSound) audio.PlayOneShot(closeSound);
	}
	
	public IEnumerator PlaySound(AudioClip soundToPlay, float delay)
	{
		yield return new WaitForSeconds(delay);
		audio.PlayOneShot(soundToPlay);
	}
	
	public IEnumerator ManageControllers(int active, float delay)
	{
		yield return new WaitForSeconds(delay);
		gameController.ControlsActivation(active);
	}
}
