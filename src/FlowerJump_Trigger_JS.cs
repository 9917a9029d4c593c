/*
 * Forwards MakeHappy to the FlowerJump_Action_JS on its parent; Awake requires this object to have
 * a parent.
 */
using UnityEngine;

[System.Serializable]
public class FlowerJump_Trigger_JS : MonoBehaviour {

	private Transform trans;
	private FlowerJump_Action_JS transParentJS;

	public void Awake () {
		trans = transform;
		transParentJS = trans.parent.GetComponent<FlowerJump_Action_JS>();
	}

	public void MakeHappy () {
		if (!transParentJS.isHappy) transParentJS.MakeHappy();
	}
}
