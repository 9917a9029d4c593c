/*
 * Runs a looping hammer animation and times its sound and dust effects from curve values that the
 * Animator exposes. On enable, both dust systems are stopped and cleared, and the hit loop starts
 * after a random delay of 0.25 to 1 s. Each frame, Update pushes the speed and loop flag in and
 * reads three curves. It then fires the sound, left or right dust, and a dust clear, once per
 * curve crossing.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class char_FlowerHammer_Action_JS : MonoBehaviour {
	public bool flowerActive = false;
	public float hitSpeed = 1;
	public AudioSource hammerHead;
	public ParticleSystem leftDust;
	public ParticleSystem rightDust;
	
	private Animator anim;
	private float hitGroundCrv;
	private float hitDustCrv;
	private float dustCleanCrv;
	private bool canPlaySound = true;
	private bool makeDustLeft = true;
	private bool makeDustRight = true;
	private bool cleanDust = true;
	
	//----- init
	new public void Awake() {
		anim = (Animator)transform.GetComponent(typeof(Animator));
	}
	new public void OnEnable() {
	  	StartCoroutine(PauseBfStart());
	  	leftDust.Stop();
	    leftDust.Clear();
	    rightDust.Stop();
	    rightDust.Clear();
	}
	
	//----- main loop
	new public void Update() {
		anim.SetFloat("HitSpeed", hitSpeed);
		anim.SetBool("HitLoop", flowerActive);
		hitGroundCrv = anim.GetFloat("HitGroundCrv");
		hitDustCrv = anim.GetFloat("HitDustCrv");
		dustCleanCrv = anim.GetFloat("DustCleanCrv");
		
		HitSound();
		HitDust();
		CleanDust();

	}

	//----- pause
	public IEnumerator PauseBfStart() {
		yield return new WaitForSeconds(Random.Range(0.25f, 1.0f));
		flowerActive = true;
	}

	//----- Hit Sound
	public void HitSound() {
		// Triggering above 0.42 and re-arming below 0.4 forms a band, so the sound plays once per
		// peak rather than on every frame spent above 0.42.
		if (hitGroundCrv > 0.42f && canPlaySound) {
			canPlaySound = false;
			hammerHead.Play();
		}
		if (hitGroundCrv < 0.4f) {
			canPlaySound = true;
		}
	}

	//----- Dust
	public void HitDust () {
		// Negative values start left dust and positive values start right dust, and each side
		// re-arms once the curve comes back within ±0.4.
		if (hitDustCrv < -0.42f && makeDustLeft) {
			makeDustLeft = false;
			leftDust.Play();
		}
		if (hitDustCrv > 0.42f && makeDustRight) {
			makeDustRight = false;
			rightDust.Play();
		}
		if (hitDustCrv < 0.4f) {
			makeDustRight = true;
		}
		if (hitDustCrv > -0.4f) {
			makeDustLeft = true;
		}
	}

	//----- Clean Dust
	public void CleanDust () {
		// The same once-per-crossing pattern applies here, with clearing at 0.4 and re-arming
		// below 0.3.
		if (dustCleanCrv >= 0.4f && cleanDust) {
			cleanDust = false;
			leftDust.Stop();
    		leftDust.Clear();
    		rightDust.Stop();
    		rightDust.Clear();
		}
		if (dustCleanCrv < 0.3f) {
			cleanDust = true;
		}
	}

}
