using UnityEngine;
using System.Collections;

[System.Serializable]
public class ChopperMovement_JS : MonoBehaviour {
	
	public float verticalForce;
	public float horizontalForce;
	public float acceleratSpeed = 1;
	public float upperLimit;
	public float lowerLimit;
	public Transform helicopterChar;
	public bool jumping;
	public GameObject chopperGeo;
	public GameObject rabyGeo;
	public ParticleSystem deathParticles;
	public Transform deadParticlePos;
	public AudioClip flyingSound;
	public AudioClip deadSound;
	
	
	[HideInInspector]
	public Vector3 checkPointPosition;
	[HideInInspector]
	public bool endLevel=false;
	
	private Transform trans;
	private GameManager_Levels_JS gameController;
	private BoxCollider boxCollider;
	private Vector3 movingForce=Vector3.zero;
	private bool isAlive;
	private bool addForce;
	private bool groundCollision;
	private bool grounded;
	private bool canDie;
	private Animator anim;
	private float vaneSpeed = 1;
	private float newVertSpeed;
	private float newHorSpeed;
	
	

	//--------inits FUNCTIONS
	new public void Awake() {
		trans = transform;
		gameController = (GameManager_Levels_JS)GameObject.FindGameObjectWithTag(Tags.gameController).GetComponent(typeof(GameManager_Levels_JS));
		boxCollider = (BoxCollider)trans.GetComponent(typeof(BoxCollider));
		anim = (Animator)helicopterChar.GetComponent(typeof(Animator));
	}

	new public void Start() {
		checkPointPosition = trans.position;
		isAlive = true;
		canDie = true;
		endLevel = false;
	}
	
	//--------main loop
	new public void Update() {
		// Hard bounds on height, applied every frame before any movement. This is separate from
		// upperLimit and lowerLimit, which only decide whether force is applied.
		float newY = Mathf.Clamp( trans.position.y, 4.1f, 15.5f );
		trans.position = new Vector3(trans.position.x,newY,trans.position.z);

		
		//func when it's alive
		if(isAlive && !endLevel) {
			//jumping function
			if(jumping) { addForce = true; } else { addForce = false; }
			//check if jump is added or it tackes the boost upper lower
			if(addForce && trans.position.y < upperLimit) {
				// Rising stops adding force at upperLimit. Above it the craft falls back under the
				// else branch.
				movingForce.y = verticalForce;
			}else{
				// Touching ground or flowers cancels vertical speed at once, with no easing.
				if(trans.position.y > lowerLimit && !groundCollision) { movingForce.y = -10; } else { movingForce.y = 0; newVertSpeed = 0; }
			}
			//forces for horizontal moves
			if(!groundCollision) { movingForce.x = (horizontalForce*-1); } else { movingForce.x = 0; newHorSpeed = 0; }
			//speed move
			newVertSpeed = Mathf.Lerp(newVertSpeed, movingForce.y, Time.deltaTime );
			//move line
			trans.position = new Vector3(trans.position.x, trans.position.y + ( newVertSpeed*(Time.deltaTime*acceleratSpeed) ), trans.position.z);
		}
		//out of the level - cinematic
		else if(endLevel){ 
			// The end-level cinematic zeroes both speeds, so the craft stops dead.
			movingForce = Vector3.zero; 
			newHorSpeed = 0;
			newVertSpeed = 0;
		} 
		//no movement when it is dead
		else { 
			// On death only the target force is cleared. The speeds keep easing down, so the craft
			// still coasts horizontally.
			movingForce = Vector3.zero; 
		}
		//-------animation
		AnimateHelicopter();
		//move line
		trans.position = new Vector3( trans.position.x + ( newHorSpeed*(Time.deltaTime*acceleratSpeed) ), trans.position.y, trans.position.z);
		//speed move
		newHorSpeed = Mathf.Lerp( newHorSpeed, movingForce.x, Time.deltaTime );
		
		//audio
		if(newVertSpeed <= 2) { audio.pitch = 1.3f; }else{ audio.pitch = 2.5f; }
		
	}

	new public void FixedUpdate() {
		// OnTriggerStay sets groundCollision during each physics step. It is reset here after
		// being copied, so grounded reflects contact in the latest step only.
		if(groundCollision) { grounded = true; }else{ grounded = false; }
		groundCollision = false;
	}
	
	
	//--------functions
	public void AnimateHelicopter() {
		anim.SetBool("Grounded", grounded);
		anim.SetFloat("VaneSpeed", newVertSpeed);
	}
	
	
	new public void OnTriggerStay(Collider col) {
		if(col.tag == Tags.staticObject || col.tag == Tags.flowerTrigger) { groundCollision = true; }
	}

	//--------death functions
	public void CallBackToCheckpoint() {
		// canDie blocks a second death from starting while the respawn coroutine is still running.
		if(canDie) {
			canDie = false;
			StartCoroutine(BackToCheckPoint());
		}
	}
	
	public IEnumerator BackToCheckPoint() {
		int lifes = gameController.lifesNum;
		
		// With lives left, one is spent and the player respawns at the checkpoint after 1.5 s. At
		// zero, the game manager's out-of-lives routine runs instead.
		if(lifes > 0) {
			//stop all colliders
			boxCollider.enabled = false;
			//remove the life
			gameController.lifesNum -= 1;
			//check if it is dead
			isAlive = false;
			
			//----deactivate geometry
			rabyGeo.SetActive(false);

			//----instantiate smoke
			Instantiate(deathParticles, deadParticlePos.position, Quaternion.identity);
			
			//----play sound
			if(deadSound){
				audio.PlayOneShot(deadSound);
			}
			
			//pause
			yield return new WaitForSeconds(1.5f);
			//move to last position
			trans.position = checkPointPosition;
			//init collider
			boxCollider.enabled = true;
			//init canDie
			canDie = true;
			//----activate geometry
			rabyGeo.SetActive(true);
			//----init bool
			isAlive = true;
			
		}
		else if(lifes == 0) {
			//stop all colliders
			boxCollider.enabled = false;
			//check if it is dead
			isAlive = false;
			
			//----deactivate geometry
			rabyGeo.SetActive(false);
			
			//----instantiate smoke
			Instantiate(deathParticles, deadParticlePos.position, Quaternion.identity);
			
			//----play sound
			if(deadSound){
				audio.PlayOneShot(deadSound);
			}
			//pause
			yield return new WaitForSeconds(0.5f);
			
			StartCoroutine(gameController.OutOfLifes());
			
		}
	}
}
