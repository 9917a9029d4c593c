/*
 * Controls a level's start or end flower, chosen by flowerType. A start flower opens itself after
 * startPauseBfOpen and then passes 1 to the game manager's ControlsActivation. An end flower
 * closes around the player when its close trigger fires, submits scores and spawns the end-level
 * board. Update copies flowerOpen into the animator each frame, so setting that flag is what opens
 * or closes the flower visually.
 */
using UnityEngine;
using System.Collections;

public class FlowerStartEnd_Action_JS : MonoBehaviour 
{
	public FlowerType flowerType;
    public bool flowerOpen;
	public GameObject closedCollider;
	public GameObject openTrigger;
	public float startPauseBfOpen   = 1;
	public float endPauseBfClose    = 1;
	public AudioClip openSound;
	public AudioClip closeSound;
	public GameObject endLevelBoard;
	public Transform endLevelBoardPos;
	private Transform trans;
	private Animator anim;
	private GameManager_Levels_JS gameManager;
	private bool playerInFlower;
	

	void Awake () 
	{
		trans 			= transform;
		anim 			= trans.GetComponent("Animator") as Animator;
		gameManager 	= GameObject.FindGameObjectWithTag(Tags.gameController).GetComponent("GameManager_Levels_JS") as GameManager_Levels_JS;
	}
	
	void Start()
	{
		if (flowerType == FlowerType.StartLevel)
		{
			StartCoroutine(StartFlowerOpen());
			gameManager.playerInFlower = true;
		}
		// This runs for both flower types, passing 0 before any opening sequence finishes.
		gameManager.ControlsActivation(0);
	}
	
	void Update () 
	{
		anim.SetBool("Open", flowerOpen);
	}
	
	public IEnumerator OpenFlower()
	{
		// playerInFlower is only set by EndFlowerClose, so an end flower that has closed around
		// the player cannot be reopened.
		if (!flowerOpen && !playerInFlower)
		{
			flowerOpen = true;
			closedCollider.SetActive(false);
			audio.PlayOneShot(openSound);
			yield return new WaitForSeconds(0.75f);
			if (flowerType == FlowerType.StartLevel)
			{
				gameManager.ControlsActivation(1);
				gameManager.playerInFlower = false;
			}
		}
	}
	
	public IEnumerator StartFlowerOpen()
	{
		closedCollider.SetActive(false);
		openTrigger.SetActive(false);
		yield return new WaitForSeconds(startPauseBfOpen);
		StartCoroutine(OpenFlower());
	}
	
	public IEnumerator EndFlowerClose()
	{
		if (flowerType == FlowerType.EndLevel)
		{
			playerInFlower = true;
			gameManager.PlayerInFlower();
			gameManager.SubmitScores();
			yield return new WaitForSeconds(endPauseBfClose);
			flowerOpen = false;
			audio.PlayOneShot(closeSound);
			// The board appears endPauseBfClose plus 2.5 seconds after the trigger, for example
			// 3.5 seconds with the default pause of 1.
			yield return new WaitForSeconds(2.5f);
			EndLevelBoard();
		}
	}
	
	public void EndLevelBoard()
	{
		Instantiate(endLevelBoard, endLevelBoardPos.position, Quaternion.identity);	
	}
}
