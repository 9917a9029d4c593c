/*
 * The animator's Open bool follows openDoor. OpenDoor sets it, plays the audio and deactivates
 * doorCollider 0.25 s later.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class TunnelDoor_JS : MonoBehaviour {

	public bool openDoor;
	public GameObject doorCollider;

	private Transform trans;
	private Animator anim;

	public void Awake () {
		trans = transform;
		anim = trans.GetComponent<Animator>();
	}

	public void Update () {
		anim.SetBool("Open", openDoor);
	}

	public IEnumerator OpenDoor () {
		openDoor = true;
		audio.Play();
		yield return new WaitForSeconds(0.25f);
		doorCollider.SetActive(false);
	}
}
