/*
 * Shows a flower while an object tagged zoneTriggerActive is inside this trigger and hides it when
 * that object leaves. Showing and hiding set the Animator's trigger and ScaleUp flag and play
 * showHideSound once, and hiding turns flowerObj off 0.3 s later. Start spawns a collectible
 * parented to collectiblePos when one is assigned.
 */
using System;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class Flower_ShowHideDistance_Trigger_JS : UnityEngine.MonoBehaviour
{
	public bool visible;
	
	public UnityEngine.GameObject collectible;
	
	public UnityEngine.Transform collectiblePos;
	
	public UnityEngine.GameObject flowerObj;
	
	public UnityEngine.GameObject flowerScale;
	
	public UnityEngine.AudioClip showHideSound;
	
	private UnityEngine.Transform trans;
	
	private UnityEngine.Animator flowerObjAnim;
	
	private UnityEngine.Animator flowerScaleAnim;
	
	private UnityEngine.GameObject collectibleInstance;
	
	public Flower_ShowHideDistance_Trigger_JS()
	{
	}
	
	public virtual void  Awake()
	{
		trans = transform;
		flowerObjAnim = ((UnityEngine.Animator)flowerObj.GetComponent(typeof(UnityEngine.Animator)));
		flowerScaleAnim = ((UnityEngine.Animator)flowerScale.GetComponent(typeof(UnityEngine.Animator)));
	}
	
	public virtual void  Start()
	{
		if (collectible != null)
		{
			collectibleInstance = ((UnityEngine.GameObject)UnityEngine.Object.Instantiate(collectible, collectiblePos.position, collectiblePos.rotation));
			collectibleInstance.transform.parent = collectiblePos;
		}
	}
	
	/// <summary>
	/// Re-applies the stored visible state each time the component is enabled. Awake has already
	/// run by then, so the Animator references are set.
	/// </summary>
	public virtual void  OnEnable()
	{
		if (visible)
		{
			ShowFlower();
		}
		else
		{
			StartCoroutine_Auto(HideFlower());
		}
	}
	
	public virtual void  OnTriggerEnter(UnityEngine.Collider col)
	{
		if (col.gameObject.tag == Tags.zoneTriggerActive)
		{
			ShowFlower();
		}
	}
	
	public virtual void  OnTriggerExit(UnityEngine.Collider col)
	{
		if (col.gameObject.tag == Tags.zoneTriggerActive)
		{
			StartCoroutine_Auto(HideFlower());
		}
	}
	
	public virtual void  ShowFlower()
	{
		visible = true;
		flowerObj.SetActive(true);
		flowerScaleAnim.SetBool("ScaleUp", true);
		flowerObjAnim.SetTrigger("Show");
		audio.PlayOneShot(showHideSound);
	}
	
	public virtual IEnumerator  HideFlower()
	{
		// Skips the hide entirely when flowerObj is already inactive, so an OnEnable with visible
		// false replays neither the sound nor the animation.
		if (flowerObj.activeSelf == true)
		{
			visible = false;
			flowerObjAnim.SetTrigger("Hide");
			flowerScaleAnim.SetBool("ScaleUp", false);
			audio.PlayOneShot(showHideSound);
			yield return new UnityEngine.WaitForSeconds(0.3f);
			// If ShowFlower ran during the 0.3 s wait, it set visible back to true, and the object
			// stays active.
			if (!visible)
			{
				flowerObj.SetActive(false);
			}
		}
	}
	
	public virtual void  Main()
	{
	}
}
