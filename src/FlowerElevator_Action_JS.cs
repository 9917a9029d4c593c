/*
 * While isHappy and isRabyOn both hold, each frame eases the current speeds toward the target
 * speeds and moves the object left by the horizontal speed and up by the vertical speed. With
 * isRabyTrigger set, isRabyOn is cleared at the end of every frame, so movement continues only
 * while it is set again each frame.
 */
using UnityEngine;

[System.Serializable]
public class FlowerElevator_Action_JS : MonoBehaviour {

	public float verticalSpeed;
	public float horizontalSpeed;
	public float accelerationSpeed = 1.0f;
	public bool isHappy;
	public bool isRabyTrigger = true;
	public bool isRabyOn;

	private Transform trans;
	private Animator anim;
	private Vector3 startPos;
	private float newHorSpeed;
	private float newVertSpeed;

	public void Awake () {
		trans = transform;
		anim = trans.GetComponent<Animator>();
	}

	public void Start () {
		startPos = trans.position;
	}

	public void Update () {
		anim.SetBool("IsHappy",isHappy);

		if ( isHappy && isRabyOn ) {
			// Lerp uses t = deltaTime × accelerationSpeed. At 60 fps with acceleration 1, about
			// 1/60 of the remaining gap closes each frame.
			newHorSpeed = Mathf.Lerp(newHorSpeed, horizontalSpeed, Time.deltaTime * accelerationSpeed);
			newVertSpeed = Mathf.Lerp(newVertSpeed, verticalSpeed, Time.deltaTime * accelerationSpeed);

			StartElevator();
		}
		
		if (isRabyTrigger) {
			isRabyOn = false;
		}
	}

	public void StartElevator () {
		Vector3 position = trans.position;
		// This subtracts, so a positive horizontalSpeed moves the object toward negative x.
		position.x = trans.position.x - (newHorSpeed * Time.deltaTime);
		trans.position = position;
		position = trans.position;
		position.y = trans.position.y + (newVertSpeed * Time.deltaTime);
		trans.position = position;
	}

	/// <summary>
	/// Snaps back to start and zeroes current speeds so it restarts from rest; the targets are
	/// left unchanged.
	/// </summary>
	public void ResetElevator () {
		if (trans.position != startPos) {
			newHorSpeed = 0;
			newVertSpeed = 0;
			isRabyOn = false;

			trans.position = startPos;
		}
	}
}
