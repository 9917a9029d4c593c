/*
 * Ends the level when a helicopter-tagged collider enters the trigger: the pad animates and plays
 * its sound, and the game manager found by the game-controller tag is told through PlayerInFlower.
 * The fly button is disabled if one is assigned. Half a second later the end-level screen is
 * spawned at endLevelBoardPos.
 */
using System;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class Flower_HelicopterEnd_JS : UnityEngine.MonoBehaviour
{
	public UnityEngine.GameObject endLevelScreen;
	
	public UnityEngine.ParticleSystem redParticles;
	
	public UnityEngine.Transform endLevelBoardPos;
	
	public EasyButton flyButton;
	
	private UnityEngine.Transform trans;
	
	private UnityEngine.Animator anim;
	
	private GameManager_Levels_JS gameManager;
	
	public Flower_HelicopterEnd_JS()
	{
	}
	
	public virtual void  Awake()
	{
		trans = transform;
		anim = ((UnityEngine.Animator)trans.GetComponent(typeof(UnityEngine.Animator)));
		gameManager = ((GameManager_Levels_JS)UnityEngine.GameObject.FindGameObjectWithTag(Tags.gameController).GetComponent(typeof(GameManager_Levels_JS)));
	}
	
	public virtual void  OnTriggerEnter(UnityEngine.Collider col)
	{
		if (col.gameObject.tag == Tags.helicopter)
		{
			anim.SetBool("Pressed", true);
			audio.Play();
			StartCoroutine_Auto(EndLevel());
		}
	}
	
	public virtual void  OnTriggerExit(UnityEngine.Collider col)
	{
		// Exit checks the player tag, not the helicopter tag used on entry, so the pad resets and
		// the particles stop only when a player-tagged collider leaves.
		if (col.gameObject.tag == Tags.player)
		{
			anim.SetBool("Pressed", false);
			redParticles.Stop();
		}
	}
	
	public virtual IEnumerator  EndLevel()
	{
		gameManager.PlayerInFlower();
		if (flyButton != null)
		{
			flyButton.enable = false;
		}
		
		// The screen is created after this 0.5 s wait, while the manager call and the button
		// change happen at once.
		yield return new UnityEngine.WaitForSeconds(0.5f);
		UnityEngine.GameObject.Instantiate(endLevelScreen, endLevelBoardPos.position, UnityEngine.Quaternion.identity);
	}
	
	public virtual void  Main()
	{
	}
}
