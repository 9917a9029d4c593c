/*
 * Pressing Fire1 restores the normal time scale and hides this screen object.
 */
using UnityEngine;

[System.Serializable]
public class TipScreen_JS : MonoBehaviour {

	private Transform trans;

	public void Awake () {
		trans = transform;
	}

	public void Update () {
		if(Input.GetButtonDown("Fire1")) {
			Time.timeScale = 1;
			trans.gameObject.SetActive(false);
		}
	}
}
