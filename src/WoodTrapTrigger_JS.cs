/*
 * A player who enters is sent back to the checkpoint through PlayerMovement_JS's BackToCheckPoint
 * coroutine.
 */
using UnityEngine;

[System.Serializable]
public class WoodTrapTrigger_JS : MonoBehaviour {

	public void OnTriggerEnter (Collider col) {
		if (col.tag == Tags.player) StartCoroutine(col.transform.GetComponent<PlayerMovement_JS>().BackToCheckPoint());
	}
}
