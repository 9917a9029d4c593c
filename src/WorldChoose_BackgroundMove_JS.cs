/*
 * Each frame this object's x becomes buttonsSlide's x times followMultiplier; for example, -20 ×
 * 0.1 gives -2. y and z are unchanged.
 */
using UnityEngine;

[System.Serializable]
public class WorldChoose_BackgroundMove_JS : MonoBehaviour {

	public Transform buttonsSlide;
	public float followMultiplier = 0.1f;

	private Transform trans;

	public void Awake () {
		trans = transform;
	}

	public void Update () {
		if (buttonsSlide) {
			var moveValue = buttonsSlide.position.x * followMultiplier;
			Vector3 position = trans.position;
			position.x = moveValue;
			trans.position = position;
		}
	}
}
