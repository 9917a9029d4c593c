/*
 * Moves a twin-flower ball in a straight world-space line along flowerDirection at ballSpeed units
 * per second, tumbles it randomly, and returns the player to a checkpoint on contact.
 */
using UnityEngine;

public class FlowerShootTwin_Ball_JS : MonoBehaviour
{
	[HideInInspector]
	public float			ballSpeed               = 1;
	public float 			ballRotateSpeed			= 1;
	[HideInInspector]
	public Vector3 			flowerDirection			= Vector3.up;
	[HideInInspector]
	public ParticleSystem	ballParticles;
	
	private Transform 		trans;
	private Vector3 		direction				= new Vector3(0,1,0);

	
	void Awake () 
	{
		trans 			= transform;
		ballParticles 	= trans.GetComponent("ParticleSystem") as ParticleSystem;
	}
	
	void Update () 
	{
		direction = flowerDirection * ballSpeed;
		trans.Translate(direction * Time.deltaTime, Space.World);
		// Each axis turns by a fresh random 0 to ballRotateSpeed degrees every frame.
		trans.Rotate(Random.Range(0,ballRotateSpeed), Random.Range(0,ballRotateSpeed), Random.Range(0,ballRotateSpeed));
	}
	
	public void OnTriggerEnter(Collider col)
	{
		if (col.tag == Tags.player) (col.transform.GetComponent("PlayerMovement_JS") as PlayerMovement_JS).CallBackToCheckpoint();
	}
}
