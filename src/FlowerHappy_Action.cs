/*
 * MakeHappy adds one to the game manager's flowerHappy count and MakeSad subtracts one; happyState
 * makes each transition count only once. On the first happy transition only (bonusGiven), after
 * 0.25 s it flings a random number of heart bonuses upward and adds that number to carrotsNum. It
 * also spawns a star burst and deactivates the sad particles. Awake needs an object tagged as game
 * controller that carries GameManager_Levels_JS.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class FlowerHappy_Action : MonoBehaviour {

	public Transform heartBonus;
	public int bonusMinNumber = 2;
	public int bonusMaxNumber = 5;
	public float bonusYForce = 5.0f;
	public float bonusXForce = 2.0f;
	public GameObject starBurst;
	public ParticleSystem sadParticles;
	public AudioClip getHappySound;

	private Transform trans;
	private Animator anim;
	private GameManager_Levels_JS gameManager;
	private bool happyState;
	private bool bonusGiven;
	private GameObject achievements;

	public void Awake () {
		trans = transform;
		anim = trans.GetComponent<Animator>();
		gameManager = GameObject.FindGameObjectWithTag(Tags.gameController).GetComponent<GameManager_Levels_JS>();
		
		achievements = GameObject.Find("Achievements");
	}

	public void Update () {
		anim.SetBool("GetHappy", happyState);
	}

	public void MakeHappy () {
		if (!happyState) {
			happyState = true;
			gameManager.flowerHappy += 1;
			sadParticles.Stop();
			if (!bonusGiven) {
				StartCoroutine(GiveBonus());
				StartCoroutine(ParticleBurst());
				if (achievements) achievements.SendMessage("HappyFlowersAch", SendMessageOptions.DontRequireReceiver);
			}
			if (getHappySound) audio.PlayOneShot(getHappySound);
		}
	}

	public void MakeSad () {
		if (happyState==true) {
			happyState = false;
			gameManager.flowerHappy += -1;
		}
	}

	public IEnumerator GiveBonus () {
		bonusGiven = true;
		Transform bonusHeart = null;
		// Truncating Random.Range(min, max + 0.99) includes both ends. With the defaults, 2 to
		// 5.99 yields 2, 3, 4 or 5.
		int bonusNumber = (int)Random.Range(bonusMinNumber,bonusMaxNumber+0.99f);
		yield return new WaitForSeconds(0.25f);
		for(var i=0; i<bonusNumber; ++i) {
			var bonusXRange = Random.Range(bonusXForce*-1,bonusXForce);
			var bonusPosition = new Vector3(trans.position.x, trans.position.y+1.5f, 0);
			bonusHeart = (Transform)Instantiate(heartBonus, bonusPosition, Quaternion.identity);
			// Each heart gets a random sideways impulse within ±bonusXForce and a fixed upward
			// impulse of bonusYForce.
			bonusHeart.rigidbody.AddForce(new Vector3(bonusXRange, bonusYForce, 0 ), ForceMode.Impulse);
		}
		gameManager.carrotsNum += bonusNumber;
	}

	public IEnumerator ParticleBurst () {
		yield return new WaitForSeconds(0.25f);
		Instantiate(starBurst, trans.position + new Vector3(0, 1.5f, 0.5f), Quaternion.identity);
		sadParticles.gameObject.SetActive(false);
	}
}
