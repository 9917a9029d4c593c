/*
 * Makes a flower pop in and out on a timer. Start spawns a collectible under collectiblePos if one
 * is assigned, then shows or hides the flower to match visible. Update advances counter each frame
 * and calls SwitchState once counter reaches timePause. SwitchState flips visible, plays the
 * matching animation and sound, and schedules the next switch after hidePause or showPause.
 */
using System;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class Flower_ShowHideAuto_Action_JS : UnityEngine.MonoBehaviour
{
	public float showPause;
	
	public float hidePause;
	
	public float startDelay;
	
	public bool randomiseState;
	
	public bool visible;
	
	public UnityEngine.GameObject collectible;
	
	public UnityEngine.Transform collectiblePos;
	
	public UnityEngine.GameObject flowerObj;
	
	public UnityEngine.GameObject flowerScale;
	
	private UnityEngine.Animator flowerObjAnim;
	
	private UnityEngine.Animator flowerScaleAnim;
	
	private float counter;
	
	private float timePause;
	
	private UnityEngine.GameObject collectibleObj;
	
	public Flower_ShowHideAuto_Action_JS()
	{
		showPause = 1f;
		hidePause = 1f;
		visible = true;
	}
	
	public virtual void  Awake()
	{
		flowerObjAnim = ((UnityEngine.Animator)flowerObj.GetComponent(typeof(UnityEngine.Animator)));
		flowerScaleAnim = ((UnityEngine.Animator)flowerScale.GetComponent(typeof(UnityEngine.Animator)));
	}
	
	public virtual void  Start()
	{
		// The first switch happens once counter reaches timePause. With a visible start, showPause
		// 1, startDelay 2 and start time 0, counter begins at -2 and timePause at 1, so the first
		// switch comes after about 3 s; a hidden start waits hidePause instead.
		timePause = UnityEngine.Time.time + (visible ? showPause : hidePause);
		counter = UnityEngine.Time.time - startDelay;
		if (randomiseState)
		{
			// Adds a random 0.5 to 2 s to the wait before the first switch, so copies with
			// identical settings switch at different moments.
			counter -= UnityEngine.Random.Range(0.5f, 2f);
		}
		
		if (collectible != null)
		{
			collectibleObj = ((UnityEngine.GameObject)UnityEngine.Object.Instantiate(collectible, collectiblePos.position, collectiblePos.rotation));
			collectibleObj.transform.parent = collectiblePos;
		}
		
		if (visible)
		{
			ShowFlower();
		}
		else
		{
			StartCoroutine_Auto(HideFlower());
		}
	}
	
	public virtual void  Update()
	{
		counter += UnityEngine.Time.deltaTime;
		// The switch fires once counter is equal to or greater than timePause.
		if (!(counter < timePause))
		{
			SwitchState();
		}
	}
	
	public virtual void  SwitchState()
	{
		if (visible)
		{
			timePause = UnityEngine.Time.time + hidePause;
			StartCoroutine_Auto(HideFlower());
		}
		else
		{
			timePause = UnityEngine.Time.time + showPause;
			ShowFlower();
		}
		// counter and timePause now both count from the current time, so the next switch falls
		// hidePause or showPause seconds from now. startDelay and the random offset affect only
		// the first cycle.
		counter = UnityEngine.Time.time;
	}
	
	public virtual void  ShowFlower()
	{
		visible = true;
		flowerObj.SetActive(true);
		flowerScaleAnim.SetBool("ScaleUp", true);
		flowerObjAnim.SetTrigger("Show");
		audio.Play();
	}
	
	public virtual IEnumerator  HideFlower()
	{
		visible = false;
		flowerObjAnim.SetTrigger("Hide");
		flowerScaleAnim.SetBool("ScaleUp", false);
		audio.Play();
		// Deactivates flowerObj 0.3 s after the Hide trigger, leaving that time for the hide
		// animation to play.
		yield return new UnityEngine.WaitForSeconds(0.3f);
		flowerObj.SetActive(false);
	}
	
	public virtual void  Main()
	{
	}
}
