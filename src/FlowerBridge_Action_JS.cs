/*
 * A bridge flower that switches between sad and happy. Its leaf collider turns on 0.25 s after it
 * becomes happy and off 0.2 s after it becomes sad. The animator's GetHappy bool copies isHappy
 * every frame. MakeHappy acts once until MakeSad: it disables the box trigger, and MakeSad enables
 * it again.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class FlowerBridge_Action_JS : MonoBehaviour {

	public bool isHappy;
	public GameObject leafCollider;
	public AudioClip happySound;

	private Transform trans;
	private Animator anim;
	private BoxCollider activateTrigger;

	public void Awake () {
		trans = transform;
		anim = trans.GetComponent<Animator>();
		activateTrigger = trans.GetComponent<BoxCollider>();
	}

	public void Start () {
		leafCollider.SetActive(isHappy);
		// The SadIdle state starts at a random normalized time from 0 to 1, so copies of the
		// flower idle out of step.
		anim.Play("SadIdle", 0, Random.Range(0.0f,1.0f));
	}

	public void Update () {
		anim.SetBool("GetHappy", isHappy);
	}

	public void MakeHappy () {
		if (!isHappy) {
			isHappy = true;
			StartCoroutine(ActivateLeaf());
			activateTrigger.enabled = false;
			if (happySound) audio.PlayOneShot(happySound);
		}
	}

	public void MakeSad () {
		isHappy = false;
		activateTrigger.enabled = true;
		StartCoroutine(DeactivateLeaf());
	}

	public IEnumerator ActivateLeaf () {
		yield return new WaitForSeconds(0.25f);
		leafCollider.SetActive(true);
	}

	public IEnumerator DeactivateLeaf () {
		yield return new WaitForSeconds(0.2f);
		leafCollider.SetActive(false);
	}
}
