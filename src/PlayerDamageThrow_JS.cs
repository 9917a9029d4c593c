/*
 * Spills some of the player's carrots as thrown pickups. ThrowCollectibles picks a random count,
 * caps it at the game manager's carrotCollected and subtracts it from that tally. It then spawns
 * that many objectToThrow copies with a random sideways impulse and a fixed upward impulse, and
 * reports whether any carrots were available. The game manager is found in Awake and the transform
 * cached in Start, before any throw.
 */
using UnityEngine;

[System.Serializable]
public class PlayerDamageThrow_JS : MonoBehaviour {
	
	public Transform objectToThrow;
	
	public int minObjectThrow;
	public int maxObjectThrow;
	
	public float throwXForce;
	public float throwYForce;
	
	private Transform trans;
	private GameManager_Levels_JS gameManager;
	
	new public void Awake() {
		gameManager = (GameManager_Levels_JS)GameObject.FindGameObjectWithTag(Tags.gameController).GetComponent(typeof(GameManager_Levels_JS));
	}
	
	new public void Start() {
		trans = transform;
	}
	
	//--------throwing methods
	
	public bool ThrowCollectibles() {
		Transform objInstantiate = null;
		// The integer Random.Range leaves out the max, so min 2 and max 5 yields 2 to 4.
		int throwObjAmount = Random.Range(minObjectThrow, maxObjectThrow);
		bool thereAreCarrots = false;
		int carrotsNum = gameManager.carrotCollected;
		
		//---available carrots
		if(carrotsNum > 0) {
			thereAreCarrots = true;
			//---CHECK amount of objThrowing
			if(carrotsNum < throwObjAmount) {
				// For example, 3 carrots and a roll of 4 throws 3, leaving carrotCollected at 0.
				throwObjAmount = carrotsNum;
			}
			
			//---this is for take the number of carrots thrown
			gameManager.carrotCollected -= throwObjAmount;
			
			
			for(int throwRepeat = 0; throwRepeat < throwObjAmount; throwRepeat++) {
				//--calculate random force
				float throwXFor = Random.Range(throwXForce*-1, throwXForce);
				Vector3 position = new Vector3(trans.position.x, trans.position.y+0.5f, trans.position.z);
				//--instantiate coin
				objInstantiate = (Transform)Instantiate(objectToThrow, position, Quaternion.identity);
				//--add force
				objInstantiate.rigidbody.AddForce(new Vector3(throwXFor, throwYForce, 0), ForceMode.Impulse);
			}
			
		}
		//---carrots unavailable
		else {
			thereAreCarrots = false;
		}
		
		return thereAreCarrots;
	}
}
