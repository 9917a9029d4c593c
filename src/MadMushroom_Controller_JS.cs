/*
 * Runs a walking enemy that patrols left or right, chases or shoots at a spotted target, freezes
 * for a time when shot, and dies when jumped on. Each frame, Update turns three state flags plus
 * freezeState into a walk speed and copies the flags into Animator parameters. It clears each
 * one-shot flag once the animator reaches the matching state. FixedUpdate turns the body toward
 * the orientation that MushroomDirection picks from mushFaceDirection. Turns run as coroutines
 * that stop patrol, wait, flip the facing, wait again and resume, with inRotation marking a turn
 * in progress. TargetSpot, TargetLost, Patrool, Chase, GotShot and JumpOn are not called anywhere
 * in this class.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class MadMushroom_Controller_JS : MonoBehaviour
{
	/// <summary>
	/// Only ever reaches the Animator as WalkSpeed through mushSpeed; this class never calls
	/// controller.Move itself.
	/// </summary>
	public float patroolSpeed;

	public float chaseSpeed;

	public float jumpKick;

	public Transform bonusObject;

	public Transform bonusObjectGun;

	public Transform particleBurstDie;

	public ParticleSystem sleepParticles;

	/// <summary>
	/// Yaw in degrees: FaceLeft uses +rotateDirection and FaceRight uses -rotateDirection. Both
	/// rotations are built once in Start, so later changes have no effect.
	/// </summary>
	public float rotateDirection;

	/// <summary>
	/// Multiplies the Slerp fraction in FixedUpdate. With 10 and a 0.02 s step, each step covers
	/// 20% of the remaining angle.
	/// </summary>
	public float orientChangeSpeed;

	public MushFaceDirection mushFaceDirection;

	public MushMode mushMode;

	public bool makeFlowersSad;

	public float waitTimeBeforeTurn;

	public float shootingPause;

	public float getShotPause;

	/// <summary>
	/// Seconds of nonzero speed with horizontal velocity under 0.2 before Update forces a turn.
	/// </summary>
	public float stuckLimit;

	public Texture2D chaseTexture;

	public Texture2D shootTexture;

	public GameObject mushGeos;

	public AudioClip walkAudio;

	public AudioClip jumpOnAudio;

	public AudioClip deadAudio;

	public AudioClip sleepAudio;

	/// <summary>
	/// Movement state flags. Update gives patrol priority over chase, and any other combination
	/// gives speed 0.
	/// </summary>
	[HideInInspector]
	public bool patroolingState;

	[HideInInspector]
	public bool chasingState;

	[HideInInspector]
	public bool shootingState;

	[HideInInspector]
	public bool freezeState;

	private Transform trans;

	private Renderer mushGeo;

	private Animator anim;

	private float mushSpeed;

	private CharacterController controller;

	private BoxCollider boxTrigger;

	private AnimatorStateInfo animCurrentState;

	private AnimatorStateInfo animNextState;

	private GameManager_Levels_JS gameManager;

	private MadMush_Raycast_JS raycastScript;

	private GameObject achievements;

	/// <summary>
	/// -1 while facing left and +1 while facing right. Passed to the player's GetDamage.
	/// </summary>
	[HideInInspector]
	public int mushDirection;

	private float stuckTime;

	private float freezeTime;

	private float shootPauseCount;

	/// <summary>
	/// One-shot animator flags: set true here, then cleared in Update once the animator enters
	/// ChangeDirection, JumpDamage or GoSleep respectively.
	/// </summary>
	private bool changeDirection;

	private bool jumpedOver;

	private bool getShot;

	private bool isAlive;

	/// <summary>
	/// True from the start to the end of a turn coroutine. It blocks new turns from static-object
	/// and flower triggers, and blocks TargetSpot.
	/// </summary>
	private bool inRotation;

	/// <summary>
	/// Arms the next footstep sound; WalkAudio clears and restores it.
	/// </summary>
	private bool walkSoundPlay;

	private bool sleepSoundPlay;

	private Quaternion orientLeftEuler;

	private Quaternion orientRightEuler;

	private Quaternion newOrientation;

	private float orientAngle;

	/// <summary>
	/// Inspector defaults. Unity overwrites serialized fields with saved values after construction.
	/// </summary>
	public MadMushroom_Controller_JS()
	{
		this.patroolSpeed = 1.0f;
		this.chaseSpeed = 1.5f;
		this.jumpKick = 15;
		this.rotateDirection = 70;
		this.orientChangeSpeed = 10;
		this.mushFaceDirection = MushFaceDirection.FaceLeft;
		this.mushMode = MushMode.WalkChase;
		this.waitTimeBeforeTurn = 0.25f;
		this.shootingPause = 0.25f;
		this.getShotPause = 2.0f;
		this.stuckLimit = 5.0f;
		this.isAlive = true;
		this.walkSoundPlay = true;
		this.sleepSoundPlay = true;
	}

	public virtual void Awake()
	{
		this.trans = base.transform;
		this.mushGeo = (Renderer)trans.GetComponentInChildren(typeof(Renderer));
		this.anim = (Animator)trans.GetComponent(typeof(Animator));
		this.controller = (CharacterController)trans.GetComponent(typeof(CharacterController));
		this.boxTrigger = (BoxCollider)trans.GetComponent(typeof(BoxCollider));
		this.raycastScript = (MadMush_Raycast_JS)trans.GetComponent(typeof(MadMush_Raycast_JS));
		// Needs an object tagged gameController that carries GameManager_Levels_JS. If the lookup
		// finds nothing, the call on its result throws.
		this.gameManager = (GameManager_Levels_JS)GameObject.FindGameObjectWithTag(Tags.gameController).GetComponent(typeof(GameManager_Levels_JS));
		this.sleepParticles.gameObject.SetActive(false);
		// May be null; JumpOn checks it before sending a message.
		this.achievements = GameObject.Find("Achievements");
	}

	public virtual void Start()
	{
		this.orientLeftEuler = Quaternion.Euler(0, rotateDirection, 0);
		this.orientRightEuler = Quaternion.Euler(0, -rotateDirection, 0);
		this.boxTrigger.enabled = true;
		this.mushSpeed = patroolSpeed;
		this.patroolingState = true;
		this.shootingState = false;
		this.chasingState = false;
		this.freezeState = false;
		// Any other mode value leaves the material's texture as it is.
		switch (this.mushMode)
		{
			case MushMode.WalkChase:
				mushGeo.renderer.material.mainTexture = chaseTexture;
				break;
			case MushMode.WalkShoot:
				mushGeo.renderer.material.mainTexture = shootTexture;
				break;
		}
	}

	public virtual void OnEnable()
	{
		this.patroolingState = true;
	}

	public virtual void FixedUpdate()
	{
		this.anim.SetFloat("WalkSpeed", mushSpeed);
		this.trans.rotation = Quaternion.Slerp(trans.rotation, newOrientation, Time.deltaTime * orientChangeSpeed);
		this.orientAngle = Quaternion.Angle(base.transform.rotation, newOrientation);
		// Slerp only approaches the target, so within 1 degree the rotation snaps to it exactly.
		if (!(orientAngle > 1))
		{
			this.trans.rotation = newOrientation;
		}
		// animCurrentState comes from the last Update. Clearing Shoot once the Shoot state is
		// entered makes each Shoot call play one shot.
		if (animCurrentState.IsName("Base Layer.Shoot"))
		{
			this.anim.SetBool("Shoot", false);
		}
	}

	public virtual void Update()
	{
		// A dead mushroom loses every movement state, so the chain below yields speed 0.
		if (!isAlive)
		{
			this.patroolingState = false;
			this.chasingState = false;
			this.shootingState = false;
		}
		if (patroolingState)
		{
			this.mushSpeed = patroolSpeed;
		}
		else if (chasingState)
		{
			this.mushSpeed = chaseSpeed;
		}
		else
		{
			this.mushSpeed = 0;
		}
		// Freeze overrides the speed chosen above and advances the freeze timer through
		// FreezePause.
		if (freezeState)
		{
			this.FreezePause();
			this.mushSpeed = 0;
		}
		if (shootingState)
		{
			// With shootingPause 0.25 at 60 fps, the counter passes 0.25 after 15 frames, Shoot
			// fires and the count restarts.
			this.shootPauseCount += Time.deltaTime;
			if (!(shootPauseCount < shootingPause))
			{
				this.Shoot();
				this.shootPauseCount = 0;
			}
		}
		this.animCurrentState = anim.GetCurrentAnimatorStateInfo(0);
		this.animNextState = anim.GetNextAnimatorStateInfo(0);
		// Runs every frame so that facing changes made by the turn coroutines reach newOrientation
		// and mushDirection.
		this.MushroomDirection();
		// Pins the body to the z = 0 plane.
		if (trans.position.z != 0)
		{
			Vector3 transPos = trans.position;
			transPos.z = 0;
			this.trans.position = transPos;
		}
		this.anim.SetBool("ChangeDirection", changeDirection);
		this.anim.SetBool("JumpedOver", jumpedOver);
		this.anim.SetBool("GetShot", getShot);
		this.anim.SetBool("Sleep", freezeState);
		this.anim.SetBool("IsAlive", isAlive);
		// Without this reset the ChangeDirection parameter would stay true and keep retriggering
		// the turn animation.
		if (animCurrentState.IsName("Base Layer.ChangeDirection"))
		{
			this.changeDirection = false;
		}
		if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(animNextState, null) && animNextState.IsName("Base Layer.JumpDamage"))
		{
			this.jumpedOver = false;
		}
		if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(animNextState, null) && animNextState.IsName("Base Layer.GoSleep"))
		{
			this.getShot = false;
		}
		this.WalkAudio();
		// Stuck check: the mushroom should move but barely does. With stuckLimit 5, a turn starts
		// after just over 5 s against an obstacle and the timer restarts.
		if (!(mushSpeed <= 0) && !(Mathf.Abs(controller.velocity.x) >= 0.2F))
		{
			if(stuckTime > stuckLimit) {
				StartCoroutine(ChangeOtherDirection());
				stuckTime = 0;
			}
			else {
				this.stuckTime += Time.deltaTime;
			}
		}
		else
		{
			this.stuckTime = 0;
		}
	}

	/// <summary>
	/// While dead, newOrientation and mushDirection stay at their last values.
	/// </summary>
	public virtual void MushroomDirection()
	{
		if (isAlive)
		{
			switch (this.mushFaceDirection)
			{
				case MushFaceDirection.FaceLeft:
					this.newOrientation = orientLeftEuler;
					this.mushDirection = -1;
					break;
				case MushFaceDirection.FaceRight:
					this.newOrientation = orientRightEuler;
					this.mushDirection = 1;
					break;
			}
		}
	}

	public virtual void OnTriggerEnter(Collider col)
	{
		// Tags are tested in order and only the first match acts. This branch does not check
		// inRotation.
		if (col.tag == Tags.changeDirTrigger)
		{
			StartCoroutine(StaticObjectCollision(col.gameObject));
		}
		else if (col.tag == Tags.madMushroom)
		{
			// Reacts only to the other mushroom's CharacterController, not to its other colliders
			// such as its box trigger.
			if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(UnityScript.Lang.UnityRuntimeServices.GetTypeOf(col), typeof(CharacterController)))
			{
				StartCoroutine(ChangeOtherDirection());
			}
		}
		else if (col.tag == Tags.player)
		{
			this.MakeDamage(col.gameObject);
		}
		else if (col.tag == Tags.staticObject || col.tag == Tags.jumpFlower || col.tag == Tags.flowerTrigger || col.tag == Tags.redMush)
		{
			// The inRotation guard stops a second flip from undoing a turn that is still running.
			if (!inRotation)
			{
				StartCoroutine(ChangeOtherDirection());
			}
		}
		else if (col.tag == Tags.startEndFlower || col.tag == Tags.teleportFlower)
		{
			if (!inRotation)
			{
				StartCoroutine(ChangeOtherDirection());
			}
		}
		else if ((col.tag == Tags.happyFlower) && makeFlowersSad)
		{
			((FlowerHappy_Action)col.GetComponent(typeof(FlowerHappy_Action))).MakeSad();
		}
		else if ((col.tag == Tags.guideFlower) && makeFlowersSad)
		{
			((FlowerGuide_Action_JS)col.GetComponent(typeof(FlowerGuide_Action_JS))).CallMakeSad();
		}
	}

	/// <summary>
	/// Turns to the direction set on the trigger; ChangeOpposite flips the current facing. Each turn
	/// halts patrol for two waitTimeBeforeTurn pauses.
	/// </summary>
	public virtual IEnumerator StaticObjectCollision(GameObject trigger)
	{
		if (!shootingState && !freezeState)
		{
			// The trigger object must carry MadMush_ChangeDirTrigger_JS.
			var newDirection = trigger.GetComponent<MadMush_ChangeDirTrigger_JS>().changeDirectionTo;
			switch (newDirection)
			{
				// Delegates the turn, so that coroutine's own shooting and freeze guard applies a
				// second time.
				case ChangeDirectionTo.ChangeOpposite:
					StartCoroutine(ChangeOtherDirection());
					break;
				case ChangeDirectionTo.ChangeLeft:
					this.inRotation = true;
					this.patroolingState = false;
					this.chasingState = false;
					yield return new WaitForSeconds(waitTimeBeforeTurn);
					this.mushFaceDirection = MushFaceDirection.FaceLeft;
					this.changeDirection = true;
					yield return new WaitForSeconds(waitTimeBeforeTurn);
					this.inRotation = false;
					this.patroolingState = true;
					break;
				case ChangeDirectionTo.ChangeRight:
					this.inRotation = true;
					this.patroolingState = false;
					this.chasingState = false;
					yield return new WaitForSeconds(waitTimeBeforeTurn);
					this.mushFaceDirection = MushFaceDirection.FaceRight;
					this.changeDirection = true;
					yield return new WaitForSeconds(waitTimeBeforeTurn);
					this.inRotation = false;
					this.patroolingState = true;
					break;
			}
		}
	}

	/// <summary>
	/// Timeline with waitTimeBeforeTurn 0.25: stop at 0 s, flip and set changeDirection at 0.25 s,
	/// resume patrolling at 0.5 s. A chase is not resumed.
	/// </summary>
	public virtual IEnumerator ChangeOtherDirection()
	{
		// While shooting or frozen the request is dropped, not queued.
		if (!shootingState && !freezeState)
		{
			this.inRotation = true;
			this.patroolingState = false;
			this.chasingState = false;
			yield return new WaitForSeconds(waitTimeBeforeTurn);
			switch (this.mushFaceDirection)
			{
				case MushFaceDirection.FaceLeft:
					this.mushFaceDirection = MushFaceDirection.FaceRight;
					break;
				case MushFaceDirection.FaceRight:
					this.mushFaceDirection = MushFaceDirection.FaceLeft;
					break;
			}
			this.changeDirection = true;
			yield return new WaitForSeconds(waitTimeBeforeTurn);
			this.patroolingState = true;
			this.inRotation = false;
		}
	}

	public virtual void MakeDamage(GameObject hit)
	{
		var rabyScript = (PlayerMovement_JS)hit.GetComponent(typeof(PlayerMovement_JS));
		rabyScript.GetDamage(mushDirection);
	}

	/// <summary>
	/// Sets isAlive false at once, so Update zeroes speed. Disables the trigger and controller so
	/// no further contacts register. Hides the geometry after 0.5 s and deactivates the whole
	/// object 1 s later.
	/// </summary>
	public virtual IEnumerator JumpOn(GameObject hit)
	{
		var rabyTrail = (PlayerParticleEmit_JS)hit.GetComponent(typeof(PlayerParticleEmit_JS));
		this.isAlive = false;
		// jumpOffHeight and jumpOn are static members of the player class.
		PlayerMovement_JS.jumpOffHeight = jumpKick;
		PlayerMovement_JS.jumpOn = true;
		rabyTrail.EmitTrail();
		StartCoroutine(GiveBonus());
		this.boxTrigger.enabled = false;
		this.jumpedOver = true;
		this.controller.enabled = false;
		this.gameManager.mushKilled = this.gameManager.mushKilled + 1;
		if (achievements)
		{
			achievements.SendMessage("MushKilledAch");
		}
		// Stops any walking or sleep sound before the landing sound plays.
		this.audio.Stop();
		if (jumpOnAudio)
		{
			this.audio.PlayOneShot(jumpOnAudio);
		}
		yield return new WaitForSeconds(0.5f);
		this.mushGeos.SetActive(false);
		if (sleepParticles.isPlaying)
		{
			sleepParticles.Stop();
		}
		if (deadAudio)
		{
			// Restores pitch and volume, which may have been changed on the same AudioSource
			// elsewhere.
			this.audio.pitch = 1;
			this.audio.volume = 0.65f;
			this.audio.PlayOneShot(deadAudio);
		}
		UnityEngine.Object.Instantiate(particleBurstDie, trans.position + Vector3.up, Quaternion.identity);
		yield return new WaitForSeconds(1);
		this.gameObject.SetActive(false);
	}

	/// <summary>
	/// isAlive is checked only at the start; patrol resumes 0.5 s later either way.
	/// </summary>
	public virtual IEnumerator Patrool()
	{
		if (isAlive)
		{
			this.shootingState = false;
			this.chasingState = false;
			yield return new WaitForSeconds(0.5f);
			this.patroolingState = true;
		}
	}

	public virtual void Chase()
	{
		if (isAlive)
		{
			this.patroolingState = false;
			this.shootingState = false;
			this.chasingState = true;
		}
	}

	/// <summary>
	/// WalkShoot mode switches to shooting, while other modes switch to chasing. During a turn the
	/// call changes nothing unless the mushroom is dead or frozen.
	/// </summary>
	public virtual void TargetSpot()
	{
		if (mushMode == MushMode.WalkShoot)
		{
			if (isAlive && !freezeState && !inRotation)
			{
				this.patroolingState = false;
				this.chasingState = false;
				this.shootingState = true;
			}
			else if (!isAlive || freezeState)
			{
				this.shootingState = false;
			}
		}
		else if (isAlive && !freezeState && !inRotation)
		{
			this.patroolingState = false;
			this.chasingState = true;
			this.shootingState = false;
		}
		else if (!isAlive || freezeState)
		{
			this.chasingState = false;
		}
	}

	/// <summary>
	/// In shoot mode, patrol resumes after 0.5 s only if no turn, freeze or patrol took over
	/// meanwhile. Other modes switch back at once.
	/// </summary>
	public virtual IEnumerator TargetLost()
	{
		if (mushMode == MushMode.WalkShoot)
		{
			this.shootPauseCount = 0;
			if (isAlive)
			{
				this.shootingState = false;
				yield return new WaitForSeconds(0.5f);
				if (!patroolingState && !inRotation && !freezeState)
				{
					this.patroolingState = true;
				}
			}
			else
			{
				this.shootingState = false;
				this.patroolingState = false;
			}
		}
		else if (isAlive)
		{
			if (!patroolingState && !inRotation && !freezeState)
			{
				this.chasingState = false;
				this.patroolingState = true;
			}
		}
		else
		{
			this.chasingState = false;
		}
	}

	/// <summary>
	/// Resetting freezeTime makes a repeated hit restart the full getShotPause. With 2.0,
	/// FreezePause ends the freeze after about 2 s of frames.
	/// </summary>
	public virtual void GotShot()
	{
		if (isAlive)
		{
			this.patroolingState = false;
			this.chasingState = false;
			this.shootingState = false;
			this.freezeTime = 0;
			this.freezeState = true;
			this.sleepParticles.gameObject.SetActive(true);
			this.getShot = true;
		}
	}

	public virtual void FreezePause()
	{
		this.freezeTime += Time.deltaTime;
		// Set on every frozen frame and cleared when the freeze ends. No movement state is
		// restored here.
		this.raycastScript.mushSleep = true;
		this.shootPauseCount = 0;
		if (!(freezeTime < getShotPause))
		{
			this.freezeState = false;
			this.raycastScript.mushSleep = false;
			this.freezeTime = 0;
			this.audio.Stop();
			this.StopSleepParticles();
		}
		this.SleepSound();
	}

	public virtual void Shoot()
	{
		if (isAlive)
		{
			this.anim.SetBool("Shoot", true);
		}
	}

	public virtual IEnumerator GiveBonus()
	{
		// The spawn point is taken before the 0.1 s wait, so the bonus appears where the gun was
		// at the moment of death.
		Vector3 bonusPosition = new Vector3(bonusObjectGun.position.x, bonusObjectGun.position.y + 0.25f, 0);
		yield return new WaitForSeconds(0.1f);
		var bonusInstance = (Transform)UnityEngine.Object.Instantiate(bonusObject, bonusPosition, Quaternion.identity);
		var bonusDirection = trans.TransformDirection(Vector3.forward);
		// The bonus prefab needs a Rigidbody. It is pushed with an impulse of 7 along the
		// mushroom's facing.
		bonusInstance.rigidbody.AddForce(bonusDirection * 7, ForceMode.Impulse);
		this.gameManager.carrotsNum = this.gameManager.carrotsNum + 1;
	}

	public virtual void StopSleepParticles()
	{
		this.sleepParticles.gameObject.SetActive(false);
		this.sleepParticles.Clear();
	}

	public virtual void WalkAudio()
	{
		float walkCurve = anim.GetFloat("WalkCrv");
		// Hysteresis: a step sounds when WalkCrv rises above 0.43 and re-arms only below 0.4. So
		// 0.45 plays, 0.41 does nothing, and 0.39 re-arms.
		if (!(walkCurve <= 0.43f) && walkSoundPlay)
		{
			this.walkSoundPlay = false;
			this.audio.PlayOneShot(walkAudio);
		}
		if (!(walkCurve >= 0.4f))
		{
			this.walkSoundPlay = true;
		}
	}

	public virtual void SleepSound()
	{
		// Same two-threshold pattern as WalkAudio, driven by SleepCrv during a freeze.
		float sleepCurve = anim.GetFloat("SleepCrv");
		if (!(sleepCurve <= 0.43f) && sleepSoundPlay)
		{
			this.sleepSoundPlay = false;
			this.audio.PlayOneShot(sleepAudio);
		}
		if (!(sleepCurve >= 0.4f))
		{
			this.sleepSoundPlay = true;
		}
	}

	public virtual void Main()
	{

	}
}
