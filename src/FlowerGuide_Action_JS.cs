/*
 * Turning happy plays the audio, stops the sad particles and notifies an Achievements object if
 * one exists. After pauseBeforeBridge it makes each bridge flower happy in turn, pausePerBridge
 * apart. Turning sad makes the bridge flowers sad in the same order and restarts the sad particles
 * after 0.5 s.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class FlowerGuide_Action_JS : MonoBehaviour {

	public bool isHappy;
	public Transform[] bridgeFlowers;
	public float pauseBeforeBridge = 1.0f;
	public float pausePerBridge = 1.0f;
	public ParticleSystem sadParticles;

	private Transform trans;
	private Animator anim;
	private GameObject achievements;

	public void Awake () {
		trans = transform;
		anim = trans.GetComponent<Animator>();
		
		achievements = GameObject.Find("Achievements");
	}

	public void Update () {
		anim.SetBool("GetHappy", isHappy);
		
		if (isHappy && sadParticles.isPlaying) sadParticles.Stop();
	}

	public void MakeHappy () {
		if (!isHappy) {
			isHappy = true;
			StartCoroutine(ActivateBridge());
			sadParticles.Stop();
			
			if (achievements) achievements.SendMessage("RaiseBridgeAch", SendMessageOptions.DontRequireReceiver);
		}
	}

	/// <summary>
	/// MakeSad is a coroutine, so calling it directly would not run its body; this wrapper starts
	/// it.
	/// </summary>
	public void CallMakeSad () {
		StartCoroutine(MakeSad());
	}

	public IEnumerator MakeSad () {
		isHappy = false;
		StartCoroutine(DeactivateBridge());
		yield return new WaitForSeconds(0.5f);
		sadParticles.Play();
	}

	public IEnumerator ActivateBridge () {
		audio.Play();
		yield return new WaitForSeconds(pauseBeforeBridge);
		// Stops once the guide turns sad, so the bridge follows the guide's state.
		for(var i=0; i<bridgeFlowers.Length && isHappy; ++i) {
			bridgeFlowers[i].GetComponent<FlowerBridge_Action_JS>().MakeHappy();
			yield return new WaitForSeconds(pausePerBridge);
		}
	}

	public IEnumerator DeactivateBridge () {
		// The loop ends early if the guide turns happy again partway through.
		for(var i=0; i<bridgeFlowers.Length && !isHappy; ++i) {
			bridgeFlowers[i].GetComponent<FlowerBridge_Action_JS>().MakeSad();
			yield return new WaitForSeconds(pausePerBridge);
		}
	}
}
