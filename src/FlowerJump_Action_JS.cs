/*
 * A springboard flower. Once happy, a player CharacterController entering its trigger is launched
 * by setting PlayerMovement_JS's static jumpOffHeight to jumpKick and jumpOn to true. It also
 * plays a sound, emits the player's trail, fires the jump animation and notifies achievements.
 */
using UnityEngine;

[System.Serializable]
public class FlowerJump_Action_JS : MonoBehaviour {

	public bool isHappy;
	public float jumpKick = 15.0f;
	public AudioClip getHappySound;
	public AudioClip jumpSound;

	private Transform trans;
	private Animator anim;
	private GameObject achievements;

	public void Awake () {
		trans = transform;
		anim = trans.GetComponent<Animator>();
		
		achievements = GameObject.Find("Achievements");
	}

	public void MakeHappy () {
		if (!isHappy) {
			isHappy = true;
			anim.SetTrigger("HappyTrigger");
			if (getHappySound) audio.PlayOneShot(getHappySound);
		}
	}

	public void OnTriggerEnter (Collider col) {
		// The exact type check means only the player's CharacterController counts, not other
		// colliders on the player.
		if(col.gameObject.tag == Tags.player && isHappy && col.GetType() == typeof(CharacterController)) {
			PlayerParticleEmit_JS playerParticles = col.gameObject.GetComponent<PlayerParticleEmit_JS>();
			PlayerMovement_JS.jumpOffHeight = jumpKick;
			PlayerMovement_JS.jumpOn = true;
			if (jumpSound) audio.PlayOneShot(jumpSound);
			playerParticles.EmitTrail();
			anim.SetTrigger("JumpTrigger");

			if (achievements) achievements.SendMessage("TramplinJumpAhc", SendMessageOptions.DontRequireReceiver);
		}
	}
}
