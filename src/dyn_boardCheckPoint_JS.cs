/*
 * When the player or helicopter enters, this checkpoint's position plus one unit up becomes that
 * object's checkPointPosition. The checkpoint then plays its audio and shows its particles, swaps
 * to activeTexture after 0.15 s and destroys the particles 0.65 s later.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class dyn_boardCheckPoint_JS : MonoBehaviour {

	public Texture2D activeTexture;
	public ParticleSystem particles;

	private Transform trans;
	private bool checkPointActive = false;

	public void Awake () {
		trans = transform;
	}

	public void OnTriggerEnter (Collider col) {
		if (col.tag == Tags.player) {
			col.GetComponent<PlayerMovement_JS>().checkPointPosition = trans.position+Vector3.up;
			StartCoroutine(ActivateCheckPoint());
		} else if (col.tag == Tags.helicopter) {
			col.GetComponent<ChopperMovement_JS>().checkPointPosition = trans.position+Vector3.up;
			StartCoroutine(ActivateCheckPoint());		
		}
	}

	public IEnumerator ActivateCheckPoint () {
		// The effects run only once, but the checkpoint position is still reassigned on every
		// entry.
		if (!checkPointActive) {
			checkPointActive = true;
			audio.Play();
			if ( particles ) particles.gameObject.SetActive(true);
			yield return new WaitForSeconds(0.15f);
			trans.renderer.material.mainTexture = activeTexture;
			yield return new WaitForSeconds(0.65f);
			if ( particles ) Destroy(particles.gameObject);
		}
	}
}
