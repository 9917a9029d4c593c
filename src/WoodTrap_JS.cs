/*
 * A timed trap that drives the WoodUp bool on its first child's animator. Starting startDelay
 * seconds after enable, it raises, then stays up for goDwnPause and down for goUpPause,
 * alternating. The audio plays at every change. OnEnable rebases all deadlines on the current
 * time, so re-enabling restarts the cycle.
 */
using UnityEngine;

[System.Serializable]
public class WoodTrap_JS : MonoBehaviour {

	public bool goUp;
	public float startDelay = 1.0f;
	public float goUpPause = 1.0f;
	public float goDwnPause = 1.0f;

	private Transform trans;
	private Transform transChild;
	private Animator animChild;
	private bool woodUp;
	private bool startLooping;
	private bool loopingStarted;
	private float currentTime;
	private float timeDelayStart;
	private float timeDelayUp;
	private float timeDelayDwn;

	public void Awake () {
		trans = transform;
		transChild = trans.GetChild(0).transform;
		animChild = transChild.GetComponent<Animator>();
	}

	public void OnEnable () {
		timeDelayStart = startDelay + Time.time;
		timeDelayUp = goUpPause + Time.time;
		timeDelayDwn = goDwnPause + Time.time;
		loopingStarted = false;
		startLooping = false;
	}

	public void FixedUpdate () {
		animChild.SetBool("WoodUp", goUp);
		currentTime = Time.time;

		// With the defaults of 1 s and an enable at t = 10, it goes up at 11, down at 12 and up at
		// 13, checked once per physics step.
		if ( currentTime >= timeDelayStart && !loopingStarted ) StartLooping();
		if ( startLooping ) {
			if ( currentTime >= timeDelayUp && !woodUp ) GoUp();
			if ( currentTime >= timeDelayDwn && woodUp ) GoDown();
		}
	}

	public void StartLooping () {
		startLooping = true;
		loopingStarted = true;
		GoUp();
	}

	public void GoUp () {
		timeDelayUp = Time.time + goUpPause;
		goUp = true;
		woodUp = true;
		timeDelayDwn = goDwnPause + Time.time;
		audio.Play();
	}

	public void GoDown () {
		timeDelayDwn = Time.time + goDwnPause;
		goUp = false;
		woodUp = false;
		timeDelayUp = Time.time + goUpPause;
		audio.Play();
	}
}
