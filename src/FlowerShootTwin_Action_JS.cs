/*
 * Drives a flower that holds a ball, fires it along its local up axis after a timed hold, and
 * takes it back when a child swallow trigger calls ReceiveBall. gotBall gates the hold countdown
 * in Update, and GotShot delays the next shot by lowering holdBallTimer.
 */
using UnityEngine;
using System.Collections;

public class FlowerShootTwin_Action_JS : MonoBehaviour
{
	public bool 		gotBall;
	public float 		holdBallTime 			= 1;
	public float		getShotPause			= 1;
	public float 		ballSpeed 				= 1;
	public Transform	ballObject;
	public Transform	ballStartPos;
	public GameObject	swallowTrigger;
	public AudioClip	shootSound;
	public AudioClip	getShotSound;
	public AudioClip	swallowSound;
	[HideInInspector]
	public Transform	ballClone;
	
	private Transform						trans;
	private Animator						anim;
	private FlowerShootTwin_Ball_JS 		ballScript;
	private float							holdBallTimer;
	private GameObject						achievements;
	
	void Awake()
	{
		trans  		= transform;
        anim 		= trans.GetComponent("Animator") as Animator;
        achievements= GameObject.Find("Achievements");
	}
	
	void Start ()
	{
		if (gotBall)
		{
			ballClone = Instantiate(ballObject, ballStartPos.position, Quaternion.identity) as Transform;
			(ballClone.GetComponent("FlowerShootTwin_Ball_JS") as FlowerShootTwin_Ball_JS).flowerDirection = trans.TransformDirection(Vector3.up);
			ballClone.gameObject.SetActive(false);
			// Starting the timer below zero staggers the first shot: with holdBallTime 1 and a
			// roll of 0.5, the timer starts at -0.5 and the ball leaves after 1.5 seconds.
			holdBallTimer = holdBallTimer - Random.Range(0,1.5f);
		}
	}
	
	void Update () 
	{
		if (gotBall)
		{
			swallowTrigger.SetActive(false);
			holdBallTimer = holdBallTimer + Time.deltaTime;
			if (holdBallTimer >= holdBallTime)
			{
				// Clearing gotBall before starting the coroutine keeps later frames from starting
				// a second shot.
				gotBall = false;
				StartCoroutine(ShootBall());
				holdBallTimer = 0;
			}
		}
	}
	
	public IEnumerator ShootBall()
	{
		anim.SetTrigger("Shoot");
		yield return new WaitForSeconds(0.4f);
		ShootAudio();
		ballScript 				 			= ballClone.GetComponent("FlowerShootTwin_Ball_JS") as FlowerShootTwin_Ball_JS;
		ballScript.ballSpeed 				= ballSpeed;
		ballClone.gameObject.SetActive(true);
		ballScript.ballParticles.Play();
	}
	
	public IEnumerator ReceiveBall()
	{
		anim.SetTrigger("Swallow");
		yield return new WaitForSeconds(0.35f);
		// This runs after the 0.35 second wait, by which time the swallow trigger has set
		// ballClone to the ball that arrived.
		ballScript		 					= ballClone.GetComponent("FlowerShootTwin_Ball_JS") as FlowerShootTwin_Ball_JS;
		ballScript.flowerDirection			= trans.TransformDirection(Vector3.up);
		ballScript.ballSpeed 				= ballSpeed;
		ballScript.ballParticles.Stop();
		ballScript.ballParticles.Clear();
		ballClone.gameObject.SetActive(false);
		ballClone.position 					= ballStartPos.position;
		gotBall 							= true;
	}
	
	public void GotShot()
	{
		anim.SetTrigger("GetShot");
		// The timer is not reset when the ball is received, so a hit while the ball is away still
		// lengthens the next hold: timer 0 and getShotPause 1 give a two second hold when
		// holdBallTime is 1.
		holdBallTimer = holdBallTimer - getShotPause;
		if (getShotSound) audio.PlayOneShot(getShotSound);
		if (achievements) achievements.SendMessage("ShutFlowerTwinAch", SendMessageOptions.DontRequireReceiver);
	}
	
	
	public void ShootAudio()
	{
		audio.PlayOneShot(shootSound);
	}
}
