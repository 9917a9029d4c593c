/*
 * Picks one idle clip, Idle_01 to Idle_06 (flooring 1 to 6.99), once in Awake, and replays it on
 * start and on every re-enable.
 */
using UnityEngine;

[System.Serializable]
public class FlowerFly_ActionLegacy_JS : MonoBehaviour {

	private Transform trans;
	private Animation anim;
	private int randClip;

	public void Awake () {
		trans = transform;
		anim = trans.GetComponent<Animation>();
		
		randClip = Mathf.FloorToInt(Random.Range(1f,6.99f));
	}

	public void Start () {
		anim.Play("Idle_0" + randClip);
	}

	public void OnEnable () {
		anim.Play("Idle_0" + randClip);
	}
}
