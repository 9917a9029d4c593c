/*
 * Makes a flower fire bullets along its local up axis every shootPause seconds, starting at a
 * random moment up to 3 seconds after it is enabled. GetShot freezes it for freezePause seconds,
 * after which FixedUpdate re-arms shooting and schedules the next shot. killPlayer decides whether
 * touching the flower sends the player to a checkpoint.
 */
using UnityEngine;
using System.Collections;

public class FlowerShoot_Action_JS : MonoBehaviour 
{
    public float		shootPause 			= 1;
    public float		freezePause 		= 1;
	public bool			canShoot 			= true;
	public bool			killPlayer;
	public Transform	bullet;
	public Transform	bulletStartPos;
	public float		bulletSpeed 		= 1;
	public float		bulletLifespan 		= 1;
	public AudioClip	shootSound;
	public AudioClip	getShotSound;
	private Transform 	trans;
	private Animator 	anim;
	private bool 		gotShot;
	private float 		timePauseShoot;
	private float 		timePauseFreeze;
	private Vector3 	bulletDirection;
	private ShootFlowerBullet_JS  bulletScript;
	private GameObject 	achievements;


    void Awake () 
	{
		trans 		= transform;
		anim 		= trans.GetComponent("Animator") as Animator;
		achievements= GameObject.Find("Achievements");
	}
	
	void OnEnable()
	{
		timePauseShoot  = Time.time + Random.Range(0,3f);
		timePauseFreeze = Time.time;
		// The direction is read once per enable, so turning the flower afterwards does not change
		// where bullets go.
		bulletDirection	= trans.TransformDirection(Vector3.up);
	}
	
	void FixedUpdate () 
	{
		if (Time.time >= timePauseShoot)
		{
			// While canShoot is false, Shoot leaves timePauseShoot alone, so it is retried every
			// fixed step until the freeze ends.
			Shoot();	
		}
		if (gotShot && Time.time >= timePauseFreeze)
		{
			// For example, a hit at time 10 with freezePause 1 and shootPause 2 means shooting
			// resumes at 11 and the next shot is at 13.
			timePauseShoot 	= Time.time + shootPause;
			canShoot		= true;
			gotShot			= false;
		}
	}
	
	public void Shoot()
	{
		if (canShoot)
		{
			timePauseShoot 	= Time.time + shootPause;
			anim.SetTrigger("Shoot");
			StartCoroutine(BulletStart());
			StartCoroutine(PlayAudio(shootSound));
		}
	}
	
	public IEnumerator BulletStart()
	{
		// The bullet appears 0.3 seconds after the shoot animation is triggered.
		yield return new WaitForSeconds(0.3f);
		Transform bulletObject 		= Instantiate(bullet, bulletStartPos.position, bulletStartPos.rotation) as Transform;
		bulletScript 				= bulletObject.GetComponent("ShootFlowerBullet_JS") as ShootFlowerBullet_JS;
		bulletScript.moveDirection	= bulletDirection;
		bulletScript.speed			= bulletSpeed;
		bulletScript.lifeTime		= bulletLifespan;
	}
	
	public void GetShot()
	{
		anim.SetTrigger("GetShot");
		canShoot 		= false;
		// A repeat hit during the freeze restarts it from the current time.
		timePauseFreeze	= Time.time + freezePause;
		gotShot			= true;
		StartCoroutine(PlayAudio(getShotSound));
		if (achievements) achievements.SendMessage("ShutShootFlowerAhc", SendMessageOptions.DontRequireReceiver);
	}
	
	public IEnumerator PlayAudio(AudioClip audioToPlay)
	{
		yield return new WaitForSeconds(0.2f);
		audio.PlayOneShot(audioToPlay);
	}
	
	void OnTriggerEnter(Collider col)
	{
		if (col.tag == Tags.player && killPlayer) (col.GetComponent("PlayerMovement_JS") as PlayerMovement_JS).CallBackToCheckpoint();
	}
}
