using UnityEngine;

[System.Serializable]
public class FlowerFly_Action_JS : MonoBehaviour {

	public float numberOfIdles = 6.0f;

	private Transform trans;
	private Animator anim;
	private float idleSpinRand;
	
	public void Awake () {
		trans = transform;
		anim = trans.GetComponent<Animator>();
		// Drawn here, before OnEnable uses it. With 6 idles, flooring gives 0 to 6, so
		// numberOfIdles + 1 values are possible.
		idleSpinRand = Random.Range(0f, numberOfIdles+0.99f);
		idleSpinRand = Mathf.FloorToInt(idleSpinRand);
	}

	/// <summary>
	/// Set again on each enable because the animator loses parameter values when disabled.
	/// </summary>
	public void OnEnable () {
		anim.SetFloat("IdleSpinRand",idleSpinRand);
	}
}
