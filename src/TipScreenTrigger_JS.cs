/*
 * The first time the player enters, it nearly freezes time (timeScale 0.001), shows UIScreen and
 * sets its texture to UITexture.
 */
using UnityEngine;

[System.Serializable]
public class TipScreenTrigger_JS : MonoBehaviour {

	public GameObject UIScreen;
	public Texture2D UITexture;
	private bool screenShowed;

	public void OnTriggerEnter (Collider col) {
		if(col.tag == Tags.player) {
			if (!screenShowed) {
				Time.timeScale = 0.001f;
				screenShowed = true;
				UIScreen.SetActive(true);
				UIScreen.renderer.material.mainTexture = UITexture;
			}
		}
	}
}
